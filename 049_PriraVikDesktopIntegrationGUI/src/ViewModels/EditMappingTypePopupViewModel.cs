/*
 * Popup that lets the user pick a new EditMappingTypes value for one mapping and then broadcasts
 * that choice. The constructor fills EditTypes with every enum member. UniqueID must be set by the
 * caller before Update runs, or the payload carries null as the mapping ID. Update copies UniqueID
 * and SelectedType into an EditMappingTypePayload, publishes it on EditMappingTypeEvent and closes
 * the popup. Cancel only closes the popup.
 */
namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    using PriraVik.Client.Infrastructure;
    using PriraVik.Client.Infrastructure.Adapters.Logging;
    using PriraVik.Client.Infrastructure.Events;
    using PriraVik.Client.Infrastructure.Services;
    using PriraVik.Client.Infrastructure.Utilities;
    using DataHelper.ImportTemplate;
    using PriraVik.Desktop.Integration.GUI.Events;
    using PriraVik.Desktop.Integration.GUI.Models;
    using PriraVik.Desktop.Integration.GUI.Views;
    using PriraVik.Integration.Business.Models;
    using Microsoft.Practices.Prism.Events;
    using Unity;
    using System;
    using System.Collections.Generic;
    using System.Windows.Input;

    public class EditMappingTypePopupViewModel : PopupViewModelBase, IEditMappingTypePopupViewModel, IDisposable
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private List<EditMappingTypes> _EditTypes;
        private string _UniqueID;
        private EditMappingTypes _SelectedType;

        public List<EditMappingTypes> EditTypes { get { return _EditTypes; } set { _EditTypes = value; OnPropertyChanged("EditTypes"); } }
        /// <summary>
        /// Raises no change notification, unlike the other properties, so a bound view does not see
        /// later changes to it.
        /// </summary>
        public string UniqueID { get { return _UniqueID; } set { _UniqueID = value; } }
        public EditMappingTypes SelectedType { get { return _SelectedType; } set { _SelectedType = value; OnPropertyChanged("SelectedType"); } }

        public EditMappingTypePopupViewModel(
             IEditMappingTypePopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            ILogger logger,
            IUserSecurityPermissions securityRegistry) : base(view, container, "Mapping Type Selection", "Link User Interface", "MappingTypeSelection!", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            List<EditMappingTypes> types = new List<EditMappingTypes>();
            // Enum.GetValues returns the members sorted by their underlying values, so the list
            // offers them in that order.
            foreach(var itm in Enum.GetValues(typeof(EditMappingTypes)))
            {
                types.Add((EditMappingTypes)itm);
            }
            EditTypes = types;
            
        }        

        public void Dispose()
        {
        }
        
        private ICommand _UpdateCommand;
        public ICommand UpdateCommand
        {
            get
            {
                // The command is built on first read and cached, so every binding gets the same
                // instance. It is always enabled; if nothing has been chosen, SelectedType still
                // holds the enum's default (zero) value and that value is sent.
                return _UpdateCommand ?? (_UpdateCommand = new PriraVik.Client.Infrastructure.RelayCommand(param =>
                {
                    var update = new EditMappingTypePayload();
                    update.MappingUniqueMappingID = _UniqueID;
                    update.NewType = SelectedType;
                    _EventAggregator.GetEvent<EditMappingTypeEvent>().Publish(update);
                    // The popup closes only after the payload has been published.
                    base.WindowState = PopupWindowState.Closed;
                }, param => true));
            }
        }

        private ICommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                return _CancelCommand ?? (_CancelCommand = new PriraVik.Client.Infrastructure.RelayCommand(param =>
                {
                    base.WindowState = PopupWindowState.Closed;
                }, param => true));
            }
        }


    }
}
