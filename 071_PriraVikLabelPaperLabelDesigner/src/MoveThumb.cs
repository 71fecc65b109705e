/*
 * Drag handle that moves a label item on the design surface by adding each drag delta to the
 * underlying BaseLabelItem's Position. DragStarted caches the adorned ContentControl, taken from
 * this thumb's DataContext, and its rotation, and both the drag and double-click handlers rely on
 * that cache.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using PriraVik.Label.PaperLabel;
using Point = System.Windows.Point;
using PriraVik.Label.PaperLabelDesigner.ViewModels;

namespace PriraVik.Label.PaperLabelDesigner
{
	public class MoveThumb : Thumb
	{
		private RotateTransform rotateTransform;
		private ContentControl designerItem;

		public MoveThumb()
		{
			this.MouseDoubleClick += new MouseButtonEventHandler(MoveThumb_MouseDoubleClick);
			this.DragStarted += new DragStartedEventHandler(this.MoveThumb_DragStarted);
			this.DragDelta += new DragDeltaEventHandler(this.MoveThumb_DragDelta);
		}

		/// <summary>
		/// Double-clicking asks the item's view model to select it through SelectItemCommand.
		/// </summary>
		private void MoveThumb_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			if (designerItem != null && designerItem != null && designerItem.DataContext is LabelItemViewModel)
			{
				LabelItemViewModel parent = (LabelItemViewModel)designerItem.DataContext;
				parent.SelectItemCommand.Execute(parent.Item.Item);
			}
		}

		private void MoveThumb_DragStarted(object sender, DragStartedEventArgs e)
		{
			designerItem = this.DataContext as ContentControl;
			if (designerItem != null)
			{
				rotateTransform = designerItem.RenderTransform as RotateTransform;
			}
		}

		private void MoveThumb_DragDelta(object sender, DragDeltaEventArgs e)
		{
			if (designerItem != null && designerItem != null)
			{
				Point dragDelta = new Point(e.HorizontalChange, e.VerticalChange);

				// The delta is rotated by the item's own rotation, so with a 90° rotation a
				// 10-unit horizontal drag becomes (0, 10) on the surface.
				if (rotateTransform != null)
					dragDelta = rotateTransform.Transform(dragDelta);

				if (designerItem.DataContext is LabelItemViewModel)
				{
					LabelItemViewModel parent = (LabelItemViewModel)designerItem.DataContext;
					// Items with no underlying model are ignored.
					if (parent.Item.Item == null)
						return;

					BaseLabelItem item = (BaseLabelItem)parent.Item.Item;

					double left = item.Position.Left;
					double top = item.Position.Top;


					double newLeft = left + dragDelta.X;
					double newtop = top + dragDelta.Y;

					item.Position.Top = newtop;
					item.Position.Left = newLeft;
				}
			}
		}
	}
}
