/*
 * Provides a popup editor for one time-span comparison rule: hours, minutes and seconds, a
 * greater-than or less-than operation, and an And/Or join. The rule is saved as a sub-item of a
 * wizard event. The constructor fills the option lists and then applies defaults through Clear.
 * Item converts between the string fields and a CompareLastUpdateTime. DatabaseItem wraps that
 * object in a WizardEventSubItem, which SaveCommand inserts or updates through a provider resolved
 * from the container. Show publishes the popup-open event, and Save and Cancel both return the
 * window to Minimized.
 */
using System;
using System.Collections.Generic;

using PriraVik.Desktop.Link.ActionEvents.IO.Services;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.DataAccess.Factories;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Services;
using System.Windows;
using System.Windows.Input;
using PriraVik.Desktop.Link.ActionEvents.IO.Logic;
using PriraVik.DataHelper.Utilities;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.DataHelper.Translation;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Desktop.Link.ActionEvents.IO.Views;

using PriraVik.Client.Infrastructure.Adapters.Logging;
using System.ComponentModel;
using System.Threading;



namespace PriraVik.Desktop.Link.ActionEvents.IO.ViewModels
{
    /// <summary>
    /// Through ISubItemControl, the item is exposed as CompareLastUpdateTime, the record as
    /// DatabaseID, and the owning event as EventParentID.
    /// </summary>
    public class CheckLastUpdateLogicPopupViewModel : PopupViewModelBase, ICheckLastUpdateLogicPopupViewModel, ISubItemControl
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// These option lists back the selection controls. Their setters raise change notification
        /// only for Compares; the others are assigned once, in the constructor.
        /// </summary>
        List<Operation> _Compares;
        List<string> _Hourz;
        List<string> _Minutez;
        List<string> _Secondz;
        /// <summary>
        /// The time parts are kept as two-digit strings so that they match entries in Hourz,
        /// Minutez and Secondz.
        /// </summary>
        string _Hour;
        string _Minutes;
        string _Seconds;
        Operation _Operation;
        List<JoinOperation> _Joins;      
        string _Description;
        private RelayCommand _SaveCommand;
        private RelayCommand _CancelCommand;
        private RelayCommand _ClearCommand;

        JoinOperation _JoinType = JoinOperation.And;
          
        /// <summary>
        /// The base popup starts minimized, so the editor stays hidden until Show publishes it.
        /// </summary>
        public CheckLastUpdateLogicPopupViewModel(
            ICheckLastUpdateLogicPopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry
            ) : base(view, container, "Check File Time Stamp", "Link IO Actions", "LinkCheckFileTimeStamp", PopupWindowState.Minimized)
        {
            _EventAggregator =  eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Only GreaterThan and LessThan are offered as comparisons.
            Compares = new List<Operation>();
            Compares.Add(Operation.GreaterThan);
            Compares.Add(Operation.LessThan);

            Joins = new List<JoinOperation>();
            Joins.Add(JoinOperation.And);
            Joins.Add(JoinOperation.Or);
            JoinType = JoinOperation.And;

            // The lists are built before Clear so that its defaults of "00" and "30" are already
            // present as options.
            popualteTimes();
            Clear();
        }

        /// <summary>
        /// Hours get only "00" to "09", which is ten entries. Minutes and seconds get "00" to "59",
        /// which is sixty entries. For example, x = 5 yields "05", and from x = 10 the numbers are
        /// added unpadded and only to minutes and seconds.
        /// </summary>
        private void popualteTimes()
        {
            Hourz = new List<string>();
            Secondz = new List<string>();
            Minutez = new List<string>();
            for (int x = 0; x < 10; x++)
            {
                Hourz.Add("0"+x.ToString());
                Secondz.Add("0" + x.ToString());
                Minutez.Add("0" + x.ToString());
            }
            for (int x = 10; x < 60; x++)
            {
                Secondz.Add(x.ToString());
                Minutez.Add(x.ToString());
            }
        }

        public List<string> Hourz
        {
            get
            {
                return _Hourz;
            }
            set
            {
                _Hourz = value;
            }
        }


        public List<string> Minutez
        {
            get
            {
                return _Minutez;
            }
            set
            {
                _Minutez = value;
            }
        }

        public List<string> Secondz
        {
            get
            {
                return _Secondz;
            }
            set
            {
                _Secondz = value;
            }
        }
        

        public List<Operation> Compares
        {
            get
            {
                return _Compares;
            }
            set
            {
                _Compares = value;
                this.OnPropertyChanged("Compares");
            }
        }

        public Operation Operation
        {
            get
            {
                return _Operation;
            }
            set {
                _Operation = value ;
                this.OnPropertyChanged("Operation");
                
            }
        }

        public List<JoinOperation> Joins
        {
            get
            {
                return _Joins;
            }
            set
            {
                _Joins = value;
            }
        }

        public string Seconds
        {
            get
            {
                return _Seconds;
            }
            set
            {
                _Seconds = value;
                this.OnPropertyChanged("Seconds");
            }
        }
        public string Minutes
        {
            get
            {
                return _Minutes;
            }
            set
            {
                _Minutes = value;
                this.OnPropertyChanged("Minutes");
            }
        }
        public string Hour
        {
            get
            {
                return _Hour;
            }
            set
            {
                _Hour = value;
                this.OnPropertyChanged("Hour");
            }
        }



        /// <summary>
        /// Resets to 00:00:30 with GreaterThan. JoinType is left as it was.
        /// </summary>
        private void Clear()
        {
            Hour = "00";
            Minutes = "00";
            Seconds = "30";
            Operation = Operation.GreaterThan;
        }

        /// <summary>
        /// Publishes this instance so that the popup host can open it.
        /// </summary>
        public void Show()
        {
            if (this != null)
            {
                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
            }
        }


        public JoinOperation JoinType
        {
            get
            {
                return _JoinType;
            }
            set
            {
                _JoinType = value;
                this.OnPropertyChanged("JoinType");
            }
        }

        /// <summary>
        /// Name always reads as the fixed text. An assigned value goes into _Description, which
        /// neither getter returns.
        /// </summary>
        public string Name
        {
            get
            {
                return "Check Modify Date";
            }
            set
            {              
                _Description = value;
                this.OnPropertyChanged("Name");

            }
        }

        /// <summary>
        /// Description reads through Name, so DatabaseItem always stores the fixed text as the
        /// record name.
        /// </summary>
        public string Description
        {
            get
            {
                return this.Name;
            }
            set
            {
               
                _Description = value;
                this.OnPropertyChanged("Description");

            }

        }

               
        /// <summary>
        /// When WindowState becomes FullScreen, FocusStart is cleared and then set back to true
        /// after a 500 ms background wait. The two changes raise the flag afresh.
        /// </summary>
        private void WindowOpen(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && this.WindowState == PopupWindowState.FullScreen)
            {
                this.FocusStart = false;
                BackgroundWorker bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = false;
                bw.DoWork += new DoWorkEventHandler(
                (s, args) =>
                {
                    Thread.Sleep(500);
                });
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                    (s, args) =>
                    {
                        // RunWorkerCompleted runs on the context that started the worker, so
                        // FocusStart is set back there rather than on the worker thread.
                        this.FocusStart = true;
                    });
                bw.RunWorkerAsync();
            }
        }


        #region ISubItemControl Members

        /// <summary>
        /// A null DatabaseID means the rule has not been stored yet. SaveCommand uses this to
        /// choose between insert and update.
        /// </summary>
        int? _DatabaseID;
        public int? DatabaseID { get { return _DatabaseID; } set {_DatabaseID = value;} }

        private int? _EventParentID;
        public int? EventParentID { get { return _EventParentID; } set { _EventParentID = value; } }

        public Type ItemType
        {
            get { return typeof(CompareLastUpdateTime); }
        }

        public SubItemType SubItemType
        {
            get
            {
                return SubItemType.Action;
            }
        }


        /// <summary>
        /// Builds a fresh Item and reports an error when the parsed parts sum to less than one. For
        /// example, 00:00:00 sums to 0 and fails, while the default 00:00:30 sums to 30 and returns
        /// "". An empty string means the rule is valid.
        /// </summary>
        public string ValidationErrors
        {
            get
            {
                CompareLastUpdateTime item = (CompareLastUpdateTime)this.Item;
                if ((item.Hours + item.Seconds + item.Minutes) < 1)
                    return "A time must be populated.";
                else
                    return "";

            }
        }

        /// <summary>
        /// Each read creates a new object. Any part that does not parse is left at 0 by TryParse,
        /// so "02", "15", "30" becomes 2 hours, 15 minutes, 30 seconds.
        /// </summary>
        public object Item
        {
            get
            {
                CompareLastUpdateTime ret = new CompareLastUpdateTime();
                int h = 0;
                int s = 0;
                int m = 0;
                int.TryParse(Hour, out h);
                int.TryParse(Minutes, out m);
                int.TryParse(Seconds, out s);
                ret.ComparisionOperation = this.Operation;
                ret.Minutes = m;
                ret.Seconds = s;
                ret.Hours = h;
                ret.JoinType = this.JoinType;
                
               
                return ret;
            }
            set
            {
                // Null values and values of other types are ignored, leaving the current fields
                // unchanged.
                if (value != null && value is CompareLastUpdateTime)
                {
                    CompareLastUpdateTime b = (CompareLastUpdateTime)value;
                    Operation = b.ComparisionOperation;
                    Minutes = b.Minutes.ToString();
                    Seconds = b.Seconds.ToString();
                    Hour = b.Hours.ToString();
                    // Single digits are padded to match the list entries. For example, 5 becomes
                    // "5" and then "05". Two-digit values such as 12 are kept as they are.
                    if (Minutes.Length < 2) Minutes = "0" + Minutes;
                    if (Seconds.Length < 2) Seconds = "0" + Seconds;
                    if (Hour.Length < 2) Hour = "0" + Hour;

                    JoinType = b.JoinType;
                }



            }
        }

        #endregion



        /// <summary>
        /// The command is created lazily on first access and can always execute.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {

                                var provider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();

                                // DatabaseItem is read once here, so the record and its serialized
                                // Item reflect the field values at the moment of saving.
                                var Item = DatabaseItem;
                                // An existing ID means update. Otherwise the rule is inserted and
                                // the returned ID is kept, so later saves from this popup update
                                // the same record.
                                if (DatabaseID.HasValue)
                                {
                                    provider.Update(Item);
                                }
                                else
                                {
                                    DatabaseID = provider.Insert(Item);
                                }
                                // Listeners receive the stored ID. The popup is minimized only
                                // after both the save and this publish succeed.
                                _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(DatabaseID.Value);
                                WindowState = PopupWindowState.Minimized;
                            }
                            catch (Exception ex)
                            {
                                Message message = new Message { Title = "Database Error", MessageContents = "Error saving logic item: " + ex.Message };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }
                        },
                        param => true
                        );
                }
                return _SaveCommand;
            }
        }

        /// <summary>
        /// Assembles the stored record from the current fields. -500 is written for any ID that has
        /// not been set.
        /// </summary>
        private WizardEventSubItem DatabaseItem
        {
            get
            {
                WizardEventSubItem ret = new WizardEventSubItem();
                if (DatabaseID.HasValue)
                    ret.DatabaseID = DatabaseID.Value;
                else
                    ret.DatabaseID = -500;

                if (EventParentID.HasValue)
                    ret.EventID = EventParentID.Value;
                else
                    ret.EventID = -500;
                ret.Item = Item;
                ret.Name = Description;
                // JoinOperation is mapped case by case onto SubItemJoinType. A value other than
                // And or Or leaves the record's default join.
                switch (JoinType)
                {
                    case JoinOperation.Or:
                        ret.JoinType = SubItemJoinType.Or;
                        break;
                    case JoinOperation.And:
                        ret.JoinType = SubItemJoinType.And;
                        break;
                }


                // The record is tagged as Logic.
                ret.ItemType = SubItemType.Logic;
                return ret;
            }
        }


        /// <summary>
        /// Cancel only minimizes the popup. The edited values are not reset, so they remain when it
        /// is shown again.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(
                        param =>
                        {
                            WindowState = PopupWindowState.Minimized;
                        },
                        param => true
                        );
                }
                return _CancelCommand;
            }
        }

        /// <summary>
        /// Restores the defaults and raises FocusStart again so the view can move focus back to its
        /// start.
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(
                        param =>
                        {
                            Clear();
                            this.FocusStart = true;
                        },
                        param => true
                        );
                }
                return _ClearCommand;
            }
        }
    }
}
