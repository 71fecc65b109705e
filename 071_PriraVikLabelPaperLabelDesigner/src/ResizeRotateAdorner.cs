/*
 * Adorner that overlays a ResizeRotateChrome on a designer item. The chrome's DataContext is the
 * adorned item, so controls in its template can reach it, and a one-child VisualCollection exposes
 * the chrome to WPF's visual tree.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace PriraVik.Label.PaperLabelDesigner
{

	public class ResizeRotateAdorner : Adorner
	{

		private VisualCollection visuals;
		private ResizeRotateChrome chrome;

		protected override int VisualChildrenCount
		{
			get
			{
				return visuals.Count;
			}
		}

		public ResizeRotateAdorner(ContentControl designerItem)
			: base(designerItem)
		{
			SnapsToDevicePixels = true;

			chrome = new ResizeRotateChrome();
			chrome.DataContext = designerItem;

			visuals = new VisualCollection(this);
			visuals.Add(chrome);
		}

		protected override Size ArrangeOverride(Size arrangeBounds)
		{
			// The chrome is stretched over the whole adorned area.
			chrome.Arrange(new Rect(arrangeBounds));
			return arrangeBounds;
		}

		protected override Visual GetVisualChild(int index)
		{
			return visuals[index];
		}
	}
}
