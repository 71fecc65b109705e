/*
 * Helpers that rescale a WPF bitmap, encode it to BMP bytes and rebuild an image from bytes.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace PriraVik.Label.PaperLabelDesigner
{
	public static class ImageFunctions
	{
		public static BitmapFrame Resize(BitmapFrame photo, object objWidth, object objHeight, BitmapScalingMode scalingMode)
		{
			// Sizes pass through Convert.ToInt16, so values beyond 32767 throw OverflowException;
			// the photo is stretched to exactly this width and height with no aspect ratio kept,
			// e.g. 300×100 squeezed into 50×50.
			int iWidth = System.Convert.ToInt16(objWidth);
			int iHeight = System.Convert.ToInt16(objHeight);
			
			DrawingGroup drawingGroup = new DrawingGroup();
			RenderOptions.SetBitmapScalingMode(drawingGroup, scalingMode);
			drawingGroup.Children.Add(new ImageDrawing(photo, new Rect(0, 0, iWidth, iHeight)));
			DrawingVisual drawingVisual = new DrawingVisual();
			DrawingContext drawingContext = drawingVisual.RenderOpen();
			drawingContext.DrawDrawing(drawingGroup);
			RenderTargetBitmap resizedImage = new RenderTargetBitmap(iWidth, iHeight, 96, 96, PixelFormats.Default);
			// The context must be closed before Render, or the visual has no drawing content yet;
			// the output is fixed at 96 DPI.
			drawingContext.Close();
			resizedImage.Render(drawingVisual);
			return (BitmapFrame.Create(resizedImage));
		}

		public static byte[] GetBytes(BitmapFrame _Image)
		{
			byte[] dottedArray = new byte[0];
			try
			{
				BmpBitmapEncoder encoder = new BmpBitmapEncoder();
				encoder.Frames.Add(BitmapFrame.Create(_Image));
				using (MemoryStream memorystream = new MemoryStream())
				{
					encoder.Save(memorystream);
					memorystream.Position = 0;
					dottedArray = new byte[memorystream.Length];
					// Any exception during encoding leaves the empty array, so callers get zero
					// bytes rather than an error.
					memorystream.Read(dottedArray, 0, (int)memorystream.Length);
				}
			}
			catch(Exception) 
			{ }
			return dottedArray;
		}

		public static BitmapImage LoadImageFromBytes(byte[] by)
		{
			BitmapImage image = new BitmapImage();
			image.BeginInit();
			image.StreamSource = new MemoryStream(by);
			image.EndInit();
			return image;
		}
	}
}
