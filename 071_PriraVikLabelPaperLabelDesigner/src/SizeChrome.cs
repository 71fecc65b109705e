/*
 * Template-only control; the static constructor points its default style lookup at this type.
 */
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Label.PaperLabelDesigner
{
	public class SizeChrome : Control
	{
		static SizeChrome()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(SizeChrome), new FrameworkPropertyMetadata(typeof(SizeChrome)));
		}
	}
}
