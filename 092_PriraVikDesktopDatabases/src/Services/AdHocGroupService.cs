/*
 * Turns group editing and selection into blocking calls over a popup. Each request gets a fresh
 * GUID. The popup view model is then built and published through OpenPopupWindow on the
 * dispatcher. Meanwhile the calling thread sleeps in 50 ms steps until an EditGroupCompletedEvent
 * carrying that same GUID hands over the chosen addresses. _EditRequestGUID, _WaitingForResult and
 * _Addresses are the state shared between the waiting caller and the event handler. Dispose
 * removes the event subscription made in the constructor.
 */
using PriraVik.BusinessObjects;
using AddressGroup = PriraVik.BusinessObjects.AddressGroup;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Data.SQLProvider;
using PriraVik.Desktop.Databases.Events;
using PriraVik.Desktop.Databases.ViewModels;
using PriraVik.Languages;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Threading;

namespace PriraVik.Desktop.Databases.Services
{
    public class AdHocGroupService : ISelectAddressGroup, IDisposable
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IDispatcher _Dispatcher;
        private IApplicationCommands _Commands;
        private bool _WaitingForResult;
        private string _EditRequestGUID;
        private List<AddressBookItem> _Addresses;


        public AdHocGroupService(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger,
            IDispatcher dispatcher, IApplicationCommands commands)
        {
            _EventAggregator = eventAggregator;
            _Container = container;
            _Logger = logger;
            _Dispatcher = dispatcher;
            _Commands = commands;
            _WaitingForResult = true;
            _EditRequestGUID = Guid.NewGuid().ToString();
            _EventAggregator.GetEvent<EditGroupCompletedEvent>().Subscribe(ProcessComplete);
        }

        /// <summary>
        /// Completions belonging to other requests are ignored because their EventID differs from
        /// the current GUID. Clearing the flag is the only thing that lets Wait return.
        /// </summary>
        private void ProcessComplete(EditGroupCompletedPayload p)
        {
            if (p.EventID == _EditRequestGUID)
            {
                _Addresses = p.Items;
                _WaitingForResult = false;
            }
        }

        /// <summary>
        /// -42 is below -1, so EditGroup skips the provider lookup and works from an empty
        /// AddressGroup. Because the id is negative, the popup also receives a null GroupID.
        /// </summary>
        public List<AddressBookItem> CreateGroup()
        {
            return EditGroup(-42);
        }

        public List<AddressBookItem> EditGroup(int id)
        {
            return EditGroup(id, false);
        }

        /// <summary>
        /// An id of -1 or more is loaded from the provider by waiting synchronously on the async
        /// call. A result with Status false shows an error message and skips the popup. Either way,
        /// the method returns whatever is in _Addresses.
        /// </summary>
        public List<AddressBookItem> EditGroup(int id, bool clone = false)
        {
            _EditRequestGUID = Guid.NewGuid().ToString();
            _WaitingForResult = true;
            IAddressGroupProvider provider = _Container.Resolve<IAddressGroupProvider>();
            DatabaseMessages<AddressGroup> group = new DatabaseMessages<AddressGroup>() { Status = true, Result = new AddressGroup() };
            if (id > -1)
                group = provider.GetAsync(id).GetAwaiter().GetResult();
            if (group != null && group.Status)
            {
                _WaitingForResult = true;
                // BeginInvoke only queues this work. The popup is therefore built once the
                // dispatcher's thread is free, while this thread goes on to block in Wait.
                _Dispatcher.BeginInvoke((Action)(() =>
                {
                    SelectGroupAddressesPopupViewModel model = _Container.Resolve<SelectGroupAddressesPopupViewModel>();
                    model.GroupDescription = group.Result.Description;
                    model.GroupName = group.Result.Name;
                    model.GroupID = id;
                    model.AdHocGroup = false;
                    model.Clone = clone;
                    // ViewGuid carries the GUID that ProcessComplete compares against the
                    // completion event's EventID.
                    model.ViewGuid = this._EditRequestGUID;
                    if (id < 0)
                    {
                        model.GroupID = null;
                    }
                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(model);
                }));
                Wait();
            }
            else
            {
                _Commands.DisplayMessage(PriraVik.Languages.Resources.DBCore.Error, "Group not found: " + group.Message);
            }
            return _Addresses;
        }

        /// <summary>
        /// Polls every 50 ms with no timeout, so the call returns only after a matching completion
        /// event clears the flag.
        /// </summary>
        private void Wait()
        {
            _WaitingForResult = true;
            while (_WaitingForResult)
                Thread.Sleep(50);
            System.Diagnostics.Debug.Write("Wait is over.  We have a results");
        }

        /// <summary>
        /// Ad hoc selection always opens the popup with GroupID -42, the name "Ad Hoc" and
        /// AdHocGroup true, with no provider lookup. It returns what the matching completion event
        /// delivered.
        /// </summary>
        public List<AddressBookItem> SelectGroup()
        {
            List<AddressBookItem> x = new List<AddressBookItem>();
            this._EditRequestGUID = Guid.NewGuid().ToString();
            _Dispatcher.BeginInvoke((Action)(() =>
            {
                SelectGroupAddressesPopupViewModel model = _Container.Resolve<SelectGroupAddressesPopupViewModel>();
                model.GroupDescription = "Ad Hoc";
                model.GroupName = "Ad Hoc";
                model.GroupID = -42;
                model.AdHocGroup = true;
                model.ViewGuid = this._EditRequestGUID;
                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(model);
            }));
            Wait();
            return _Addresses;
        }

        public void Dispose()
        {
            _EventAggregator.GetEvent<EditGroupCompletedEvent>().Unsubscribe(ProcessComplete);
        }

        public List<AddressBookItem> CloneGroup(int id)
        {
            return EditGroup(id, true);
        }

        /// <summary>
        /// Unlike the other members, this loads a stored group's addresses straight from the
        /// provider, with no popup and no waiting on events. A failed result is thrown with its
        /// Message, wrapping an inner exception built from DetailedError.
        /// </summary>
        public List<AddressBookItem> SelectGroup(int id)
        {
            IAddressGroupProvider provider = _Container.Resolve<IAddressGroupProvider>();
            DatabaseMessages<List<AddressBookItem>> group = provider.GetAddressesAsync(id).GetAwaiter().GetResult();
            if (group.Status)
                return group.Result;
            else
                throw new Exception(group.Message, new Exception(group.DetailedError));
        }
    }
}
