/*
 * Shows, sizes and stores a label image whose encoded bytes live in the ImageBytes list. Each of
 * the six dependency properties passes its changes through a static callback and a virtual method
 * that raises a bubbling routed event. The constructor subscribes the control to its own size,
 * opacity, bytes and source-type events. While chkRatio is checked, a width change rescales the
 * height by the same factor and the reverse, with _converting stopping the echo; while it is
 * unchecked and an image has loaded, Stretch redraws the bytes at the new size as JPEG, and the
 * bytes handler then decodes and shows them. The hyperlink handler loads a chosen file, offers a
 * smaller copy above 200 KB, and sets the display size, while the converter maps between ImageType
 * and Visibility for bindings.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using PriraVik.Label.PaperLabel;
using Microsoft.Win32;


namespace PriraVik.Label.PaperLabelDesigner.Controls
{
    /// <summary>
    /// Interaction logic for ImageSizeControl.xaml
    /// </summary>
    public partial class ImageSizeControl
    {
        /// <summary>
        /// Each property below is registered with a static callback that casts the old and new
        /// values and passes them to a virtual method, which raises the matching routed event from
        /// this control, so handlers receive both values in RoutedPropertyChangedEventArgs.
        /// </summary>
        public static DependencyProperty DisplayedHeightProperty = DependencyProperty.Register("DisplayedHeight", typeof(int), typeof(ImageSizeControl), new PropertyMetadata(0, OnDisplayedHeightChangedInvalidated));
        public static readonly RoutedEvent DisplayedHeightChangedEvent = EventManager.RegisterRoutedEvent("OnDisplayedHeightChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<int>), typeof(ImageSizeControl));

        public static DependencyProperty IntegrationIDProperty = DependencyProperty.Register("IntegrationID", typeof(int), typeof(ImageSizeControl), new PropertyMetadata(0, OnIntegrationIDChangedInvalidated));
        public static readonly RoutedEvent IntegrationIDChangedEvent = EventManager.RegisterRoutedEvent("OnIntegrationIDChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<int>), typeof(ImageSizeControl));

        public static DependencyProperty DisplayedWidthProperty = DependencyProperty.Register("DisplayedWidth", typeof(int), typeof(ImageSizeControl), new PropertyMetadata(0, OnDisplayedWidthChangedInvalidated));
        public static readonly RoutedEvent DisplayedWidthChangedEvent = EventManager.RegisterRoutedEvent("OnDisplayedWidthChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<int>), typeof(ImageSizeControl));

        public static DependencyProperty DisplayedOpacityProperty = DependencyProperty.Register("DisplayedOpacity", typeof(double), typeof(ImageSizeControl), new PropertyMetadata(0.0, OnDisplayedOpacityChangedInvalidated));
        public static readonly RoutedEvent DisplayedOpacityChangedEvent = EventManager.RegisterRoutedEvent("OnDisplayedOpacityChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<double>), typeof(ImageSizeControl));

        /// <summary>
        /// The default is a single List created once at registration, so every instance that has
        /// not set its own ImageBytes returns that same list object.
        /// </summary>
        public static DependencyProperty ImageBytesProperty = DependencyProperty.Register("ImageBytes", typeof(List<byte>), typeof(ImageSizeControl), new PropertyMetadata(new List<byte>(), OnImageBytesChangedInvalidated));
        public static readonly RoutedEvent ImageBytesChangedEvent = EventManager.RegisterRoutedEvent("OnImageBytesChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<List<byte>>), typeof(ImageSizeControl));

        /// <summary>
        /// Defaults to File, so the source-type handler and its chkRatio update run only once the
        /// type is set to something else.
        /// </summary>
        public static DependencyProperty ImageSourceTypeProperty = DependencyProperty.Register("ImageSourceType", typeof(ImageType), typeof(ImageSizeControl), new PropertyMetadata(ImageType.File, OnImageSourceTypeChangedInvalidated));
        public static readonly RoutedEvent ImageSourceTypeChangedEvent = EventManager.RegisterRoutedEvent("OnImageSourceTypeChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<ImageType>), typeof(ImageSizeControl));

        /// <summary>
        /// Set once an image has been shown or picked through the file dialog; the size handlers
        /// call Stretch only after that, so sizes set before any image exists don't redraw bytes.
        /// </summary>
        private bool _imageLoaded;
        /// <summary>
        /// Set just before one size handler changes the other size. The other handler then skips its
        /// own rescaling once and clears the flag, so width and height don't keep rescaling each
        /// other.
        /// </summary>
        private bool _converting;
        private bool _stretching;

        /// <summary>
        /// Subscribing to its own bubbling events makes the handlers below run for every change,
        /// whether from code or from bindings. chkRatio starts unchecked and is checked in the
        /// Loaded handler, so sizes set before loading don't rescale each other.
        /// </summary>
        public ImageSizeControl()
        {
            InitializeComponent();
            chkRatio.IsChecked = false;
            this.displayedImage.Loaded += new RoutedEventHandler(displayedImage_Loaded);
            this.OnDisplayedHeightChanged += ImageSizeControl_OnDisplayedHeightChanged;
            this.OnDisplayedWidthChanged += ImageSizeControl_OnDisplayedWidthChanged;
            this.OnDisplayedOpacityChanged += ImageSizeControl_OnDisplayedOpacityChanged;
            this.OnImageBytesChanged += ImageSizeControl_OnImageBytesChanged;
            this.OnImageSourceTypeChanged += ImageSizeControl_OnImageSourceTypeChanged;
            
            this.Loaded += ImageSizeControl_Loaded;
        }

        
        #region Handlers

        void ImageSizeControl_OnImageSourceTypeChanged(object sender, RoutedPropertyChangedEventArgs<ImageType> e)
        {
            // An integration image's width and height move independently, so the ratio is turned off; every
            // other type keeps the aspect ratio.
            if (e.NewValue == ImageType.Integration)
            {
                chkRatio.IsChecked = false;
                ImageBytes = null;
               
            }
            else
            {
                chkRatio.IsChecked = true;
            }
        }

        void displayedImage_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The routed source is the Image element, whose Source dimensions are shown before
                // the image is marked as loaded. If Source is null the access throws, the
                // exception is caught, and _imageLoaded stays false.
                if (e.Source is System.Windows.Controls.Image)
                {
                    var s = (System.Windows.Controls.Image)e.Source;
                    lblSize.Text = s.Source.Width + " x " + s.Source.Height;    
                    _imageLoaded = true;
                }
            }
            catch (Exception)
            {
            }

        }

        void ImageSizeControl_Loaded(object sender, RoutedEventArgs e)
        {
            chkRatio.IsChecked = true;
        }
        
        void ImageSizeControl_OnImageBytesChanged(object sender, RoutedPropertyChangedEventArgs<List<byte>> e)
        {
            // A null list can still arrive through SetValue or a binding, because only the CLR
            // setter drops null; it resets the size label and leaves the current picture in place.
            if (e.NewValue == null)
            {
                lblSize.Text = "0.00 x 0.00";
                return;
            }
            // An empty list changes nothing, so the previous picture and label stay.
            if (e.NewValue.Count > 0)
            {
                try
                {
                    
                    var s = new BitmapImage();
                    s.BeginInit();
                    // ToArray copies the list, so the stream reads a snapshot. Bytes that can't be
                    // decoded throw during decoding and are caught below, which keeps the old
                    // picture.
                    s.StreamSource = new MemoryStream(ImageBytes.ToArray(), 0, ImageBytes.Count);
                    s.EndInit();
                    displayedImage.Source = s;

                    // BitmapImage Width and Height are device-independent units, equal to pixels
                    // only for a 96 DPI image; the label shows them with two decimals, e.g.
                    // "640.00 x 480.00".
                    if (s != null) lblSize.Text = s.Width.ToString("0.00") + " x " + s.Height.ToString("0.00");

                }
                catch (Exception)
                {
                }
            }
        }

        void ImageSizeControl_OnDisplayedWidthChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
        {
            if (_converting)
            {
                _converting = false;
                return;
            }
            if (chkRatio.IsChecked != null)
            {
                if (chkRatio.IsChecked.Value)
                {
                    // An old width of 0 gives no factor to scale by, so a first width set from 0
                    // leaves the height unchanged.
                    if (e.OldValue == 0)
                    {
                        return;
                    }
                    // Example: width 200 → 100 gives fac 0.5, so a height of 150 becomes 75;
                    // Convert.ToInt32 rounds to the nearest integer, sending halves to the even
                    // one.
                    var fac = (Convert.ToDouble(e.NewValue)/Convert.ToDouble(e.OldValue));
                    var newHeight = DisplayedHeight*fac;
                    // The flag is raised only when the height really changes, since setting an
                    // equal value fires no change event; if it were raised without an event, it
                    // would swallow the next genuine height edit.
                    _converting = Convert.ToInt32(newHeight) != DisplayedHeight;
                    DisplayedHeight = Convert.ToInt32(newHeight);
                }
            }

            if (chkRatio.IsChecked != null)
            {
                // With the ratio off, the new size is applied to the pixels themselves: Stretch
                // redraws ImageBytes at DisplayedWidth x DisplayedHeight.
                if (!chkRatio.IsChecked.Value && _imageLoaded)
                {
                    Stretch();
                }
            }
        }

        void ImageSizeControl_OnDisplayedHeightChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
        {
            if (_converting)
            {
                _converting = false;
                return;
            }
            if (chkRatio.IsChecked != null)
            {
                if (chkRatio.IsChecked.Value)
                {
                    if (e.OldValue == 0)
                    {
                        return;
                    }
                    // Mirrors the width handler: height 150 → 300 gives fac 2, so a width of 200
                    // becomes 400, and _converting makes the width handler skip its own rescale
                    // once.
                    var fac = (Convert.ToDouble(e.NewValue) / Convert.ToDouble(e.OldValue));
                    var newWidth = DisplayedWidth * fac;
                    _converting = Convert.ToInt32(newWidth) != DisplayedWidth;
                    DisplayedWidth = Convert.ToInt32(newWidth);
                }
            }

            if (chkRatio.IsChecked != null)
            {
                if (!chkRatio.IsChecked.Value && _imageLoaded)
                {
                    Stretch();
                }
            }

           
        }

        void ImageSizeControl_OnDisplayedOpacityChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Zero is ignored, so the default of 0.0 never hides the image and the last nonzero
            // opacity stays applied.
            if (e.NewValue == 0)
            {
                return;
            }
            try
            {
                displayedImage.Opacity = e.NewValue;
            }
            catch (Exception)
            {
            }
         }

        #region Dependency properties

        public int DisplayedHeight
        {
            get { return (int)this.GetValue(DisplayedHeightProperty); }
            set { this.SetValue(DisplayedHeightProperty, value); }
        }

        /// <summary>
        /// Raises DisplayedHeightChangedEvent with both values; through the constructor's
        /// subscription this is what runs the height handler above on each change.
        /// </summary>
        protected virtual void DisplayedHeightChanged(int oldValue, int newValue)
        {
            RoutedPropertyChangedEventArgs<int> args = new RoutedPropertyChangedEventArgs<int>(oldValue, newValue);
            args.RoutedEvent = DisplayedHeightChangedEvent;
            this.RaiseEvent(args);
        }

        public event RoutedPropertyChangedEventHandler<int> OnDisplayedHeightChanged
        {
            add { this.AddHandler(DisplayedHeightChangedEvent, value); }
            remove { this.RemoveHandler(DisplayedHeightChangedEvent, value); }
        }

        static void OnDisplayedHeightChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ImageSizeControl ctrl = (ImageSizeControl)d;
            int oldValue = (int)e.OldValue;
            int newValue = (int)e.NewValue;
            ctrl.DisplayedHeightChanged(oldValue, newValue);
        }

        public int IntegrationID
        {
            get { return (int)this.GetValue(IntegrationIDProperty); }
            set { this.SetValue(IntegrationIDProperty, value); }
        }

        protected virtual void IntegrationIDChanged(int oldValue, int newValue)
        {
            RoutedPropertyChangedEventArgs<int> args = new RoutedPropertyChangedEventArgs<int>(oldValue, newValue);
            args.RoutedEvent = IntegrationIDChangedEvent;
            this.RaiseEvent(args);
        }

        public event RoutedPropertyChangedEventHandler<int> OnIntegrationIDChanged
        {
            add { this.AddHandler(IntegrationIDChangedEvent, value); }
            remove { this.RemoveHandler(IntegrationIDChangedEvent, value); }
        }

        static void OnIntegrationIDChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ImageSizeControl ctrl = (ImageSizeControl)d;
            int oldValue = (int)e.OldValue;
            int newValue = (int)e.NewValue;
            ctrl.IntegrationIDChanged(oldValue, newValue);
        }

        public int DisplayedWidth
        {
            get { return (int)this.GetValue(DisplayedWidthProperty); }
            set { this.SetValue(DisplayedWidthProperty, value); }
        }

        protected virtual void DisplayedWidthChanged(int oldValue, int newValue)
        {
            RoutedPropertyChangedEventArgs<int> args = new RoutedPropertyChangedEventArgs<int>(oldValue, newValue);
            args.RoutedEvent = DisplayedWidthChangedEvent;
            this.RaiseEvent(args);
        }

        public event RoutedPropertyChangedEventHandler<int> OnDisplayedWidthChanged
        {
            add { this.AddHandler(DisplayedWidthChangedEvent, value); }
            remove { this.RemoveHandler(DisplayedWidthChangedEvent, value); }
        }

        static void OnDisplayedWidthChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ImageSizeControl ctrl = (ImageSizeControl)d;
            int oldValue = (int)e.OldValue;
            int newValue = (int)e.NewValue;
            ctrl.DisplayedWidthChanged(oldValue, newValue);
        }


        public double DisplayedOpacity
        {
            get { return (double)this.GetValue(DisplayedOpacityProperty); }
            set { this.SetValue(DisplayedOpacityProperty, value); }
        }

        protected virtual void DisplayedOpacityChanged(double oldValue, double newValue)
        {
            RoutedPropertyChangedEventArgs<double> args = new RoutedPropertyChangedEventArgs<double>(oldValue, newValue);
            args.RoutedEvent = DisplayedOpacityChangedEvent;
            this.RaiseEvent(args);
        }

        public event RoutedPropertyChangedEventHandler<double> OnDisplayedOpacityChanged
        {
            add { this.AddHandler(DisplayedOpacityChangedEvent, value); }
            remove { this.RemoveHandler(DisplayedOpacityChangedEvent, value); }
        }

        static void OnDisplayedOpacityChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ImageSizeControl ctrl = (ImageSizeControl)d;
            double oldValue = (double)e.OldValue;
            double newValue = (double)e.NewValue;
            ctrl.DisplayedOpacityChanged(oldValue, newValue);
        }

        public List<byte> ImageBytes
        {
            get { return (List<byte>)this.GetValue(ImageBytesProperty); }
            // A null value is dropped and the current list kept; bindings and direct SetValue
            // calls don't pass through this setter.
            set
            {
                if (value != null)
                {
                    this.SetValue(ImageBytesProperty, value);
                }
            }
        }

        protected virtual void ImageBytesChanged(List<byte> oldValue, List<byte> newValue)
        {
            RoutedPropertyChangedEventArgs<List<byte>> args = new RoutedPropertyChangedEventArgs<List<byte>>(oldValue, newValue);
            args.RoutedEvent = ImageBytesChangedEvent;
            this.RaiseEvent(args);
        }

        public event RoutedPropertyChangedEventHandler<List<byte>> OnImageBytesChanged
        {
            add { this.AddHandler(ImageBytesChangedEvent, value); }
            remove { this.RemoveHandler(ImageBytesChangedEvent, value); }
        }

        static void OnImageBytesChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ImageSizeControl ctrl = (ImageSizeControl)d;
            var oldValue = (List<byte>)e.OldValue;
            var newValue = (List<byte>)e.NewValue;
            ctrl.ImageBytesChanged(oldValue, newValue);
        }

        //ImageSourceType

        public ImageType ImageSourceType
        {
            get { return (ImageType)this.GetValue(ImageSourceTypeProperty); }
            set { this.SetValue(ImageSourceTypeProperty, value); }
        }

        protected virtual void ImageSourceTypeChanged(ImageType oldValue, ImageType newValue)
        {
            RoutedPropertyChangedEventArgs<ImageType> args = new RoutedPropertyChangedEventArgs<ImageType>(oldValue, newValue);
            args.RoutedEvent = ImageSourceTypeChangedEvent;
            this.RaiseEvent(args);
        }

        public event RoutedPropertyChangedEventHandler<ImageType> OnImageSourceTypeChanged
        {
            add { this.AddHandler(ImageSourceTypeChangedEvent, value); }
            remove { this.RemoveHandler(ImageSourceTypeChangedEvent, value); }
        }

        static void OnImageSourceTypeChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ImageSizeControl ctrl = (ImageSizeControl)d;
            ImageType oldValue = (ImageType)e.OldValue;
            ImageType newValue = (ImageType)e.NewValue;
            ctrl.ImageSourceTypeChanged(oldValue, newValue);
        }

        #endregion

       

        /// <summary>
        /// Picks an image file, stores either its bytes or a resized JPEG, and sets the display
        /// size. Any exception along the way is caught, leaving whatever had already been set.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                var dlg = new OpenFileDialog()
                {
                    Filter = "Image Files(*.BMP;*.JPG;*.GIF; *.PNG)|*.BMP;*.JPG;*.GIF; *.PNG|All Files (*.*)|*.*",
                    Title = "Select Image",
                    InitialDirectory = "C:\\",
                    Multiselect = false,
                };
                bool? result = dlg.ShowDialog();
                if (result != null && result.Value)
                {

                    var initial = false;
                    // Having no current bytes marks a first load, and only then is the display
                    // size taken from the file's pixel size.
                    if (ImageBytes == null || ImageBytes.Count < 1)
                    {
                        initial = true;
                        
                    }
                    // A file that is not a readable image throws here, and the outer catch ends
                    // the load before anything is changed.
                    System.Drawing.Image image = new Bitmap(dlg.FileName);
                    // Empties the current list object in place, so any other holder of the same
                    // reference sees it empty too; new lists are assigned below.
                    ImageBytes.Clear();
                    var height = image.Height;
                    double originalHeight = height;
                    
                    var width = image.Width;
                    double originalWidth = width;
                    var fi = new FileInfo(dlg.FileName);
                    var sizeByte = fi.Length;
                    // Integer division: a 250,000-byte file gives 244 KB, above the 200 KB limit,
                    // so the resize dialog is offered; 204,800 bytes gives exactly 200 and is kept
                    // as is.
                    var sizeKb = sizeByte/1024;
                    var saveOrigianl = true;
                    if (sizeKb>200)
                    {
                        var size = sizeKb.ToString() + "kb";
                        // The dialog gets the pixel size and the KB text; if it is cancelled,
                        // saveOrigianl stays true and the file's own bytes are used.
                        var resizeDialog = new ImageResize(image.Width, image.Height, size);
                        bool? result3 = resizeDialog.ShowDialog();
                        if (result3.HasValue && result3.Value)
                        {
                            var newWidth = resizeDialog.NewWidth;
                            saveOrigianl = false;
                            // The height follows the chosen width to keep the aspect ratio: 1600 x
                            // 1200 resized to width 800 gives fac 0.5 and height 600.
                            var fac = (Convert.ToDouble(newWidth) / Convert.ToDouble(image.Width));
                            var newHeight = Convert.ToInt32(image.Height*fac);

                            var newimage = new Bitmap(newWidth, newHeight);

                            using (var graphic = Graphics.FromImage(newimage))
                            {
                               
                                graphic.SmoothingMode = SmoothingMode.HighQuality;
                                graphic.PixelOffsetMode = PixelOffsetMode.HighQuality;
                                graphic.DrawImage(image, 0, 0, newWidth, newHeight);
                                
                            }
                            using (var ms = new MemoryStream())
                            {
                                // Re-encoded as JPEG whatever the source format; the assignment
                                // raises the bytes event, which shows the smaller image.
                                newimage.Save(ms, ImageFormat.Jpeg);
                                ImageBytes = new List<byte>(ms.ToArray());
                            }
                            // Unchecking the ratio first lets width and height be set
                            // independently, without either handler scaling one from the other; it
                            // is checked again right after.
                            chkRatio.IsChecked = false;
                            DisplayedWidth = Convert.ToInt32(newWidth);
                            DisplayedHeight = Convert.ToInt32(newHeight);
                            chkRatio.IsChecked = true;
                        }
                    }

                    // The file's original bytes are stored unchanged when it is 200 KB or smaller,
                    // or when the resize dialog was declined.
                    if (saveOrigianl)
                    {
                        ImageBytes = new List<byte>(File.ReadAllBytes(dlg.FileName));
                        if (initial)
                        {
                            chkRatio.IsChecked = false;
                            DisplayedWidth = Convert.ToInt32(originalWidth);
                            DisplayedHeight = Convert.ToInt32(originalHeight);
                            chkRatio.IsChecked = true;
                        }
                    }

                    // Whichever path ran, the height is rederived from the current width and the
                    // file's aspect ratio: width 300 for a 1200 x 900 file gives yy 0.25 and
                    // height 225. Replacing an image therefore keeps the old display width.
                    chkRatio.IsChecked = false;
                    var yy = DisplayedWidth/originalWidth;

                    DisplayedHeight = Convert.ToInt32(originalHeight*yy);
                    chkRatio.IsChecked = true;
                    // From here on, size changes made with the ratio unchecked redraw the bytes
                    // through Stretch.
                    _imageLoaded = true;

                }   
            }
            catch (Exception)
            {
            }
        }

      
        private void Resize()
        {
        }

        private void txtHeight_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        /// <summary>
        /// Needs bytes and positive sizes. It decodes ImageBytes, draws them scaled into a new
        /// bitmap of the display size, and stores the result as JPEG, which raises the bytes event
        /// and redisplays the picture. Each call starts from the current bytes, so after an earlier
        /// call it resamples that call's output rather than the file.
        /// </summary>
        private void Stretch()
        {
            if(ImageBytes.Count>0&&DisplayedHeight>0&&DisplayedWidth>0)
            {
                 var newimage = new Bitmap(DisplayedWidth, DisplayedHeight);
            using (var g = Graphics.FromImage(newimage))
            {
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                using (var ms = new MemoryStream(ImageBytes.ToArray()))
                {
                    System.Drawing.Image image = new Bitmap(ms);
                    g.DrawImage(image, 0, 0, DisplayedWidth, DisplayedHeight);
                }
            }
            using (var ms = new MemoryStream())
            {
                newimage.Save(ms, ImageFormat.Jpeg);
                ImageBytes = new List<byte>(ms.ToArray());
            }
        }
        }

        #endregion
    }

    /// <summary>
    /// Takes an optional "Integration" parameter; Convert accepts either an ImageType or a
    /// Visibility and answers with a value of the other type.
    /// </summary>
    public class IntegrationIdVisibilityConverter : IValueConverter
    {
        #region Implementation of IValueConverter

        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // The "Integration" parameter inverts the mapping: File hides the element, and any
            // other type shows it. Without the parameter, File shows it.
            if (parameter != null && parameter.ToString().Trim() == "Integration")
            {
                if (value is ImageType)
                {
                    var val = (ImageType) value;
                    if (val == ImageType.File)
                    {
                        return Visibility.Collapsed;
                    }
                    return Visibility.Visible;

                }

                // A Visibility input maps back to a type: with this parameter, Visible means
                // Integration and anything else means File.
                if (value is Visibility)
                {
                    var val = (Visibility) value;
                    if (val == Visibility.Visible)
                    {
                        return ImageType.Integration;
                    }
                    return ImageType.File;

                }
            }
            else
            {
                if (value is ImageType)
                {
                    var val = (ImageType)value;
                    if (val == ImageType.File)
                    {
                        return Visibility.Visible;
                    }
                    return Visibility.Collapsed;

                }

                // Without the parameter, Visible means File, and Collapsed or Hidden mean
                // Integration.
                if (value is Visibility)
                {
                    var val = (Visibility)value;
                    if (val == Visibility.Visible)
                    {
                        return ImageType.File;
                    }
                    return ImageType.Integration;

                }
            }
            // Null for a value of any other type, including null.
            return null;
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion

       
    }
}
