/*
 * Backs the Additional Handling popup. It holds one HandlingCharge for the view to edit and a list
 * of HandlingChargeType values to choose from, and the constructor fills that list once. When OK
 * runs, the object returned by CloneObject is published on UpdateHandlingChargeEvent through the
 * event aggregator, and then the popup marks itself closed. Any exception is instead shown through
 * DisplayMessageEvent and logged as critical under Rates.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Rating.Events;
using PriraVik.Desktop.Rating.Views;
using PriraVik.Rating.BusinessObjects.Enums;
using PriraVik.Rating.BusinessObjects.Models;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Input;
using TraceEventType = PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType;
using Message = PriraVik.Client.Infrastructure.Message;
using PriraVik.Client.Infrastructure.Events;

namespace PriraVik.Desktop.Rating.ViewModels
{
    public class HandlingChargePopupViewModel : PopupViewModelBase, IHandlingChargePopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private HandlingCharge _HandlingCharge;
        private List<HandlingChargeType> _HandlingChargeTypes;

        /// <summary>
        /// The base call passes the popup title, module and view key strings plus the starting
        /// window state. The list must exist before LoadScreenEvents runs, because that method
        /// clears and fills the current instance rather than assigning a new one.
        /// </summary>
        public HandlingChargePopupViewModel(IHandlingChargePopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry)
            : base(view, container, "Additional Handling", "Rates", "HandlingCharge", PopupWindowState.Normal)
        {
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
            // Starts with an empty charge so the OK command has an object to clone when nobody
            // assigns one.
            this.HandlingCharge = new HandlingCharge();
            this.HandlingChargeTypes = new List<HandlingChargeType> { };
            this.LoadScreenEvents();
        }

        #region Properties
        /// <summary>
        /// Gets/Sets _HandlingCharge
        /// </summary>
        public HandlingCharge HandlingCharge
        {
            [DebuggerStepThrough]
            get { return this._HandlingCharge; }
            // The setter's reflected name is set_HandlingCharge, and dropping its first four
            // characters gives HandlingCharge, which is the name reported to bindings.
            set { this._HandlingCharge = value; this.OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4)); }
        }

        /// <summary>
        /// Gets/Sets _HandlingChargeTypes
        /// </summary>
        public List<HandlingChargeType> HandlingChargeTypes
        {
            [DebuggerStepThrough]
            get { return this._HandlingChargeTypes; }
            // Same naming step: set_HandlingChargeTypes becomes HandlingChargeTypes, so only
            // replacing the whole list notifies.
            set { this._HandlingChargeTypes = value; this.OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4)); }
        }
        #endregion

        /// <summary>
        /// Fills the type list with each value of HandlingChargeType once, in order; adding
        /// to the existing list raises no change notification of its own.
        /// </summary>
        private void LoadScreenEvents()
        {
            // Clearing first means a second call rebuilds the list instead of appending the values
            // again.
            this.HandlingChargeTypes.Clear();
            foreach (var item in PriraVik.BusinessObjects.Enums.EnumValues.Of(typeof(HandlingChargeType)))
            {
                this.HandlingChargeTypes.Add((HandlingChargeType)item);
            }            
        }

        #region Commands
        /// <summary>
        /// Created on the first read of OKCommand and returned from the field afterwards, so every
        /// binding gets the same command instance.
        /// </summary>
        private RelayCommand _OKCommand;
        /// <summary>
        /// Gets the OK Button Command.
        /// </summary>
        public ICommand OKCommand
        {
            get
            {
                if (this._OKCommand == null)
                {
                    this._OKCommand = new RelayCommand
                        (
                        (param) =>
                        {
                            try
                            {
                                // The published object is the one CloneObject returns, not the
                                // instance the view is bound to. The window is closed only after
                                // publishing returns, so an exception here leaves the popup open.
                                HandlingCharge handlingch = this.HandlingCharge.CloneObject();
                                this._EventAggregator.GetEvent<UpdateHandlingChargeEvent>().Publish(handlingch);
                                this.WindowState = PopupWindowState.Closed;
                            }
                            catch (Exception ex)
                            {
                                Message msg = new Message() { Title = "Error-" + MethodInfo.GetCurrentMethod().Name, MessageContents = ex.Message };
                                this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                this._Logger.Log(ex.ToString(), "Rates", Priority.High, 0, TraceEventType.Critical);
                            }
                        },
                        (param) => { return true; }
                        );
                }

                return this._OKCommand;
            }
        }
        #endregion
    }
}
