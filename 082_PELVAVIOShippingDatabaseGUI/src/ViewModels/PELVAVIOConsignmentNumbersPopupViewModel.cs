/*
 * Lets the user view and change the consignment number ranges held by
 * ITNTConsignmentNumbersProvider. The constructor resolves the provider and calls
 * LoadConsignmentNumbers, which formats the current, previous and future numbers as eight-digit
 * strings and flags a first-time setup when the current range is empty. UpdateRangesCommand checks
 * the four range strings with ValidateRanges, then writes them either through Startup or through
 * the two range setters, reloads, and publishes the remaining count. TestCommand fetches the next
 * number to show it, and CloseCommand closes the popup.
 */
using System;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Languages;
using PriraVik.Client.Infrastructure.Behaviors;
using PriraVik.BusinessObjects;
using PriraVik.Languages.Resources;
using PriraVik.Client.Infrastructure.Search;
using System.Windows.Input;
using PriraVik.Client.Infrastructure.Authentication;
using PELVAVIO.Shipping.Database.GUI.ViewModels;

using PELVAVIO.Shipping.Database.GUI.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Events;
namespace PELVAVIO.Shipping.Database.GUI.ViewModels
{
    /// <summary>
    /// PELVAVIOConsignmentNumbersPopupViewModel.cs
    /// </summary>
    public class PELVAVIOConsignmentNumbersPopupViewModel : PopupViewModelBase, PELVAVIO.Shipping.Database.GUI.Views.ITNTConsignmentNumbersPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Resolved in the constructor; every command reads and writes ranges only through this
        /// provider.
        /// </summary>
        private ITNTConsignmentNumbersProvider _database;
        private string _CurrentStart;
        private string _CurrentEnd;
        private string _Previous;
        private string _FutureStart;
        private string _FutureEnd;
        /// <summary>
        /// Set when the loaded current range is 0 to 0. It makes the next successful update call
        /// Startup instead of the two range setters, and is cleared after that call.
        /// </summary>
        private bool _Startup = false;

        RelayCommand _CloseCommand;
        RelayCommand _TestCommand;
        RelayCommand _UpdateRangesCommand;

        /// <summary>
        /// PELVAVIOConsignmentNumbersPopupViewModel
        /// </summary>
        /// <param name="view">ITNTConsignmentNumbersPopupView</param>
        /// <param name="eventaggregator">IEventAggregator</param>
        /// <param name="container">IUnityContainer</param>
        /// <param name="logger">ILogger</param>
        /// <param name="securityRegistry">IUserSecurityPermissions</param>
        public PELVAVIOConsignmentNumbersPopupViewModel(ITNTConsignmentNumbersPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, PELVAVIODatabaseProvider.ConsignmentNumbers, "PELVAVIO Database GUI", "PELVAVIOConsignmentNumbers", PopupWindowState.Maximized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _database = _Container.Resolve<ITNTConsignmentNumbersProvider>();
            LoadConsignmentNumbers();
        }

        private void LoadConsignmentNumbers()
        {
            PELVAVIOConsignmentNumbers cons = _database.GetConsignmentRanges();
            // The "00000000" format pads to eight digits, so 1234 becomes "00001234". That result
            // passes the setters' digit check and the length rule in ValidateRanges.
            CurrentStart = cons.CurrentStart.ToString("00000000");
            CurrentEnd = cons.CurrentEnd.ToString("00000000");
            Previous = cons.Previous.ToString("00000000");
            FutureStart = cons.FutureStart.ToString("00000000");
            FutureEnd = cons.FutureEnd.ToString("00000000");
            // The strings are parsed back to compare with zero. Both current ends being 0 marks a
            // provider with no ranges yet, and the user is told so.
            if ((Convert.ToInt32(CurrentStart) == 0) && (Convert.ToInt32(CurrentEnd) == 0))
            {
                _Startup = true;
                var message = new Message() { Title = PELVAVIODatabaseProvider.PELVAVIOConsignmentRanges, MessageContents = PELVAVIODatabaseProvider.NoConsignmentNumbers };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
            }
        }

        bool NumericOnly(string input)
        {
            // The pattern allows only ASCII digits and also matches an empty string; the setters
            // only ever pass it one character.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"^[0-9]*$");

            if (regex.IsMatch(input))
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// CurrentStart
        /// </summary>
        public string CurrentStart
        {
            get { return _CurrentStart; }
            set
            {
                // Only the last character is tested. A null, empty or non-digit-ending value is
                // dropped and the old value kept, but PropertyChanged still fires so a bound view
                // re-reads the kept value. For example, typing "0000123a" over "0000123" leaves
                // "0000123". FutureStart and FutureEnd work the same way.
                if (!string.IsNullOrEmpty(value) && NumericOnly(value.Substring(value.Length - 1, 1)))
                    _CurrentStart = value;
                OnPropertyChanged("CurrentStart");

            }
        }


        /// <summary>
        /// CurrentEnd
        /// </summary>
        public string CurrentEnd
        {
            get { return _CurrentEnd; }
            set
            {
                if (!string.IsNullOrEmpty(value) && NumericOnly(value.Substring(value.Length - 1, 1)))
                    _CurrentEnd = value;
                OnPropertyChanged("CurrentEnd");

            }
        }

        /// <summary>
        /// Previous
        /// </summary>
        public string Previous
        {
            get { return _Previous; }
            // Previous has no digit check and is never read by the update command.
            set { _Previous = value; OnPropertyChanged("Previous"); }
        }

        /// <summary>
        /// FutureStart
        /// </summary>
        public string FutureStart
        {
            get { return _FutureStart; }
            set
            {
                  if (!string.IsNullOrEmpty(value) && NumericOnly(value.Substring(value.Length - 1, 1)))
                  _FutureStart = value;
                OnPropertyChanged("FutureStart");
                  }
        }

        /// <summary>
        /// FutureEnd
        /// </summary>
        public string FutureEnd
        {
            get { return _FutureEnd; }
            set
            {
                if (!string.IsNullOrEmpty(value) && NumericOnly(value.Substring(value.Length - 1, 1)))
                    _FutureEnd = value;
                OnPropertyChanged("FutureEnd");
            }
        }

        /// <summary>
        /// Close Command
        /// </summary>
        public System.Windows.Input.ICommand CloseCommand
        {
            get
            {

                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand((param) =>
                    {
                        // Closing is done by setting the base class window state, and the command
                        // can always run.
                        WindowState = PopupWindowState.Closed;
                    }, (param) => true);
                }
                return _CloseCommand;
            }
        }

        /// <summary>
        /// TestCommand
        /// </summary>
        public ICommand TestCommand
        {
            get
            {
                if (_TestCommand == null)
                {
                    _TestCommand = new RelayCommand((param) =>
                    {
                        // GetNext is called to show its result, then the ranges are reloaded from
                        // the provider.
                        int i = _database.GetNext();
                        var message = new Message() { Title = "PELVAVIO Next Number", MessageContents = i.ToString() };
                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                        LoadConsignmentNumbers();
                    }, (param) => true);
                }
                return _TestCommand;
            }
        }

        /// <summary>
        /// UpdateRangesCommand
        /// </summary>
        public System.Windows.Input.ICommand UpdateRangesCommand
        {
            get
            {
                if (_UpdateRangesCommand == null)
                {
                    _UpdateRangesCommand = new RelayCommand((param) =>
                    {
                        // ValidateRanges returns an empty string when all checks pass. Any other
                        // text is shown as the error, and nothing is written.
                        var error = ValidateRanges(CurrentStart, CurrentEnd, FutureStart, FutureEnd);
                        if (error != "")
                        {
                            var message = new Message() { Title = PELVAVIODatabaseProvider.ErrorUpdatingConsignmentNumbers, MessageContents = error };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                        }
                        else
                        {
                            if (_Startup)
                            {
                                // First-time setup writes both ranges in one Startup call. All
                                // four strings passed int.TryParse in validation, so these
                                // conversions succeed.
                                _database.Startup(Convert.ToInt32(CurrentStart), Convert.ToInt32(CurrentEnd),
                                    Convert.ToInt32(FutureStart), Convert.ToInt32(FutureEnd));
                                _Startup = false;
                            }
                            else
                            {
                                _database.SetCurrentRange(Convert.ToInt32(CurrentStart), Convert.ToInt32(CurrentEnd));
                                _database.SetFutureRange(Convert.ToInt32(FutureStart), Convert.ToInt32(FutureEnd));
                            }
                            // Reloading replaces the edited strings with the provider's stored
                            // values. This happens before the success message and the count from
                            // GetRemainingCount are published.
                            LoadConsignmentNumbers();
                            var message = new Message() { Title = PELVAVIODatabaseProvider.UpdateComplete, MessageContents = PELVAVIODatabaseProvider.ConsignmentNumbersUpdated };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            var remaining = _database.GetRemainingCount();
                            this._EventAggregator.GetEvent<ConsignmentNumberUpdateEvent>().Publish(remaining);
                        }
                    }, (param) => true);
                }
                return _UpdateRangesCommand;
            }
        }

        /// <summary>
        /// Collects every failed rule as a line of localized text instead of stopping at the first,
        /// so one message can list all problems; an empty result means valid.
        /// </summary>
        public string ValidateRanges(string currentStart, string currentEnd, string futureStart, string futureEnd)
        {
            string result = "";
            int currentStartNumber;
            int currentEndNumber;
            int futureStartNumber = 0;
            int futureEndNumber = 0;
            // Each value must parse as an int and be at least eight characters long. The length
            // counts characters, so the zero-padded "00000005" passes, while "9999999999" exceeds
            // int.MaxValue and fails as non-numeric.
            if (int.TryParse(currentStart, out currentStartNumber))
            {
                if (currentStart.Length < 8)
                    result += PELVAVIODatabaseProvider.CurrentStartMustBe8Digits + Environment.NewLine;
            }
            else
            {
                result += PELVAVIODatabaseProvider.CurrentStartMustBeNumeric + Environment.NewLine;
            }
            if (int.TryParse(currentEnd, out currentEndNumber))
            {
                if (currentEnd.Length < 8)
                    result += PELVAVIODatabaseProvider.CurrentEndMustBe8Digits + Environment.NewLine;
            }
            else
            {
                result += PELVAVIODatabaseProvider.CurrentEndMustBeNumeric + Environment.NewLine;
            }
            // A failed parse leaves the number at 0, and this order check still runs. For example,
            // start "00001000" with end "00000500" fails it, and so do equal values.
            if (currentStartNumber >= currentEndNumber)
                result += PELVAVIODatabaseProvider.CurrentEndGreaterThanCurrentStart + Environment.NewLine;
            if (int.TryParse(futureStart, out futureStartNumber))
            {
                if (futureStart.Length < 8)
                    result += PELVAVIODatabaseProvider.FutureStartMustBe8Digits + Environment.NewLine;
            }
            else
            {
                result += PELVAVIODatabaseProvider.FutureStartMustBeNumeric + Environment.NewLine;
            }
            if (int.TryParse(futureEnd, out futureEndNumber))
            {
                if (futureEnd.Length < 8)
                    result += PELVAVIODatabaseProvider.FutureEndMustBe8Digits + Environment.NewLine;
            }
            else
            {
                result += PELVAVIODatabaseProvider.FutureEndMustBeNumeric + Environment.NewLine;
            }
            // The future order is checked only when both ends are nonzero, so a future range of
            // "00000000" to "00000000" passes, while the current range always needs its start
            // below its end.
            if ((futureStartNumber >= futureEndNumber) && (futureEndNumber != 0) && (futureStartNumber != 0))
                result += PELVAVIODatabaseProvider.FutureEndGreaterThanFutureStart + Environment.NewLine;
            return result;
        }

    } // Class Close
}
