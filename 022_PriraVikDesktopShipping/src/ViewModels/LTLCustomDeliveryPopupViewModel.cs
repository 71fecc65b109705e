/*
 * Shows a popup where the user picks an LTL custom delivery rule (none, on, before, after or
 * between), a delivery time and dates, and sends the choice out through the Prism event
 * aggregator. The CustomDeliveryType setter drives two flags that the view can bind to. Options
 * packs the current fields into a new LTLCustomDeliveryOptions object and can also load them back
 * in. Close publishes that snapshot with IsEnabled set true and collapses the popup, while Cancel
 * only collapses it. Clear resets the defaults, and the constructor runs it once after filling the
 * list of choices.
 */
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Shipping.Events;
using PriraVik.Desktop.Shipping.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace PriraVik.Desktop.Shipping.ViewModels
{
    public class LTLCustomDeliveryPopupViewModel : PopupViewModelBase, ILTLCustomDeliveryPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Both flags are written only by the CustomDeliveryType setter, so at most one of them is
        /// true at a time.
        /// </summary>
        private bool _StartEndDateRequired;
        private bool _OnBeforeAfterDateRequired;
        /// <summary>
        /// Filled once in the constructor with the five indicator values, in the order the user is
        /// offered them.
        /// </summary>
        private ObservableCollection<LTLCustomDeliveryIndicator> _CustomDeliveryTypes;
        private LTLCustomDeliveryIndicator _CustomDeliveryType;

        public bool StartEndDateRequired
        {
            get { return _StartEndDateRequired; }
            set
            {
                _StartEndDateRequired = value;
                OnPropertyChanged("StartEndDateRequired");
            }
        }

        public bool OnBeforeAfterDateRequired
        {
            get { return _OnBeforeAfterDateRequired; }
            set
            {
                _OnBeforeAfterDateRequired = value;
                OnPropertyChanged("OnBeforeAfterDateRequired");
            }
        }

        public ObservableCollection<LTLCustomDeliveryIndicator> CustomDeliveryTypes
        {
            get { return _CustomDeliveryTypes; }
            set
            {
                _CustomDeliveryTypes = value;
                OnPropertyChanged("CustomDeliveryTypes");
            }
        }

        public LTLCustomDeliveryIndicator CustomDeliveryType
        {
            get { return _CustomDeliveryType; }
            set
            {
                _CustomDeliveryType = value;
                OnPropertyChanged("CustomDeliveryType");
                // The selected type's change is raised before the flag changes. For example, On,
                // Before and After all fall to default, which gives OnBeforeAfterDateRequired =
                // true and StartEndDateRequired = false. Between gives the reverse pair, and NONE
                // turns both off.
                switch (value)
                {
                    case LTLCustomDeliveryIndicator.Between:
                        OnBeforeAfterDateRequired = false;
                        StartEndDateRequired = true;
                        break;
                    case LTLCustomDeliveryIndicator.NONE:
                        OnBeforeAfterDateRequired = false;
                        StartEndDateRequired = false;
                        break;
                    default:
                        OnBeforeAfterDateRequired = true;
                        StartEndDateRequired = false;
                        break;
                }
            }
        }

        public LTLCustomDeliveryOptions Options
        {
            get
            {
                // Each read builds a new object, so changing the result does not touch this view
                // model. IsEnabled is not copied here, so callers set it themselves, as Close
                // does.
                LTLCustomDeliveryOptions options = new LTLCustomDeliveryOptions();
                options.CustomDeliveryType = this.CustomDeliveryType;
                options.DeliveryTime = this.DeliveryTime;
                options.StartDate = this.StartDate;
                options.EndDate = this.EndDate;
                options.OnBeforeAfterDate = this.OnBeforeAfterDate;
                return options;
            }
            set
            {
                // A null value throws a NullReferenceException on this first line. Going through
                // the CustomDeliveryType property, rather than the field, also updates the two
                // flags.
                this.IsEnabled = value.IsEnabled;
                this.CustomDeliveryType = value.CustomDeliveryType;
                this.DeliveryTime = value.DeliveryTime;
                this.StartDate = value.StartDate;
                this.EndDate = value.EndDate;
                this.OnBeforeAfterDate = value.OnBeforeAfterDate;
            }
        }

        /// <summary>
        /// The base class gets the popup's title and names, with Collapsed as the starting window
        /// state.
        /// </summary>
        public LTLCustomDeliveryPopupViewModel(ILTLCustomDeliveryPopupViewPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) :
            base(view, container, "LTL Custom Delivery Options", "Shipping", "LTLCustomDeliveryOptions", PopupWindowState.Collapsed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // The list is built before Clear runs, so the NONE default Clear selects is already
            // among the choices.
            CustomDeliveryTypes = new ObservableCollection<LTLCustomDeliveryIndicator>();
            CustomDeliveryTypes.Add(LTLCustomDeliveryIndicator.NONE);
            CustomDeliveryTypes.Add(LTLCustomDeliveryIndicator.On);
            CustomDeliveryTypes.Add(LTLCustomDeliveryIndicator.Before);
            CustomDeliveryTypes.Add(LTLCustomDeliveryIndicator.After);
            CustomDeliveryTypes.Add(LTLCustomDeliveryIndicator.Between);
            Clear();
        }

        private void Clear()
        {
            // FocusStart is set false before the resets and true after them, so it always ends
            // true and changes even when it was already true.
            this.FocusStart = false;
            this.CustomDeliveryType = LTLCustomDeliveryIndicator.NONE;
            // The default delivery time is the text 17:00:00. It is stored as given and not
            // parsed.
            this.DeliveryTime = "17:00:00";
            // All three dates take the current local date and time, time of day included.
            this.StartDate = DateTime.Now;
            this.EndDate = DateTime.Now;
            this.OnBeforeAfterDate = DateTime.Now;
            this.FocusStart = true;
        }

        #region Commands

        #region Close

        /// <summary>
        /// Created on first read and reused after that. Its can-execute test always returns true.
        /// </summary>
        RelayCommand _CloseCommand;
        public ICommand CloseCommand
        {
            get
            {
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand(
                      param =>
                      {
                          LTLCustomDeliveryOptions options = this.Options;
                          // This sets IsEnabled only on the snapshot, not on this view model's own
                          // IsEnabled.
                          options.IsEnabled = true;
                          // Subscribers receive the snapshot first, and the popup collapses only
                          // after Publish returns.
                          _EventAggregator.GetEvent<PriraVik.Desktop.Shipping.Events.UpdateLTLCustomDeliveryOptionsEvent>().Publish(options);
                          this.WindowState = PopupWindowState.Collapsed;
                      },
                      param => true);
                }
                return _CloseCommand;
            }
        }

        #endregion Close

        #region Clear

        RelayCommand _ClearCommand;
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(
                      param =>
                      {
                          // Resets the fields but leaves the popup open and IsEnabled unchanged.
                          Clear();
                      },
                      param => true);
                }
                return _ClearCommand;
            }
        }

        #endregion Clear

        #region Cancel

        RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(
                      param =>
                      {
                          // Collapses without publishing. The edited values stay in this view
                          // model's fields.
                          this.WindowState = PopupWindowState.Collapsed;
                      },
                      param => true);
                }
                return _CancelCommand;
            }
        }

        #endregion Cancel

            #endregion Commands

        /// <summary>
        /// Kept as free text. Nothing here checks its format.
        /// </summary>
        private string _DeliveryTime;

        public string DeliveryTime
        {
            get { return _DeliveryTime; }
            set
            {
                _DeliveryTime = value;
                OnPropertyChanged("DeliveryTime");
            }
        }


        private DateTime _StartDate;

        public DateTime StartDate
        {
            get { return _StartDate; }
            set
            {
                _StartDate = value;
                OnPropertyChanged("StartDate");
            }
        }


        private DateTime _EndDate;

        public DateTime EndDate
        {
            get { return _EndDate; }
            set
            {
                _EndDate = value;
                OnPropertyChanged("EndDate");
            }
        }


        private DateTime _OnBeforeAfterDate;

        public DateTime OnBeforeAfterDate
        {
            get { return _OnBeforeAfterDate; }
            set
            {
                _OnBeforeAfterDate = value;
                OnPropertyChanged("OnBeforeAfterDate");
            }
        }


        /// <summary>
        /// Set only by the Options setter in this class. The Options getter does not read it back.
        /// </summary>
        private bool _IsEnabled;

        public bool IsEnabled
        {
            get { return _IsEnabled; }
            set
            {
                _IsEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }

    }
}
