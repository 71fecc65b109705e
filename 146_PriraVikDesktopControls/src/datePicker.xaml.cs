/*
 * A date entry control that pairs a text box with a pop-up calendar and keeps SelectedDate as the
 * chosen date. Typed text is parsed when the box loses focus, and calendar picks, Clear and
 * property changes all go through SetDate. SetDate writes the text as MM.dd.yyyy, assigns
 * SelectedDate and turns the border red when ValidDateSelection fails. Assigning a new
 * SelectedDate raises a bubbling routed event and calls SetDate again with the same value. That
 * second assignment changes nothing, so the property system does not call back again.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace PriraVik.Desktop.Controls
{
    /// <summary>
    /// Interaction logic for datePicker.xaml
    /// </summary>
    public partial class datePicker : UserControl
    {
        /// <summary>
        /// The default is DateTime.Now read once, when the property is registered, so every
        /// instance starts at that moment, time included. The change callback does not run for the
        /// default, so txtDate is not filled from it.
        /// </summary>
        public static DependencyProperty SelectedDateProperty
           = DependencyProperty.Register("SelectedDate", typeof(DateTime), typeof(datePicker), new PropertyMetadata(System.DateTime.Now, OnSelectedDateChangedInvalidated));

        public static readonly RoutedEvent SelectedDateChangedEvent = EventManager.RegisterRoutedEvent("OnSelectedDateChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<DateTime>), typeof(datePicker));

        /// <summary>
        /// The default is true, so past dates are accepted. Changing this only raises the routed
        /// event; it does not re-check the current SelectedDate.
        /// </summary>
        public static DependencyProperty AllowDateLessThanTodayProperty
          = DependencyProperty.Register("AllowDateLessThanToday", typeof(bool), typeof(datePicker), new PropertyMetadata(true, OnAllowDateLessThanTodayChangedInvalidated));

        public static readonly RoutedEvent AllowDateLessThanTodayChangedEvent = EventManager.RegisterRoutedEvent("OnAllowDateLessThanTodayChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<bool>), typeof(datePicker));
        
        private Brush _oldBrush;

        
        #region PROPERTIES
        private Brush _badBrush = Brushes.Red;

        #endregion PROPERTIES

        #region CONSTRUCTORS

        public datePicker()
        {
            InitializeComponent();
            txtDate.Focus();
        }
        #endregion CONSTRUCTORS

        #region EVENTS

        #endregion EVENTS

        #region METHODS

        public void Clear()
        {
            // This resets to the current date and time through SetDate rather than emptying the
            // box.
            SetDate(System.DateTime.Now);
        }
        
        public void ClearEmpty()
        {
            // Only the text is blanked. SelectedDate keeps its value, and txtDate_LostFocus
            // ignores blank text.
            txtDate.Text = "";
        }
      

        private void cmdSelectDate_Click(object sender, RoutedEventArgs e)
        {
            // The calendar is set to SelectedDate before the pop-up opens.
            cal.SelectedDate = SelectedDate;
            myCalendar.IsOpen = true;
        }

       

        private void StackPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // When Width or Height is unset, it is NaN, and subtracting 25 leaves NaN.
            txtDate.Width = Width - 25;
            txtDate.Height = Height - 25;
        }

        private void StackPanel_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        private void txtDate_LostFocus(object sender, RoutedEventArgs e)
        {
            txtDate.Select(0, 0);
            txtDate.BorderBrush = _oldBrush;
            
            try
            {
                string sD = txtDate.Text.Trim();
                // Skipping unchanged text keeps the time of day in SelectedDate; reparsing
                // "MM.dd.yyyy" text would set it to midnight.
                if (sD.Trim() != "" && sD != SelectedDate.ToString("MM.dd.yyyy"))
                {
                    // DateTime.Parse reads the text in the current culture. Text it cannot read
                    // throws, which leaves SelectedDate unchanged and turns the border red.
                    System.DateTime dt1 = System.DateTime.Parse(sD);
                    SetDate(dt1);
                }   
            }
            catch (Exception x)
            {
                txtDate.BorderBrush = _badBrush;
            }
        }

        private void SetDate(DateTime dt)
        {
            try
            {
                // The border is reset first, so an earlier bad entry clears once a date is set.
                txtDate.BorderBrush = _oldBrush;
                // The dots are literal, so the month comes first. Month 3, day 7 shows as
                // 03.07.<year>. txtDate_LostFocus does not re-read this text while it still
                // matches SelectedDate.
                txtDate.Text = dt.ToString("MM.dd.yyyy");
                SelectedDate = dt;
                // Validity is checked after SelectedDate is assigned, so a rejected past date is
                // still stored and only the red border signals it.
                if (!ValidDateSelection)
                {
                    txtDate.BorderBrush = _badBrush;
                }
            }
            catch (Exception x)
            {
            }
        }

        public bool ValidDateSelection
        {
            get
            {
                // Round-tripping both dates through short-date strings drops the time. A selection
                // at 08:00 today is therefore not earlier than now at 15:00; only a past calendar
                // day fails, and only while AllowDateLessThanToday is false.
                string sD = SelectedDate.ToShortDateString();
                string sDt = System.DateTime.Now.ToShortDateString();
                if ( System.DateTime.Parse(sD) < System.DateTime.Parse(sDt))
                {
                    if (!AllowDateLessThanToday)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        #region SelectedDate

        public DateTime SelectedDate
        {
            get { return (DateTime)GetValue(SelectedDateProperty); }
            set { SetValue(SelectedDateProperty, value); }
        }

        protected virtual void SelectedDateChanged(DateTime oldValue, DateTime newValue)
        {
            RoutedPropertyChangedEventArgs<DateTime> e = new RoutedPropertyChangedEventArgs<DateTime>(oldValue, newValue);
            e.RoutedEvent = SelectedDateChangedEvent;
            // The event is raised before SetDate, so handlers see the new SelectedDate while
            // txtDate still shows the old text.
            RaiseEvent(e);

            // SetDate assigns the same value to SelectedDate, which does not re-enter this method,
            // and rewrites the text.
            SetDate(newValue);

        }

        public event RoutedPropertyChangedEventHandler<DateTime> OnSelectedDateChanged
        {
            add { AddHandler(SelectedDateChangedEvent, value); }
            remove { RemoveHandler(SelectedDateChangedEvent, value); }
        }

        private static void OnSelectedDateChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            datePicker sms = (datePicker)d;

            DateTime oldValue = (DateTime)e.OldValue;
            DateTime newValue = (DateTime)e.NewValue;

            sms.SelectedDateChanged(oldValue, newValue);
        }
        #endregion SelectedDate
        #region AllowDateLessThanToday
        public bool AllowDateLessThanToday
        {
            get { return (bool)GetValue(AllowDateLessThanTodayProperty); }
            set { SetValue(AllowDateLessThanTodayProperty, value); }
        }

        protected virtual void AllowDateLessThanTodayChanged(bool oldValue, bool newValue)
        {
            RoutedPropertyChangedEventArgs<bool> e = new RoutedPropertyChangedEventArgs<bool>(oldValue, newValue);
            e.RoutedEvent = AllowDateLessThanTodayChangedEvent;
            // Unlike SelectedDateChanged, this only raises the event and leaves the text and
            // border as they are.
            RaiseEvent(e);
        }

        public event RoutedPropertyChangedEventHandler<bool> OnAllowDateLessThanTodayChanged
        {
            add { AddHandler(AllowDateLessThanTodayChangedEvent, value); }
            remove { RemoveHandler(AllowDateLessThanTodayChangedEvent, value); }
        }

        private static void OnAllowDateLessThanTodayChangedInvalidated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            datePicker sms = (datePicker)d;

            bool oldValue = (bool)e.OldValue;
            bool newValue = (bool)e.NewValue;

            sms.AllowDateLessThanTodayChanged(oldValue, newValue);
        }

        #endregion
        #endregion METHODS

       

        private void Image_ImageFailed(object sender, ExceptionRoutedEventArgs e)
        {
           
        }

        private void txtDate_GotFocus(object sender, RoutedEventArgs e)
        {
            // Selecting all on focus lets a typed date replace the whole text.
            txtDate.SelectAll();
        }

        private void cal_SelectedDatesChanged_1(object sender, SelectionChangedEventArgs e)
        {
            myCalendar.IsOpen = false;
            // The pick is applied through SetDate, the same path CloseClicked uses with the
            // calendar's current selection.
            SetDate(cal.SelectedDate.Value );
        }

        private void CloseClicked(object sender, RoutedEventArgs e)
        {
            
            myCalendar.IsOpen = false;
            SetDate(cal.SelectedDate.Value);
        }

        private void cal_MouseDown(object sender, MouseButtonEventArgs e)
        {
            
        }

       

     
    }
}
