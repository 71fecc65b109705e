using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Linq;

namespace PriraVik.Label.PaperLabelDesigner.Controls
{
	/// <summary>
	/// Interaction logic for FontComboBox.xaml
	/// </summary>
	public partial class FontComboBox : UserControl
	{
		/// <summary>
		/// SelectedFontName Property exposed on XAML Instances
		/// </summary>
		public static DependencyProperty SelectedFontNameProperty = DependencyProperty.Register("SelectedFontName", typeof(string), typeof(FontComboBox), new PropertyMetadata("Times New Roman", OnSelectedFontNameChangedInvalidated));

		// Create a custom routed event by first registering a RoutedEventID
		// This event uses the bubbling routing strategy
		public static readonly RoutedEvent SelectedFontNameChangedEvent = EventManager.RegisterRoutedEvent("OnSelectedFontNameChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<string>), typeof(FontComboBox));

		public FontComboBox()
		{
			this.InitializeComponent();
			this.SetCurrentValue(SelectedFontProperty, new PriraVik.Label.PaperLabel.Fontz());
			// Set Data
			fontComboFast.ItemsSource = (from font in Fonts.SystemFontFamilies orderby font.ToString() select font);
			fontComboFast.SelectionChanged += new SelectionChangedEventHandler(fontComboFast_SelectionChanged);
		}

		public void fontComboFast_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// AddedItems is empty when the selection is cleared, and SelectedFontName then keeps
			// its last value.
			if (e.AddedItems.Count > 0)
			{
				var newvalue = e.AddedItems[0].ToString();
				// This raises the change event and writes the name back to the combo's Text. The
				// loop ends because an unchanged value raises no further change.
				this.SelectedFontName = newvalue;
				// The family picked becomes the bound font's family, as the "..." chooser sets it.
				this.SelectedFont.FamilyName = newvalue;
			}
		}


		/// <summary>
		/// Gets or sets the SelectedFontName property.  This dependency property 
		/// indicates SelectedFontName.
		/// </summary>
		public string SelectedFontName
		{
			get { return (string)GetValue(SelectedFontNameProperty); }
			set { SetValue(SelectedFontNameProperty, value); }
		}
		/// <summary>
		/// Provides derived classes an opportunity to handle changes to the SelectedFontName property.
		/// </summary>
		protected virtual void SelectedFontNameChanged(string oldValue, string newValue)
		{
			// Raise a CLR event to notify folks external to the control that a property changed
			// on it.
			RoutedPropertyChangedEventArgs<string> routedPropertyChangedEventArgs =
				new RoutedPropertyChangedEventArgs<string>(oldValue, newValue);
			// The routed event is raised before the combo's Text is updated, so handlers run while
			// the combo still shows the old name.
			routedPropertyChangedEventArgs.RoutedEvent = FontComboBox.SelectedFontNameChangedEvent;
			this.RaiseEvent(routedPropertyChangedEventArgs);
			// Update UI
			fontComboFast.Text = newValue;
		}

		/// <summary>
		/// Exposing CLR Event wrapper for SelectedFontNameChanged event....
		/// </summary>
		public event RoutedPropertyChangedEventHandler<string> OnSelectedFontNameChanged
		{
			add { AddHandler(SelectedFontNameChangedEvent, value); }
			remove { RemoveHandler(SelectedFontNameChangedEvent, value); }
		}



		/// <summary>
		/// Static event handler registered via property metadata. 
		/// Forwards static event to instance for handling.
		/// </summary>
		private static void OnSelectedFontNameChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Cast the DependencyObject to the right type and pass the ball onto the instance.
			FontComboBox control = (FontComboBox)d;
			string oldValue = (string)e.OldValue;
			string newValue = (string)e.NewValue;
			control.SelectedFontNameChanged(oldValue, newValue);
		}

        #region Plus
        /// <summary>
        /// SelectedFont Property exposed on XAML Instances
        /// </summary>
        public static DependencyProperty SelectedFontProperty = DependencyProperty.Register("SelectedFont", typeof(PriraVik.Label.PaperLabel.Fontz), typeof(FontComboBox), new PropertyMetadata(new PriraVik.Label.PaperLabel.Fontz(), OnSelectedFontChangedInvalidated));

		// Create a custom routed event by first registering a RoutedEventID
		// This event uses the bubbling routing strategy
		public static readonly RoutedEvent SelectedFontChangedEvent = EventManager.RegisterRoutedEvent("OnSelectedFontChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<PriraVik.Label.PaperLabel.Fontz>), typeof(FontComboBox));

		/// <summary>
		/// Gets or sets the SelectedFont property.  This dependency property 
		/// indicates SelectedFont.
		/// </summary>
		public PriraVik.Label.PaperLabel.Fontz SelectedFont
		{
			get { return (PriraVik.Label.PaperLabel.Fontz)GetValue(FontComboBox.SelectedFontProperty); }
			set
			{
				SetValue(FontComboBox.SelectedFontProperty, value);
			}
		}
		/// <summary>
		/// Provides derived classes an opportunity to handle changes to the SelectedFont property.
		/// </summary>
		protected virtual void SelectedFontChanged(PriraVik.Label.PaperLabel.Fontz oldValue, PriraVik.Label.PaperLabel.Fontz newValue)
		{
			// Raise a CLR event to notify folks external to the control that a property changed
			// on it.
			RoutedPropertyChangedEventArgs<PriraVik.Label.PaperLabel.Fontz> routedPropertyChangedEventArgs =
				new RoutedPropertyChangedEventArgs<PriraVik.Label.PaperLabel.Fontz>(oldValue, newValue);
			routedPropertyChangedEventArgs.RoutedEvent = FontComboBox.SelectedFontChangedEvent;
			this.RaiseEvent(routedPropertyChangedEventArgs);
		}

		/// <summary>
		/// Exposing CLR Event wrapper for SelectedFontChanged event....
		/// </summary>
		public event RoutedPropertyChangedEventHandler<PriraVik.Label.PaperLabel.Fontz> OnSelectedFontChanged
		{
			add { AddHandler(SelectedFontChangedEvent, value); }
			remove { RemoveHandler(SelectedFontChangedEvent, value); }
		}



		/// <summary>
		/// Static event handler registered via property metadata. 
		/// Forwards static event to instance for handling.
		/// </summary>
		private static void OnSelectedFontChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Cast the DependencyObject to the right type and pass the ball onto the instance.
			FontComboBox control = (FontComboBox)d;
			PriraVik.Label.PaperLabel.Fontz oldValue = (PriraVik.Label.PaperLabel.Fontz)e.OldValue;
			PriraVik.Label.PaperLabel.Fontz newValue = (PriraVik.Label.PaperLabel.Fontz)e.NewValue;
			control.SelectedFontChanged(oldValue, newValue);
		}
        #endregion

        /// <summary>
        /// Opens the full font chooser seeded from SelectedFont and, on confirmation, writes the
        /// choices back into that same object.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            FontChooser fch = new FontChooser(true);
            // Colour is converted into the chooser's type here and converted back with the same
            // converter class on confirmation.
            fch.SelectedColor = PaperLabel.ColorConverters.Convert(this.SelectedFont.Color);
            fch.SelectedFontFamily = new System.Windows.Media.FontFamily(this.SelectedFont.FamilyName);
            fch.SelectedFontPointSize = this.SelectedFont.Size;
            fch.SelectedFontStretch = this.SelectedFont.TypeFace.Stretch;
            fch.SelectedFontStyle = this.SelectedFont.TypeFace.Style;
            fch.SelectedFontWeight = this.SelectedFont.TypeFace.Weight;
            // Despite its name, this collects every decoration flag that is set, not only
            // underline.
            var Underline = new TextDecorationCollection();
            if (this.SelectedFont.Decorations.BaseLine)
                Underline.Add(TextDecorations.Baseline);
            if (this.SelectedFont.Decorations.OverLine)
                Underline.Add(TextDecorations.OverLine);
            if (this.SelectedFont.Decorations.StrikeThrough)
                Underline.Add(TextDecorations.Strikethrough);
            if (this.SelectedFont.Decorations.UnderLine)
                Underline.Add(TextDecorations.Underline);
            fch.SelectedTextDecorations = Underline;
            fch.ShowDialog();
            // A null result, from closing the window without a button, is treated like cancel and
            // leaves SelectedFont untouched.
            if (fch.DialogResult != null && fch.DialogResult.Value)
            {
                if (fch.DialogResult.Value)
                {
                    // Fields are changed in place without SetValue, so SelectedFontChanged and
                    // OnSelectedFontChanged are not raised for these edits.
                    this.SelectedFont.Color=PaperLabel.ColorConverters.Convert(fch.SelectedColor);
                    this.SelectedFont.FamilyName = fch.SelectedFontFamily.ToString();
                    this.SelectedFont.Size = fch.SelectedFontPointSize;
                    var stretch = PaperLabel.FontzStretchs.Normal;
                    try
                    {
                        FontStretchConverter convfs = new FontStretchConverter();
                        // The stretch is carried over by name. For example,
                        // FontStretches.Condensed becomes "Condensed" and must match a
                        // FontzStretchs member exactly, case included.
                        var strtc=convfs.ConvertToString(fch.SelectedFontStretch);
                        // On a failed match TryParse writes the enum's zero value into stretch, so
                        // the Normal start value survives only when the converter throws.
                        var success=System.Enum.TryParse<PaperLabel.FontzStretchs>(strtc, out stretch);
                    }
                    catch (System.Exception)
                    {
                    }
                    this.SelectedFont.Strecth =stretch ;
                    var style=PaperLabel.FontzStyles.Normal;
                    try
                    {
                        FontStyleConverter convfst = new FontStyleConverter();
                        // Style uses the same round trip by name: "Italic" or "Oblique" must match
                        // a FontzStyles member. A failed parse leaves the zero value, and an
                        // exception leaves Normal.
                        var csty= convfst.ConvertToString(fch.SelectedFontStyle);
                        var success = System.Enum.TryParse<PaperLabel.FontzStyles>(csty, out style);
                    }
                    catch (System.Exception)
                    {
                  
                    }
                    this.SelectedFont.Style = style;
                    var wgh=PaperLabel.FontzWeights.Convert( fch.SelectedFontWeight);
                   
                    this.SelectedFont.Weight = wgh;
                    // The flags are cleared first so that decorations removed in the chooser are
                    // dropped rather than kept from before.
                    this.SelectedFont.Decorations.Clear();
                    foreach (TextDecoration item in fch.SelectedTextDecorations)
                    {
                        // Matching is by Location only, so pen or offset differences are lost and
                        // duplicates collapse into one flag.
                        switch (item.Location)
                        {
                            case TextDecorationLocation.Baseline:
                                this.SelectedFont.Decorations.BaseLine=true;
                                break;
                            case TextDecorationLocation.Strikethrough:
                                this.SelectedFont.Decorations.StrikeThrough = true;
                                break;
                            case TextDecorationLocation.Underline:
                                this.SelectedFont.Decorations.UnderLine = true;
                                break;
                            case TextDecorationLocation.OverLine:
                                this.SelectedFont.Decorations.OverLine = true;
                                break;
                                
                            default:
                                break;
                        }
                    }

                }
            }
        }
	}
}
