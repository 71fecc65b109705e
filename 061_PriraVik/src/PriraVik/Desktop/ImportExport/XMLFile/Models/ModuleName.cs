/*
 * Holds the module label that both ToLog methods put before their log messages.
 */
namespace PriraVik.Desktop.ImportExport.XMLFile.Models
{
	public class ModuleName
	{
		public const string Name = "XML File Provider";
	}
}
