/*
 * Two ways of showing a label barcode in WPF. BarcodeControl is a panel with a BarcodeItem
 * dependency property. Replacing that value raises a bubbling routed event, which the control
 * handles itself by rebuilding its only child from the barcode's Canvas rendering.
 * BarcodeConverter turns a barcode item into a BitmapImage by saving the item's image as BMP into
 * memory. If that fails, it returns a generated image showing the error text instead.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PriraVik.Imaging.Barcodes;
using System.Windows.Media;
using System.ComponentModel;
using System.Windows.Media.Imaging;


namespace PriraVik.Label.PaperLabelDesigner.Views
{
    public class BarcodeControl : StackPanel
    {
        /// <summary>
        /// Draw runs only when this value changes, so a control whose BarcodeItem is never set
        /// keeps the default Barcode and shows nothing.
        /// </summary>
        public static DependencyProperty BarcodeItemProperty = DependencyProperty.Register("BarcodeItem", typeof(PriraVik.Label.PaperLabel.Barcode), typeof(BarcodeControl), new PropertyMetadata(new PriraVik.Label.PaperLabel.Barcode(), new PropertyChangedCallback(OnBarcodeItemChangedInvalidated)));

        public BarcodeControl()
            : base()
        {
            this.OnBarcodeItemChanged += new RoutedPropertyChangedEventHandler<Label.PaperLabel.Barcode>(BarcodeControl_OnBarcodeItemChanged);
        }

        void BarcodeItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.BarcodeItem.PropertyChanged += new PropertyChangedEventHandler(BarcodeItem_PropertyChanged);
            Draw();
        }

        void BarcodeControl_OnBarcodeItemChanged(object sender, RoutedPropertyChangedEventArgs<Label.PaperLabel.Barcode> e)
        {
            Draw();
        }

        /// <summary>
        /// Clears every child first. It then adds the Canvas from RenderWPF only when the item
        /// yields a BarcodeBase, so a null item or any other result leaves the panel empty.
        /// </summary>
        private void Draw()
        {
            this.Children.Clear();
            var b = BarcodeItem != null ? BarcodeItem.GetBarcodeBase() : null;

            if (b is BarcodeBase)
            {
                Canvas p = ((BarcodeBase)b).RenderWPF();
                this.Children.Add(p);
            }

        }


        public Label.PaperLabel.Barcode BarcodeItem
        {
            get { return (Label.PaperLabel.Barcode)GetValue(BarcodeItemProperty); }
            set { SetValue(BarcodeItemProperty, value); }
        }

        public static readonly RoutedEvent BarcodeItemChangedEvent = EventManager.RegisterRoutedEvent("OnBarcodeItemChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Label.PaperLabel.Barcode>), typeof(BarcodeControl));
        // Provide CLR accessors for assigning an event handler.
        // This is recommended but not required. You could also provide an 
        // event handler category, which is more like an XML namespace.
        protected virtual void BarcodeItemChanged(PriraVik.Label.PaperLabel.Barcode oldValue, PriraVik.Label.PaperLabel.Barcode newValue)
        {
            RoutedPropertyChangedEventArgs<PriraVik.Label.PaperLabel.Barcode> args = new RoutedPropertyChangedEventArgs<PriraVik.Label.PaperLabel.Barcode>(oldValue, newValue);
            args.RoutedEvent = BarcodeControl.BarcodeItemChangedEvent;
            RaiseEvent(args);
        }

        public event RoutedPropertyChangedEventHandler<Label.PaperLabel.Barcode> OnBarcodeItemChanged
        {
            add { AddHandler(BarcodeItemChangedEvent, value); }
            remove { RemoveHandler(BarcodeItemChangedEvent, value); }
        }

        /// <summary>
        /// WPF calls this callback on each value change. It forwards to BarcodeItemChanged, whose
        /// routed event reaches the handler attached in the constructor.
        /// </summary>
        private static void OnBarcodeItemChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BarcodeControl self = (BarcodeControl)d;
            PriraVik.Label.PaperLabel.Barcode oldValue = (PriraVik.Label.PaperLabel.Barcode)e.OldValue;
            PriraVik.Label.PaperLabel.Barcode newValue = (PriraVik.Label.PaperLabel.Barcode)e.NewValue;
            self.BarcodeItemChanged(oldValue, newValue);
        }
    }

    internal class BarcodeConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Returns null for anything that is not a Barcode, including null.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is Label.PaperLabel.Barcode)
            {

                var l = (Label.PaperLabel.Barcode)value;
                try
                {
                    var result = new BitmapImage();
                    result.BeginInit();
                    var mem = new System.IO.MemoryStream();
                    l.GetImage().Save(mem, System.Drawing.Imaging.ImageFormat.Bmp);
                    // The position is rewound after Save so that the BitmapImage decodes the BMP
                    // data from its first byte.
                    mem.Position = 0;
                    result.StreamSource = mem;
                    result.EndInit();
                    return result;
                }
                catch (Exception e)
                {
                    // Any exception from getting, saving or decoding the image ends up here, and
                    // its message is drawn into the image that replaces the barcode.
                    string error = "Error: " + e.Message.ToString();
                    return DrawImage(error, l);
                }
            } else {
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        /// <summary>
        /// Draws a white bitmap 100 pixels wide and as tall as the barcode's height, with a purple
        /// 3-pixel frame and the message in 8-point Tahoma. The result is encoded as JPEG into a
        /// BitmapImage. If a step throws, such as a height that Convert.ToInt16 rejects or one that
        /// is not positive for Bitmap, the uninitialised BitmapImage is returned.
        /// </summary>
        private BitmapImage DrawImage(string s, Label.PaperLabel.Barcode l)
        {
            BitmapImage result = new BitmapImage();
            try
            {
                using (System.Drawing.Image i = new System.Drawing.Bitmap(100, System.Convert.ToInt16(l.height)))
                {
                    using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(i))
                    {

                        System.Drawing.Pen r = new System.Drawing.Pen(System.Drawing.Color.Purple, 3);
                        System.Drawing.Brush b = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
                        g.Clear(System.Drawing.Color.White);
                        g.DrawRectangle(r, 0, 0, i.Width, i.Height);
                        System.Drawing.PointF firstLocation = new System.Drawing.PointF(10, 10);

                        System.Drawing.Font f = new System.Drawing.Font("Tahoma", 8, System.Drawing.FontStyle.Regular); ;

                        // Draws one line per '\n'-separated part, each one its measured height
                        // plus 2 pixels below the last. For example, the first line at y 10 with a
                        // height of 13 puts the next line at y 25.
                        foreach (string st in s.Split('\n'))
                        {
                            var size = g.MeasureString(st, f);
                            g.DrawString(st, f, b, firstLocation);
                            firstLocation.Y += size.Height + 2;
                        }

                    }

                    using (System.IO.MemoryStream mem = new System.IO.MemoryStream())
                    {
                        i.Save(mem, System.Drawing.Imaging.ImageFormat.Jpeg);
                        mem.Position = 0;
                        result.BeginInit();
                        // The bytes are copied into a separate stream because the using block
                        // disposes mem as soon as EndInit returns.
                        result.StreamSource = new System.IO.MemoryStream(mem.ToArray());
                        result.EndInit();
                    }
                }

            }
            catch (Exception e)
            {

            }
            return result;
        }
    }
}
