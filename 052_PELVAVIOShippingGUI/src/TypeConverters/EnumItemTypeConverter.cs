/*
 * Declares a TypeConverter with no overrides, so every conversion uses the base TypeConverter
 * behaviour.
 */
using System.ComponentModel;
using System.Resources;

namespace PELVAVIO.Shipping.GUI.TypeConverters
{
	public class EnumItemTypeConverter : TypeConverter
	{
	}
}
