/*
 * Backs a popup that edits one time-based logic condition for a linked event. Choosing
 * MappingTimeCheckType switches visibility flags so one panel shows: a set of weekdays, a start
 * and end time, or one time with an operator; the holiday flag exposes the Holidays table. The
 * Item property converts between the bound fields and a TimeLogicSettings object, storing days as
 * a digit string and times as "HH:mm:ss" strings. SaveCommand wraps Item in a WizardEventSubItem,
 * inserts or updates it through a provider resolved from the container, publishes
 * LogicItemSavedEvent with the ID and closes the window; on an exception it publishes a
 * DisplayMessageEvent and stays open. The constructor fills the option lists and ends with Clear,
 * so a new popup starts at 08:00:00 to 17:00:59, no days and LessThan.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Link.ActionsEvents.Time.Views;
using PriraVik.DataHelper.Translation;

using PriraVik.Desktop.Link.ActionsEvents.Time.Models;
using PriraVik.Desktop.Link.ActionsEvents.Time.Logic;

using Microsoft.Practices.Prism.Events;
using Unity;

using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Windows.Input;


namespace PriraVik.Desktop.Link.ActionsEvents.Time.ViewModels
{
    public class TimeLogicConfigPopupViewModel : PopupViewModelBase, ITimeLogicConfigPopupViewModel,
                                                 ISubItemControl
    {
        /// <summary>
        /// Used by Show to open the popup and by SaveCommand to publish the saved and error events.
        /// </summary>
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Used at save time to resolve the sub-item data provider.
        /// </summary>
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private List<TimeCheckType> _MappingTypes;
        private DataTable _Holiday;
        /// <summary>
        /// Written by the Name and Description setters; both getters return the constant "Check
        /// Time" instead of reading it.
        /// </summary>
        private string _Description;
        public DataTable Holidays { get { return _Holiday; } set { _Holiday = value; OnPropertyChanged("Holidays"); } }
        /// <summary>
        /// The base call starts the popup Closed; the later steps order matters, since setting
        /// MappingTimeCheckType sets the visibility flags and Clear has to run last to set the
        /// field defaults.
        /// </summary>
        public TimeLogicConfigPopupViewModel(ITimeLogicConfigPopupView view,
                                                  IEventAggregator eventaggregator,
                                                  IUnityContainer container,
                                                  ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Time Logic", "Link Time Actions", "TimeLogicComparison", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Fully qualified because both the Logic and Models namespaces are imported and Models
            // also declares a Holiday type.
            Holidays = PriraVik.Desktop.Link.ActionsEvents.Time.Logic.Holiday.HolidaysForNextTenYears;
            JoinType = JoinOperation.And;

            // Only And and Or are offered, in that order.
            Joins = new List<JoinOperation>();
            Joins.Add(JoinOperation.And);
            Joins.Add(JoinOperation.Or);
            popualteTimes();
            List<Operator> ops = new List<Operator>();


            List<TimeCheckType> mapping = new List<TimeCheckType>();
            // Enum.GetValues returns values sorted by number, so the list reads DayOfWeek,
            // TimeBetween, TimeComparision, USHoliday.
            foreach (var r in Enum.GetValues(typeof(TimeCheckType)))
            {
                mapping.Add((TimeCheckType)r);
            }
            MappingTypes = mapping;
            // Assigning through the property runs SetVisiblity, so the day-of-week panel is the
            // one visible when the popup first opens.
            MappingTimeCheckType = TimeCheckType.DayOfWeek;
            

            // Gives the operator list in value order: <, ≤, =, ≠, >, ≥.
            foreach (var r in Enum.GetValues(typeof(Operator)))
            {
                ops.Add((Operator)r);
            }
            TimeOperators = ops;
            TimeOperator = Operator.LessThan;
            // Sets the default days, hours, minutes, seconds and operator after the lists exist.
            Clear();
        }
        /// <summary>
        /// Option lists for the hour, minute and second pickers, filled once by popualteTimes.
        /// </summary>
        private List<string> _Hourz;
        public List<string> Hourz { get => _Hourz; set => _Hourz = value; }
        private List<string> _Minutez;
        public List<string> Minutez { get => _Minutez; set => _Minutez = value; }
        private List<string> _Secondz;
        public List<string> Secondz { get => _Secondz; set => _Secondz = value; }
        /// <summary>
        /// Builds two-digit strings so picker values match what Time1 and Time2 format: hours "00"
        /// to "23" (24 items), minutes and seconds "00" to "59" (60 items each).
        /// </summary>
        private void popualteTimes()
        {
            Hourz = new List<string>();
            Secondz = new List<string>();
            Minutez = new List<string>();
            // Values 0 to 9 get a leading zero, e.g. 7 becomes "07", for all three lists.
            for (int x = 0; x < 10; x++)
            {
                Hourz.Add("0" + x.ToString());
                Secondz.Add("0" + x.ToString());
                Minutez.Add("0" + x.ToString());
            }
            // Hours stop at 23, while the loop below carries minutes and seconds on to 59.
            for (int x = 10; x < 24; x++)
            {
                Hourz.Add(x.ToString());
            }
            for (int x = 10; x < 60; x++)
            {
                Secondz.Add(x.ToString());
                Minutez.Add(x.ToString());
            }

        }
        /// <summary>
        /// Set without change notification; the constructor assigns it before Clear runs.
        /// </summary>
        public List<TimeCheckType> MappingTypes { get => _MappingTypes; set => _MappingTypes = value; }
        private Models.Operator _TimeOperator;
        private List<Operator> _TimeOperators;
        private List<JoinOperation> _Joins;

        public Operator TimeOperator { get { return _TimeOperator; } set { _TimeOperator = value; OnPropertyChanged("TimeOperator"); } }
        public List<Operator> TimeOperators { get { return _TimeOperators; } set { _TimeOperators = value; OnPropertyChanged("TimeOperators"); } }
        /// <summary>
        /// Holds the join choices And and Or; raises no change notification.
        /// </summary>
        public List<JoinOperation> Joins { get { return _Joins; } set { _Joins = value; } }

        private TimeCheckType _MappingTimeCheckType;
        private bool _Sunday;
        private bool _Monday;
        private bool _Tuesday;
        private bool _Wednesday;
        private bool _Thursday;
        private bool _Friday;
        private bool _Saturday;
        private bool _DayOfWeekVisible;
        private bool _TimeBetween;

        private bool _HolidayVisible;

        /// <summary>
        /// Defaults make a time range cover every second of its end minute, e.g. an end of 17:00 is
        /// stored as 17:00:59.
        /// </summary>
        private string _Seconds1 = "00";
        private string _Seconds2 = "59";
        /// <summary>
        /// Every assignment, including the one in the Item setter, raises the change event and then
        /// recomputes which panel is visible.
        /// </summary>
        public TimeCheckType MappingTimeCheckType
        {
            get
            {
                return _MappingTimeCheckType;
            }
            set
            {
                _MappingTimeCheckType = value;
                OnPropertyChanged("MappingTimeCheckType");
                SetVisiblity();
            }
        }
        public bool Sunday { get { return _Sunday; } set { _Sunday = value; OnPropertyChanged("Sunday"); } }
        public bool Monday { get { return _Monday; } set { _Monday = value; OnPropertyChanged("Monday"); } }
        public bool Tuesday { get { return _Tuesday; } set { _Tuesday = value; OnPropertyChanged("Tuesday"); } }
        public bool Wednesday { get { return _Wednesday; } set { _Wednesday = value; OnPropertyChanged("Wednesday"); } }
        public bool Thursday { get { return _Thursday; } set { _Thursday = value; OnPropertyChanged("Thursday"); } }
        public bool Friday { get { return _Friday; } set { _Friday = value; OnPropertyChanged("Friday"); } }
        public bool Saturday { get { return _Saturday; } set { _Saturday = value; OnPropertyChanged("Saturday"); } }

        /// <summary>
        /// Encodes checked days as digits in week order, Sunday 0 through Saturday 6, e.g. Monday,
        /// Wednesday and Friday give "135" and no days give "". Inside this class the name refers
        /// to this string property, not to the Models.DayOfWeek enum, and the digits are not that
        /// enum's values.
        /// </summary>
        public string DayOfWeek
        {
            get
            {
                string retValue = "";
                if (Sunday) retValue += "0";
                if (Monday) retValue += "1";
                if (Tuesday) retValue += "2";
                if (Wednesday) retValue += "3";
                if (Thursday) retValue += "4";
                if (Friday) retValue += "5";
                if (Saturday) retValue += "6";

                return retValue;
            }
            // Clears all seven flags first so any day missing from the string ends unchecked;
            // digit order and repeats don't matter and characters outside 0 to 6 are skipped, e.g.
            // "51" checks Monday and Friday.
            set
            {
                Sunday = false;
                Monday = false;
                Tuesday = false;
                Wednesday = false;
                Thursday = false;
                Friday = false;
                Saturday = false;
                // A null or blank value leaves every day unchecked.
                if (value == null || value.Trim() == "") return;
                char[] list = value.ToCharArray();
                for (int x = 0;x < list.Length;x++)
                {
                    switch (list[x])
                    {
                        case '0':
                            Sunday = true;
                            break;
                        case '1':
                            Monday = true;
                            break;
                        case '2':
                            Tuesday = true;
                            break;
                        case '3':
                            Wednesday = true;
                            break;
                        case '4':
                            Thursday = true;
                            break;
                        case '5':
                            Friday = true;
                            break;
                        case '6':
                            Saturday = true;
                            break;
                    }
                }
            }
        }

        public string Seconds2 { get { return _Seconds2; } set { _Seconds2 = value; OnPropertyChanged("Seconds2"); } }

        public string Seconds1 { get { return _Seconds1; } set { _Seconds1 = value; OnPropertyChanged("Seconds1"); } }

        /// <summary>
        /// The getter joins the start fields, e.g. "08:00:00". The setter copies the first two
        /// colon-separated parts into Hour1 and Minute1 and a third, if present, into Seconds1,
        /// with no padding or range check, so "9:30" gives Hour1 "9" and leaves Seconds1 as it was.
        /// </summary>
        private string Time1
        {
            get
            {
                return Hour1 + ":" + Minute1 + ":" + Seconds1;
            }
            set
            {
                // A string without a colon splits into one part and falls back to 08:00; the
                // seconds keep their current value.
                if (value == null || value.Trim() == "" || value.Split(':').Length < 2)
                {
                    Hour1 = "08";
                    Minute1 = "00";
                }
                else
                {
                    string[] p = value.Split(':');
                    Hour1 = p[0];
                    Minute1 = p[1];
                    if (p.Length > 2)
                        Seconds1 = p[2];
                }
            }
        }
        /// <summary>
        /// Same rules as Time1 for the end fields; its fallback is also 08:00 with seconds left as
        /// they are.
        /// </summary>
        private string Time2
        {
            get
            {
                return Hour2 + ":" + Minute2 + ":" + Seconds2;
            }
            set
            {
                if (value == null || value.Trim() == "" || value.Split(':').Length < 2)
                {
                    Hour2 = "08";
                    Minute2 = "00";
                }
                else
                {
                    string[] p = value.Split(':');
                    Hour2 = p[0];
                    Minute2 = p[1];
                    if (p.Length > 2)
                        Seconds2 = p[2];
                }
            }
        }

        public bool DayOfWeekVisible { get { return _DayOfWeekVisible; } set { _DayOfWeekVisible = value; OnPropertyChanged("DayOfWeekVisible"); } }
        public bool TimeBetween { get { return _TimeBetween; } set { _TimeBetween = value; OnPropertyChanged("TimeBetween"); } }
        
        /// <summary>
        /// Resets seconds, days, times and operator only; the check type, JoinType and the database
        /// IDs keep their values.
        /// </summary>
        private void Clear()
        {

            Seconds1 = "00";
            Seconds2 = "59";
            
            // Goes through the DayOfWeek setter, which unchecks all seven day flags.
            DayOfWeek = "";
            Hour1 = "08";
            Minute1 = "00";
            Hour2 = "17";
            Minute2 = "00";
            TimeOperator = Operator.LessThan;
        }
        /// <summary>
        /// Turns all four flags off before turning one on, so at most one panel is visible; a type
        /// outside the four cases leaves all of them hidden.
        /// </summary>
        private void SetVisiblity()
        {
            DayOfWeekVisible = false;
            TimeBetween = false;
            TimeCompare = false;
            HolidayVisible = false;
            switch (MappingTimeCheckType)
            {
                case TimeCheckType.DayOfWeek:
                    DayOfWeekVisible = true;
                    break;
                case TimeCheckType.TimeBetween:
                    TimeBetween = true;
                    break;
                case TimeCheckType.TimeComparision:
                    TimeCompare = true;
                    break;
                case TimeCheckType.USHoliday:
                    HolidayVisible = true;
                    break;
            }
        }
        public bool HolidayVisible { get { return _HolidayVisible; } set { _HolidayVisible = value; OnPropertyChanged("HolidayVisible"); } }
        private bool _TimeCompare = false;
        public bool TimeCompare { get { return _TimeCompare; } set { _TimeCompare = value; OnPropertyChanged("TimeCompare"); } }

        private string _Minute2;

        public string Minute2 { get { return _Minute2; } set { _Minute2 = value; OnPropertyChanged("Minute2"); } }
        private string _Minute1;

        public string Minute1 { get { return _Minute1; } set { _Minute1 = value; OnPropertyChanged("Minute1"); } }
        private string _Hour2;

        public string Hour2 { get { return _Hour2; } set { _Hour2 = value; OnPropertyChanged("Hour2"); } }
        private string _Hour1;

        public string Hour1 { get { return _Hour1; } set { _Hour1 = value; OnPropertyChanged("Hour1"); } }


        #region Popup Window Binding

        /// <summary>
        /// Publishes this view model on the OpenPopupWindow event; the code that handles that event
        /// opens the window.
        /// </summary>
        public void Show()
        {
            if (this == null) return;
            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
        }
        #endregion Popup Window Binding

        #region Popup Bound Properties


        /// <summary>
        /// Starts as And; the constructor sets it to And again.
        /// </summary>
        private JoinOperation _JoinType = JoinOperation.And;
        public JoinOperation JoinType
        {
            get
            {
                return _JoinType;
            }
            set
            {
                _JoinType = value;
                OnPropertyChanged("JoinType");
            }
        }

        /// <summary>
        /// Always reads "Check Time"; the setter stores the value in _Description and raises a Name
        /// change.
        /// </summary>
        public string Name
        {
            get
            {
                return "Check Time";
            }
            set
            {
                _Description = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Returns Name, so it is always "Check Time"; DatabaseItem saves this as the sub-item's
        /// name.
        /// </summary>
        public string Description
        {
            get
            {
                return Name;
            }
            set
            {
                _Description = value;
                OnPropertyChanged("Description");
            }
        }
        #endregion Popup Bound Properties



        #region Popup Window Properties
        /// <summary>
        /// Reacts only when WindowState becomes Normal: it clears FocusStart and sets it again
        /// after a half-second delay.
        /// </summary>
        private void WindowOpen(object sender, PropertyChangedEventArgs e)
        {
            // when the window opens or closes, disable cell selection in the meantime
            if (e.PropertyName == "WindowState")
            {
                if (WindowState == PopupWindowState.Normal)
                {
                    FocusStart = false;
                    BackgroundWorker bw = new BackgroundWorker();
                    bw.WorkerReportsProgress = true;
                    bw.WorkerSupportsCancellation = false;

                    bw.DoWork += new DoWorkEventHandler(
                        delegate(object s, DoWorkEventArgs args)
                        {
                            // Runs on a worker thread, so the wait does not block the UI.
                            System.Threading.Thread.Sleep(500);
                        });

                    bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                        delegate(object s, RunWorkerCompletedEventArgs args)
                        {
                            // RunWorkerCompleted is raised through the starting thread's
                            // synchronization context, so when the worker starts on the UI thread
                            // this assignment runs on the UI thread.
                            FocusStart = true;
                        });

                    bw.RunWorkerAsync();
                }

            }
        }

        #endregion Popup Window Properties

        #region ISubItemControl

        /// <summary>
        /// Null until the first save; the insert stores the new ID here, so later saves take the
        /// update branch.
        /// </summary>
        public int? DatabaseID { get; set; }
        public int? EventParentID { get; set; }

        public Type ItemType
        {
            get
            {

                return typeof(TimeLogicSettings);
            }
        }

        public SubItemType SubItemType { get { return SubItemType.Logic; } }

        /// <summary>
        /// Always empty, so validation never blocks saving.
        /// </summary>
        public string ValidationErrors { get { return ""; } }

        /// <summary>
        /// Builds a new TimeLogicSettings on each read and fills Date1, Date2 and Operator
        /// according to the check type. For a time range it also resets the bound seconds to 00 and
        /// 59, e.g. 08:15 to 17:30 is saved as "08:15:00" and "17:30:59". For any other type it
        /// fills only JoinType and LogicType.
        /// </summary>
        public object Item
        {
            get
            {
                TimeLogicSettings item = new TimeLogicSettings();
                item.JoinType = JoinType;
                item.LogicType = MappingTimeCheckType;
                switch (MappingTimeCheckType)
                {
                    case TimeCheckType.DayOfWeek:
                        item.Date1 = DayOfWeek;
                        break;
                    case TimeCheckType.TimeBetween:
                        Seconds1 = "00";
                        Seconds2 = "59";
                        item.Date1 = Time1;
                        item.Date2 = Time2;
                        break;
                    case TimeCheckType.TimeComparision:
                        item.Date1 = Time1;
                        // For a comparison, Date2 always holds this fixed literal; the setter does
                        // not read Date2 for this type.
                        item.Date2 = "07:05:05";
                        item.Operator = TimeOperator;
                        break;
                    
                }
                return item;
            }
            // Ignores null and values of any other type. The check type is set before the switch,
            // which reads it, and that assignment also switches the visible panel. A comparison
            // restores only Date1 and Operator.
            set
            {
                if (value != null)
                {
                    if (value is TimeLogicSettings)
                    {
                        TimeLogicSettings item = (TimeLogicSettings)value;
                        JoinType = item.JoinType;
                        MappingTimeCheckType = item.LogicType;
                        switch (MappingTimeCheckType)
                        {
                            case TimeCheckType.DayOfWeek:
                                DayOfWeek = item.Date1;
                                break;
                            case TimeCheckType.TimeBetween:
                                Time1 = item.Date1;
                                Time2 = item.Date2;
                                break;

                            case TimeCheckType.TimeComparision:
                                Time1 = item.Date1;
                                TimeOperator = item.Operator;
                                break;
                        }
                    }
                }
            }
        }

        private RelayCommand _SaveCommand;
        /// <summary>
        /// The command is created on first access and can always run.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            // The provider is resolved on each save rather than held in a field.
                            var data = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
                            WizardEventSubItem databaseItem = DatabaseItem;
                            if (DatabaseID.HasValue)
                            {
                                // DatabaseItem has to be built before this branch: its Item read
                                // resets the time-range seconds, and it uses -500 for IDs that are
                                // still null.
                                data.Update(databaseItem);
                            }
                            else
                            {
                                // The ID returned by Insert is kept, so a second save updates the
                                // same row instead of inserting again.
                                DatabaseID = data.Insert(databaseItem);

                            }
                            // DatabaseID has a value on both branches by this point; an exception
                            // thrown above skips the publish and the close.
                            _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(DatabaseID.Value);
                            WindowState = PopupWindowState.Closed;
                        }
                        catch (Exception ex)
                        {
                            Message msg = new Message()
                            {
                                Title = "Database Error",
                                MessageContents = "Error saving logic item: " + ex.Message
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                        }
                    },
                                                param => true);
                }
                return _SaveCommand;
            }
        }

        /// <summary>
        /// Wraps the current condition for storage and puts -500 in DatabaseID or EventID where
        /// that value is null. Item is read here, so saving triggers its side effects.
        /// JoinOperation is mapped onto SubItemJoinType; a value other than And or Or leaves
        /// JoinType unset.
        /// </summary>
        private WizardEventSubItem DatabaseItem
        {
            get
            {
                WizardEventSubItem databaseItem = new WizardEventSubItem();
                if (DatabaseID.HasValue) databaseItem.DatabaseID = DatabaseID.Value; else databaseItem.DatabaseID = -500;
                if (EventParentID.HasValue) databaseItem.EventID = EventParentID.Value; else databaseItem.EventID = -500;
                databaseItem.Item = Item;
                databaseItem.Name = Description;
                switch (JoinType)
                {
                    case JoinOperation.Or:
                        databaseItem.JoinType = SubItemJoinType.Or;
                        break;
                    case JoinOperation.And:
                        databaseItem.JoinType = SubItemJoinType.And;
                        break;
                }


                databaseItem.ItemType = SubItemType.Logic;
                return databaseItem;
            }
        }

        private RelayCommand _CancelCommand;
        /// <summary>
        /// Closes the popup without saving or resetting the fields, so reopening shows the same
        /// values.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                        {
                            WindowState = PopupWindowState.Closed;
                        },
                                             param => true);
                }
                return _CancelCommand;
            }
        }

        private RelayCommand _ClearCommand;
        /// <summary>
        /// Resets the fields through Clear and sets FocusStart, without waiting for the delay that
        /// WindowOpen uses.
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(param =>
                        {
                            Clear();
                            FocusStart = true;
                        },
                                             param => true);
                }
                return _ClearCommand;
            }
        }
        #endregion ISubItemControl
    }
}
