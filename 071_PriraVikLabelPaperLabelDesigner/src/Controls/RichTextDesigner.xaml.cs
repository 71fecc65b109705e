/*
 * Edits a FlowDocument in a RichTextBox and exposes it as a XAML string through the
 * RichTextDocument dependency property. Text comes in through that property: each change raises a
 * bubbling routed event and then parses the string into the box's document. Text goes out when the
 * box loses focus or the control unloads: the document is serialised back into the same property,
 * which raises the event and reparses it. Toolbar handlers format the current selection, and every
 * selection change refreshes the toolbar from it. Integration fields are TextBlocks inside
 * InlineUIContainers that show "<INTG: n>"; the field under the selection is kept in _SelectedItem
 * so the edit and delete buttons can act on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

namespace PriraVik.Label.PaperLabelDesigner.Controls
{
    /// <summary>
    /// Interaction logic for RichTextDesigner.xaml
    /// </summary>
    public partial class RichTextDesigner : UserControl
    {
        /// <summary>
        /// Defaults to an empty string. Every change runs OnRichTextDocumentChangedInvalidated,
        /// which raises the routed event and then replaces the editor's document.
        /// </summary>
        public static DependencyProperty RichTextDocumentProperty = DependencyProperty.Register("RichTextDocument", typeof(string), typeof(RichTextDesigner), new PropertyMetadata("", new PropertyChangedCallback(OnRichTextDocumentChangedInvalidated)));

        // Create a custom routed event by first registering a RoutedEventID
        // This event uses the bubbling routing strategy
        public static readonly RoutedEvent RichTextDocumentChangedEvent = EventManager.RegisterRoutedEvent(
            "OnRichTextDocumentChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<string>), typeof(RichTextDesigner));

        //Values Required
        private InlineUIContainer _SelectedItem;
        /// <summary>
        /// Kept between uses of the font color dialog; it seeds the picker's starting color, and
        /// LoadDefaults overwrites it with the configured default color.
        /// </summary>
        private SolidColorBrush _currentFontColor = new SolidColorBrush(Colors.Black);
        /// <summary>
        /// Starts white and only changes when the background color dialog is confirmed; it seeds
        /// that dialog's starting color.
        /// </summary>
        private SolidColorBrush _currentBackgroundColor = new SolidColorBrush(Colors.White);
        /// <summary>
        /// Set to true by the delete handler once it has found the paragraph that holds the
        /// selected container.
        /// </summary>
        private bool _deleteIntegrationField;

        /// <summary>
        /// LoadDefaults runs here and again in Loaded, because Loaded resets the combo boxes to
        /// Arial and 12 after filling their lists; the second call puts the saved defaults back
        /// over those fixed values.
        /// </summary>
        public RichTextDesigner()
        {
            InitializeComponent();
            Loaded += RichTextDesigner_Loaded;
            Unloaded += RichTextDesigner_Unloaded;
            _richTextBox.SelectionChanged += richTextBox_SelectionChanged;
            _richTextBox.PreviewKeyDown += richTextBox_PreviewKeyDown;
            _richTextBox.LostFocus += richTextBox_LostFocus;
            LoadDefaults();
        }

        /// <summary>
        /// Pushes the default font family, size and color from DesignerSettings into the toolbar
        /// and the current selection. If loading or reading the settings throws, the exception is
        /// caught, so the earlier values stay in place.
        /// </summary>
        private void LoadDefaults()
        {
            try
            {
                DesignerSettings ds = new DesignerSettings();
                ds.Load();

                _fontFamily.Text = ds.DefaultFont.FamilyName;
                _fontSize.Text = ds.DefaultFont.Size.ToString();

                // Builds a WPF Color from the A, R, G and B channels of the settings color, so its
                // alpha is carried over too.
                _currentFontColor = new SolidColorBrush(new Color {A = ds.DefaultFont.Color.A, B = ds.DefaultFont.Color.B, G = ds.DefaultFont.Color.G, R = ds.DefaultFont.Color.R});
                // When the selection is empty, this sets the foreground used for text typed next
                // at the caret.
                _richTextBox.Selection.ApplyPropertyValue(TextElement.ForegroundProperty, _currentFontColor);
            }
            catch (Exception)
            {}
        }

        /// <summary>
        /// Saving on focus loss pushes the edits into RichTextDocument, which also runs
        /// RichTextDocumentChanged and parses the string back into a new document.
        /// </summary>
        private void richTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            RichTextDocument = XamlWriter.Save(_richTextBox.Document);
        }

        /// <summary>
        /// Enter inserts a LineBreak inside the current paragraph instead of splitting it. Marking
        /// the key handled stops the RichTextBox from also creating a new Paragraph.
        /// </summary>
        private void richTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                //Force Return as a newline character rather than paragraph
                var newLineChar = _richTextBox.Selection.Start.InsertLineBreak();
                // Collapses the selection onto the position returned after the break, so the caret
                // lands at the start of the new line.
                _richTextBox.Selection.Select(newLineChar, newLineChar);
                e.Handled = true;
            }
        }


        /// <summary>
        /// The toolbar is refreshed first; the scan then decides whether the integration edit and
        /// delete buttons are enabled.
        /// </summary>
        private void richTextBox_SelectionChanged(object sender, RoutedEventArgs e)
        {
            UpdateVisualState();
            TextSelection sel = _richTextBox.Selection;
            SearchDomForSelectedControls(sel.Start, sel.End);
        }

        /// <summary>
        /// Both buttons are turned off first, so they stay off unless a container is found. A
        /// container matches only if its ContentStart is at or after Start and its ContentEnd is at
        /// or before End, so it must lie wholly inside the selection. If several match, the last
        /// one visited ends up in _SelectedItem. When nothing matches, only the buttons change and
        /// _SelectedItem keeps its earlier value.
        /// </summary>
        private void SearchDomForSelectedControls(TextPointer Start, TextPointer End)
        {
            _btnIntegrationDelete.IsEnabled = false;
            _btnIntegrationEdit.IsEnabled = false;

            try
            {
                foreach (Paragraph item in _richTextBox.Document.Blocks)
                {
                    foreach (Inline line in item.Inlines)
                    {
                        TextElement te = line;
                        if (line.GetType() == typeof(InlineUIContainer))
                        {
                            InlineUIContainer uicontainer = (InlineUIContainer) line;

                            // For example, a selection that spans just the field matches, and so
                            // does a wider selection around it. A selection that covers only part
                            // of the field does not.
                            if (te.ContentStart.CompareTo(Start) >= 0 && te.ContentEnd.CompareTo(End) <= 0)
                            {
                                TextBlock integrationContent = (TextBlock) uicontainer.Child;

                                _SelectedItem = uicontainer;

                                //Logic to Enable the Edit and Delete buttons when an Integration Field is clicked.
                                 _btnIntegrationDelete.IsEnabled = true;
                                _btnIntegrationEdit.IsEnabled = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }

        //Required Events for the RichTextBox
        private void RichTextDesigner_Loaded(object sender, RoutedEventArgs e)
        {
            // Fonts are sorted by name so the family combo lists them alphabetically.
            _fontFamily.ItemsSource = Fonts.SystemFontFamilies.OrderBy(font => font.ToString());
            _fontSize.ItemsSource = FontSizes;

            // Fixed fallbacks, replaced by the LoadDefaults call below when the settings load.
            _fontFamily.Text = "Arial";
            _fontSize.Text = "12";

            LoadDefaults();
        }

        /// <summary>
        /// AddedItems is empty when the combo's selection is cleared, and then there is nothing to
        /// apply. Setting SelectedItem from UpdateSelectedFontFamily also lands here, which
        /// reapplies the same family and refocuses the box.
        /// </summary>
        private void FontFamily_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count < 1)
                return;

            // The cast holds because the combo's ItemsSource holds the FontFamily objects set in
            // the Loaded handler.
            FontFamily fontFamily = (FontFamily) e.AddedItems[0];
            ApplyPropertyValueToSelectedText(Inline.FontFamilyProperty, fontFamily);
            _richTextBox.Focus();
        }

        private void FontSize_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count < 1)
                return;

            // The added item is a double from FontSizes, which is the type FontSizeProperty
            // expects.
            ApplyPropertyValueToSelectedText(Inline.FontSizeProperty, e.AddedItems[0]);
            _richTextBox.Focus();
        }

        /// <summary>
        /// Returns a new array on every read; it is read once, as the size combo's ItemsSource. A
        /// selection whose size is not in this list leaves the combo with no item selected.
        /// </summary>
        public double[] FontSizes
        {
            get { return new double[]{3,4,5,6,6.5, 7, 7.5, 8, 8.5, 9, 9.5, 10, 10.5, 11,11.5, 12,12.5, 13, 13.5, 14, 15, 16, 17, 18, 19, 20, 22, 24, 26, 28, 30, 32, 34, 36, 38, 40, 44, 48, 52, 56, 60, 64, 68, 72, 76, 80, 88, 96, 104, 112, 120, 128, 136, 144}; }
        }

        /// <summary>
        /// Runs on every selection change so the toolbar mirrors the formatting of the selection.
        /// </summary>
        private void UpdateVisualState()
        {
            UpdateToggleButtonState();
            UpdateSelectedFontFamily();
            UpdateSelectedFontSize();
        }

        private void UpdateToggleButtonState()
        {
            UpdateItemCheckedState(_btnBold, TextElement.FontWeightProperty, FontWeights.Bold);
            UpdateItemCheckedState(_btnItalic, TextElement.FontStyleProperty, FontStyles.Italic);
            UpdateItemCheckedState(_btnUnderline, TextBlock.TextDecorationsProperty, TextDecorations.Underline);
            // Alignment is a Block property, so these four buttons reflect the paragraphs the
            // selection touches.
            UpdateItemCheckedState(_btnAlignLeft, Block.TextAlignmentProperty, TextAlignment.Left);
            UpdateItemCheckedState(_btnAlignCenter, Block.TextAlignmentProperty, TextAlignment.Center);
            UpdateItemCheckedState(_btnAlignRight, Block.TextAlignmentProperty, TextAlignment.Right);
            UpdateItemCheckedState(_btnAlignJustify, Block.TextAlignmentProperty, TextAlignment.Justify);
        }

        /// <summary>
        /// GetPropertyValue returns UnsetValue when the selection mixes values, so a button is
        /// checked only when the whole selection shares expectedValue. For example, a selection
        /// that is half bold leaves Bold unchecked.
        /// </summary>
        private void UpdateItemCheckedState(ToggleButton button, DependencyProperty formattingProperty, Object expectedValue)
        {
            object currentValue = _richTextBox.Selection.GetPropertyValue(formattingProperty);
            button.IsChecked = currentValue != DependencyProperty.UnsetValue && (currentValue != null && currentValue.Equals(expectedValue));
        }

        private void UpdateSelectedFontFamily()
        {
            object currentValue = _richTextBox.Selection.GetPropertyValue(TextElement.FontFamilyProperty);
            // A selection with mixed font families gives UnsetValue, which becomes null here, so
            // the family combo keeps whatever it last showed.
            FontFamily selectedFontFamily = currentValue == DependencyProperty.UnsetValue ? null : (FontFamily)currentValue;

            if (selectedFontFamily != null)
                _fontFamily.SelectedItem = selectedFontFamily;
        }

        private void UpdateSelectedFontSize()
        {
            object currentValue = _richTextBox.Selection.GetPropertyValue(TextElement.FontSizeProperty);
            // Unlike the family combo, mixed font sizes clear the size combo, because its
            // SelectedValue is set to null.
            _fontSize.SelectedValue = currentValue == DependencyProperty.UnsetValue ? null : currentValue;
        }

        /// <summary>
        /// A null value is skipped, so nothing is applied when the combo supplies no item.
        /// </summary>
        private void ApplyPropertyValueToSelectedText(DependencyProperty formattingProperty, object value)
        {
            if (value == null)
                return;

            _richTextBox.Selection.ApplyPropertyValue(formattingProperty, value);
        }

        private void _btnSupperScript_Click(object sender, RoutedEventArgs e)
        {
            // Clicking the button takes focus from the box, so focus is handed back after the
            // baseline change to keep typing at the selection.
            _richTextBox.Selection.ApplyPropertyValue(Inline.BaselineAlignmentProperty, BaselineAlignment.Superscript);
            _richTextBox.Focus();
        }

        private void _btnsubScript_Click(object sender, RoutedEventArgs e)
        {
            _richTextBox.Selection.ApplyPropertyValue(Inline.BaselineAlignmentProperty, BaselineAlignment.Subscript);
            _richTextBox.Focus();
        }

        private void focus_Click(object sender, RoutedEventArgs e)
        {
            _richTextBox.Focus();
        }

        //Integration Field Events
        private void _btnIntegration_Click(object sender, RoutedEventArgs e)
        {
            // -1 is passed when creating a new field; the edit handler passes the id parsed from
            // the existing field instead.
            Controls.RichTextIDesigner.IntegrationId fieldDialog = new Controls.RichTextIDesigner.IntegrationId(-1);
            fieldDialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            fieldDialog.ShowDialog();

            // DialogResult stays null when the dialog closes without setting it, so only an
            // explicit true inserts a field.
            if (fieldDialog.DialogResult != null)
                if ((bool) fieldDialog.DialogResult)
                    AddIntegratedField((int) fieldDialog.ID);

        }

        //Add Integration Fields
        private void AddIntegratedField(int id)
        {
            // This InlineUIContainer constructor inserts the container at the given TextPointer,
            // so no separate add is needed. The field goes in at the selection start and any
            // selected text stays in place.
            InlineUIContainer newIntegrationField = new InlineUIContainer(new TextBlock {Text = FormatIntegrationBox(id)}, _richTextBox.Selection.Start);
            // Gives each field a unique name such as "IntegrationField_" followed by the 32 hex
            // digits of a GUID with its hyphens removed.
            newIntegrationField.Name = NewIntegrationID();        
            _richTextBox.Focus();            
        }

        /// <summary>
        /// For example, an id of 7 gives "&lt;INTG: 7&gt;". The int ids used here widen to double
        /// without loss.
        /// </summary>
        public string FormatIntegrationBox(double id)
        {
            string content = "<INTG: " + id.ToString() + ">";
            return content;
        }

        /// <summary>
        /// The reverse of FormatIntegrationBox: it strips the prefix and the "&gt;" and then
        /// parses, so "&lt;INTG: 7&gt;" gives 7. When parsing fails, TryParse writes 0 to index, so
        /// the result is 0 rather than -1.
        /// </summary>
        public int GetIntegrationID(TextBlock tb)
        {
            int index = -1;
            int.TryParse(tb.Text.Replace("<INTG: ", "").Replace(">", "").Trim(), out index);
            return index;
        }

        private void intgContent_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        public string NewIntegrationID()
        {
            string id = "";
            id = "IntegrationField_" + Guid.NewGuid().ToString().Replace("-","");
            return id;
        }

        /// <summary>
        /// Finds the paragraph whose Inlines hold this exact container, compared by reference,
        /// because the container must be removed through the collection that owns it. Blocks that
        /// are not paragraphs are skipped by OfType.
        /// </summary>
        private void _btnIntegrationDelete_Click(object sender, RoutedEventArgs e)
        {
            if (_SelectedItem != null)
            {
                // Only a placeholder; it is replaced when the owning paragraph is found, and the
                // removal below runs only in that case.
                Paragraph parent = new Paragraph();

                bool foundParent = false;

                foreach (Paragraph item in _richTextBox.Document.Blocks.OfType<Paragraph>())
                {
                    foreach (Inline line in item.Inlines)
                    {
                        if (line.GetType() == typeof(InlineUIContainer) && (InlineUIContainer)line == _SelectedItem)
                        {
                            foundParent = true;
                            parent = item;
                            _deleteIntegrationField = true;
                        }
                    }
                }

                if (foundParent)
                {
                    parent.Inlines.Remove(_SelectedItem);
                }
            }
        }

        /// <summary>
        /// Edits the field in place. The dialog opens with the id parsed from the field's text, and
        /// on OK only the TextBlock's text is rewritten; the container and its Name stay the same.
        /// </summary>
        private void _btnIntegrationEdit_Click(object sender, RoutedEventArgs e)
        {
            if (_SelectedItem != null)
                if (_SelectedItem.Child is TextBlock)
                {
                    TextBlock tb = (TextBlock) _SelectedItem.Child;
                    Controls.RichTextIDesigner.IntegrationId fieldDialog = new Controls.RichTextIDesigner.IntegrationId(GetIntegrationID(tb));
                    fieldDialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    fieldDialog.ShowDialog();

                    if (fieldDialog.DialogResult != null)
                        if ((bool) fieldDialog.DialogResult)
                            tb.Text = FormatIntegrationBox(fieldDialog.ID);
                }
        }

        /// <summary>
        /// The dialog opens on the last chosen font color, and a confirmed choice becomes the new
        /// remembered brush.
        /// </summary>
        private void _btnFontColor_Click(object sender, RoutedEventArgs e)
        {
            ColorPickerDialog colorDialog = new ColorPickerDialog();
            colorDialog.SelectedColor = _currentFontColor.Color;
            colorDialog.ShowDialog();

            if (colorDialog.DialogResult != null)
            {
                if ((bool) colorDialog.DialogResult)
                {
                    // Both branches colour the same span. An empty selection goes through
                    // Selection so the color also applies to the text typed next at the caret.
                    TextRange tr = new TextRange(_richTextBox.Selection.Start, _richTextBox.Selection.End);
                    _currentFontColor = new SolidColorBrush(colorDialog.SelectedColor);

                    if (_richTextBox.Selection.IsEmpty)
                        _richTextBox.Selection.ApplyPropertyValue(TextElement.ForegroundProperty, _currentFontColor);
                    else
                        tr.ApplyPropertyValue(TextElement.ForegroundProperty, _currentFontColor);

                    _richTextBox.Focus();
                }
            }
        }

        private void _btnFontBackground_Click(object sender, RoutedEventArgs e)
        {
            // Works like the font color handler, but for the background: it opens on the last
            // chosen background color, stores the new choice, and applies it to the selection or
            // the text typed next.
            ColorPickerDialog colorDialog = new ColorPickerDialog();
            colorDialog.SelectedColor = _currentBackgroundColor.Color;
            colorDialog.ShowDialog();

            if (colorDialog.DialogResult != null)
                if ((bool) colorDialog.DialogResult)
                {
                    TextRange tr = new TextRange(_richTextBox.Selection.Start, _richTextBox.Selection.End);
                    _currentBackgroundColor = new SolidColorBrush(colorDialog.SelectedColor);

                    if (_richTextBox.Selection.IsEmpty)
                        _richTextBox.Selection.ApplyPropertyValue(TextElement.BackgroundProperty,
                            _currentBackgroundColor);
                    else
                        tr.ApplyPropertyValue(TextElement.BackgroundProperty, _currentBackgroundColor);

                    _richTextBox.Focus();
                }
        }

        /// <summary>
        /// Reads and writes the Height of the inner RichTextBox, not any height limit of the
        /// control itself.
        /// </summary>
        public double MaxHeight
        {
            get { return _richTextBox.Height; }
            set { _richTextBox.Height = value; }
        }
        /// <summary>
        /// Saves the document on unload as well as on focus loss, so the last edits reach the
        /// property when the control leaves the visual tree.
        /// </summary>
        private void RichTextDesigner_Unloaded(object sender, RoutedEventArgs e)
        {
            RichTextDocument = XamlWriter.Save(_richTextBox.Document);
        }

        /// <summary>
        /// Holds a FlowDocument as a XAML string, in the form XamlWriter.Save writes it.
        /// </summary>
        public string RichTextDocument
        {            
            get { return (string)GetValue(RichTextDocumentProperty); }
            set { SetValue(RichTextDocumentProperty, value); }
        }

        /// <summary>
        /// The event is raised before the document is swapped, so handlers get both strings while
        /// the editor still shows the old document.
        /// </summary>
        protected virtual void RichTextDocumentChanged(string oldValue, string newValue)
        {
            RoutedPropertyChangedEventArgs<string> args = new RoutedPropertyChangedEventArgs<string>(oldValue, newValue);
            args.RoutedEvent = RichTextDocumentChangedEvent;

            RaiseEvent(args);
            try
            {
                // An empty string, or a string rejected by RichTextItem.IsSafeFlowDocumentXaml,
                // gives a blank document. If parsing throws, or the root is not a FlowDocument,
                // the exception is caught and the previous document stays in the box.
                if (newValue == "" || !PriraVik.Label.PaperLabel.RichTextItem.IsSafeFlowDocumentXaml(newValue))
                    _richTextBox.Document = new FlowDocument();
                else
                    _richTextBox.Document = (FlowDocument) XamlReader.Parse(newValue);
            }
            catch (Exception)
            {
            }
        }

        // Provide CLR accessors for the event
        public event RoutedPropertyChangedEventHandler<string> OnRichTextDocumentChanged
        {
            // Routes through AddHandler so handlers attached in XAML or code also receive the
            // event as it bubbles up from this control.
            add { AddHandler(RichTextDocumentChangedEvent, value); }
            remove { RemoveHandler(RichTextDocumentChangedEvent, value); }
        }

        // This method raises the RichTextDocumentChanged event
        static void OnRichTextDocumentChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The property is registered with this type as its owner, so d is the RichTextDesigner
            // whose value changed.
            RichTextDesigner richTextControl = (RichTextDesigner) d;
            string oldValue = (string) e.OldValue;
            string newValue = (string) e.NewValue;

            richTextControl.RichTextDocumentChanged(oldValue, newValue);
        }

        /// <summary>
        /// Defaults to 0. WPF runs the callback only when the value changes, so the default 0 is
        /// never pushed onto the RichTextBox width.
        /// </summary>
        public int DocumentWidth
        {
            get { return (int)GetValue(DocumentWidthProperty); }
            set { SetValue(DocumentWidthProperty, value); }
        }
        public static DependencyProperty DocumentWidthProperty = DependencyProperty.Register("DocumentWidth", typeof(int), typeof(RichTextDesigner), new PropertyMetadata(0, new PropertyChangedCallback(OnDocumentWidthChangedInvalidated)));

        /// <summary>
        /// Raises the event first, then gives the new value to the inner box as its Width.
        /// </summary>
        protected virtual void DocumentWidthChanged(int oldValue, int newValue)
        {
            try
            {
                RoutedPropertyChangedEventArgs<int> args = new RoutedPropertyChangedEventArgs<int>(oldValue, newValue);
                args.RoutedEvent = DocumentWidthChangedEvent;

                RaiseEvent(args);

                //Set the width
                _richTextBox.Width = newValue;
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }

        // Create a custom routed event by first registering a RoutedEventID
        // This event uses the bubbling routing strategy
        public static readonly RoutedEvent DocumentWidthChangedEvent = EventManager.RegisterRoutedEvent(
            "OnDocumentWidthChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<int>), typeof(RichTextDesigner));

        // Provide CLR accessors for the event
        public event RoutedPropertyChangedEventHandler<int> OnDocumentWidthChanged
        {
            add { AddHandler(DocumentWidthChangedEvent, value); }
            remove { RemoveHandler(DocumentWidthChangedEvent, value); }
        }

        // This method raises the DocumentWidthChanged event
        static void OnDocumentWidthChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                RichTextDesigner rtd = ((RichTextDesigner)d);
                int oldValue = (int)e.OldValue;
                int newValue = (int)e.NewValue;

                rtd.DocumentWidthChanged(oldValue, newValue);
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }

        /// <summary>
        /// Clears the other three alignment toggles so that only one looks checked.
        /// UpdateToggleButtonState sets all four again from the selection on the next selection
        /// change.
        /// </summary>
        private void _btnAlignLeft_Click(object sender, RoutedEventArgs e)
        {
            _btnAlignCenter.IsChecked  = false;
            _btnAlignJustify.IsChecked = false;
            _btnAlignRight.IsChecked   = false;
        }

        private void _btnAlignCenter_Click(object sender, RoutedEventArgs e)
        {
            _btnAlignJustify.IsChecked = false;
            _btnAlignRight.IsChecked   = false;
            _btnAlignLeft.IsChecked    = false;
        }

        private void _btnAlignRight_Click(object sender, RoutedEventArgs e)
        {
            _btnAlignCenter.IsChecked  = false;
            _btnAlignJustify.IsChecked = false;
            _btnAlignLeft.IsChecked    = false;
        }

        private void _btnAlignJustify_Click(object sender, RoutedEventArgs e)
        {
            _btnAlignCenter.IsChecked = false;
            _btnAlignRight.IsChecked  = false;
            _btnAlignLeft.IsChecked   = false;
        }
    }
}
