/*
 * A TextBox that keeps its Text shaped by a System.ComponentModel.MaskedTextProvider built from
 * Mask. Each Text assignment is coerced through a fresh provider, so the box shows the mask's
 * display string, with prompt characters in unfilled slots. Typed characters, Delete, Space and
 * Backspace are handled by building a provider from the current Text, editing it at the caret, and
 * writing the display string back through RefreshText. Paste and Cut are disabled. While Mask is
 * null, Text passes through unchanged and typed input goes to the base TextBox.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PriraVik.Desktop.Controls
{
    public class MaskedTextBox : TextBox
    {
        #region DependancyProperty

        /// <summary>
        /// Registered in the static constructor with MaskChanged as its change callback, before the
        /// Text metadata is overridden.
        /// </summary>
        public static readonly DependencyProperty MaskProperty;

        #endregion DependancyProperty

        #region PROPERTIES

        /// <summary>
        /// Returns a System.ComponentModel.MaskedTextProvider used to
        /// apply the mask to the control's Text property
        /// </summary>
        public MaskedTextProvider MaskProvider
        {
            get
            {
                // A new provider is built on each read from Mask and the current Text. Edits made
                // to it reach the box only when written back, and the result is null when no mask
                // is set.
                MaskedTextProvider tempProvider = null;
                if (Mask == null)
                {
                    // No Mask provider
                }
                else
                {
                    tempProvider = new MaskedTextProvider(Mask);
                    tempProvider.Set(Text);
                }
                return tempProvider;
            }
        }

        public string Mask
        {
            get
            {
                return (string)GetValue(MaskProperty);
            }

            set
            {
                SetValue(MaskProperty, value);
            }
        }

        #endregion PROPERTIES

        #region CONSTRUCTORS

        static MaskedTextBox()
        {
            MaskProperty =
                DependencyProperty.Register("Mask",
                                            typeof(string),
                                            typeof(MaskedTextBox),
                                            new UIPropertyMetadata(null, MaskChanged));

            // A coerce callback on Text's metadata sends every Text assignment, from code or from
            // RefreshText, through ForceText.
            FrameworkPropertyMetadata m =
                new FrameworkPropertyMetadata();
            m.CoerceValueCallback =
                new CoerceValueCallback(ForceText);
            TextProperty.OverrideMetadata(typeof(MaskedTextBox), m);
        }

        private static object ForceText(DependencyObject sender, object value)
        {
            MaskedTextBox c = (MaskedTextBox)sender;
            if (c.Mask != null)
            {
                MaskedTextProvider provider =
                    new MaskedTextProvider(c.Mask);
                // Null is treated as an empty string. For example, mask "00-00" with input "12"
                // gives the display string "12-__" with the default underscore prompt.
                provider.Set((string)value ?? "");
                return provider.ToDisplayString();
            }
            else
            {
                return value;
            }
        }

        public MaskedTextBox()
        {
            // The CanExecute handlers report false unconditionally and no Executed handler is
            // given, so Paste and Cut are disabled in this box.
            CommandBindings.Add(
                new CommandBinding(ApplicationCommands.Paste, null, CancelCommand));
            CommandBindings.Add(
                new CommandBinding(ApplicationCommands.Cut, null, CancelCommand));
        }

        #endregion CONSTRUCTORS

        #region EVENTS

        #region MaskChanged

        private static void MaskChanged(
            DependencyObject sender,
            DependencyPropertyChangedEventArgs e)
        {
            MaskedTextBox tb = (MaskedTextBox)sender;
            // The caret goes to position 0. With a new non-null mask, Text is re-coerced against
            // it; with a null mask, only the caret moves.
            tb.RefreshText(tb.MaskProvider, 0);
        }

        #endregion MaskChanged

        private static void CancelCommand(object sender,
                                          CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = false;
            e.Handled = true;
        }

        #region OnGotFocus

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
        }

        #endregion OnGotFocus

        #region OnPreviewTextInput

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            // A read-only box swallows the input entirely, and the base handler is not called.
            if (IsReadOnly)
            {
                e.Handled = true;
            }
            else
            {
                int pos = SelectionStart;

                //
                // Handle each character as it is input.
                //
                MaskedTextProvider provider = MaskProvider;
                if (provider == null)
                {
                    // Without a mask, the base TextBox handles the input.
                    base.OnPreviewTextInput(e);
                    return;
                }
                // Input is placed only when the caret is before the end of Text. At or past the
                // end, the provider is unchanged and RefreshText rewrites the same text.
                if (pos < Text.Length)
                {
                    // This skips literal characters. For example, in mask "00-00" a caret at index
                    // 2 moves to 3 before the character is placed.
                    pos = GetNextCharacterPosition(pos);
                    // With Insert toggled, the character overwrites the slot; otherwise InsertAt
                    // shifts later characters right. The caret advances only when the provider
                    // accepts the character.
                    if (Keyboard.IsKeyToggled(Key.Insert))
                    {
                        if (provider.Replace(e.Text, pos)) pos++;
                    }
                    else
                    {
                        if (provider.InsertAt(e.Text, pos)) pos++;
                    }
                    // A second lookup moves the caret past any literal that now follows, so the
                    // next keystroke lands on an edit slot.
                    pos = GetNextCharacterPosition(pos);
                }

                // Text has already been rewritten from the provider, so the event is marked
                // handled before the base method sees it.
                RefreshText(provider, pos);
                e.Handled = true;

                base.OnPreviewTextInput(e);
            }
        }

        #endregion OnPreviewTextInput

        #region OnPreviewKeyDown

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // When all the text is selected, any key, arrows included, first empties Text, and
            // coercion turns that into the blank mask display.
            if (SelectedText == Text)
            {
                Text = "";
            }

            
                    
            base.OnPreviewKeyDown(e);

            // The base handler has run by now, so the provider is built from Text as it stands
            // after it.
            MaskedTextProvider provider = MaskProvider;
            if (provider == null) return;
            int pos = SelectionStart;

            //
            // Handle the Delete, Space and Backspace keys.  Spaces need to be
            // blocked from generating the Click event for their host button.
            //
            if (e.Key == Key.Delete && pos < Text.Length)
            {
                // RemoveAt shifts later characters left within the mask while the caret stays put;
                // the key is consumed even when nothing is removed.
                if (provider.RemoveAt(pos)) RefreshText(provider, pos);
                e.Handled = true;
            }
            else if (e.Key == Key.Space)
            {
                // Space goes through the provider in insert mode only, whatever the Insert key
                // state.
                if (provider.InsertAt(" ", pos)) RefreshText(provider, pos);
                e.Handled = true;
            }
            else if (e.Key == Key.Back)
            {
                // Backspace removes the character left of the caret and leaves the caret there. At
                // position 0 nothing changes, but the key is still consumed.
                if (pos > 0)
                {
                    pos--;
                    if (provider.RemoveAt(pos)) RefreshText(provider, pos);
                }
                e.Handled = true;
            }
        }

        #endregion OnPreviewKeyDown

        #endregion EVENTS

        #region METHODS

        #region RefreshText

        private void RefreshText(MaskedTextProvider provider,
                                 int position)
        {
            // Assigning Text runs ForceText again, and only then is the caret placed.
            if (provider != null) Text = provider.ToDisplayString();
            SelectionStart = position;
        }

        #endregion RefreshText

        #region GetNextCharacterPosition

        private int GetNextCharacterPosition(int startPosition)
        {
            // This builds another provider from Mask, so it needs a non-null Mask, which
            // OnPreviewTextInput checks first. When no edit position lies at or after
            // startPosition, startPosition is returned unchanged.
            int pos = MaskProvider.FindEditPositionFrom(startPosition, true);
            if (pos == -1) return startPosition;            return pos;
        }

        #endregion GetNextCharacterPosition
        #endregion METHODS
    }
}
