/*
 * Adorner that overlays a SizeChrome on a designer item, keeps a reference to that item and sets
 * it as the chrome's DataContext. The single chrome lives in a VisualCollection and is arranged at
 * the origin to fill the adorned bounds.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace PriraVik.Label.PaperLabelDesigner
{
	public class SizeAdorner : Adorner
	{
		private SizeChrome chrome;
		private VisualCollection visuals;
		private ContentControl designerItem;

		protected override int VisualChildrenCount
		{
			get
			{
				return visuals.Count;
			}
		}

		public SizeAdorner(ContentControl designerItem)
			: base(designerItem)
		{
			SnapsToDevicePixels = true;
			this.designerItem = designerItem;
			chrome = new SizeChrome();
			chrome.DataContext = designerItem;

			visuals = new VisualCollection(this);
			visuals.Add(chrome);
		}

		protected override Visual GetVisualChild(int index)
		{
			return visuals[index];
		}

		protected override Size ArrangeOverride(Size arrangeBounds)
		{
			chrome.Arrange(new Rect(new Point(0, 0), arrangeBounds));
			return arrangeBounds;
		}
	}
}
