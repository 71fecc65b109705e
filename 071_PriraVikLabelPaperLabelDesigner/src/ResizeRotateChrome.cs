/*
 * Chrome control whose static constructor makes WPF look up its default style keyed by this type.
 */
using System.Windows;
using System.Windows.Controls;

namespace PriraVik.Label.PaperLabelDesigner
{
	public class ResizeRotateChrome : Control
	{
		static ResizeRotateChrome()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ResizeRotateChrome), new FrameworkPropertyMetadata(typeof(ResizeRotateChrome)));
		}
	}
}
