/*
 * Rebuilds the shared address book as two observable collections, one of full items and one of
 * their codes, on the dispatcher thread. RebindAddressBook starts a task that resolves the
 * dispatcher from the Unity container and queues the rebuild on it. It then awaits a completion
 * source, which the queued action sets when the rebuild finishes or faults when it throws. Both
 * collections are replaced with new instances rather than cleared, so callers read the properties
 * again after the await.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Rating.Utilities;
using PriraVik.Desktop.Rating.ViewModels;
using Unity;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using IDispatcher = PriraVik.Desktop.Rating.Utilities.IDispatcher;
using AddressBookItem = PELVAVIO.Shipping.BusinessObjects.AddressBookItem;

namespace PriraVik.Desktop.Rating.AsyncOperations
{
    public class AsyncRebindAddressBook : IAsyncRebindAddressBook
    {
        IUnityContainer _Container;

        ObservableCollection<AddressBookItem> _AddressBook;
        ObservableCollection<string> _AddressBookIDs;

        /// <summary>
        /// C'tor
        /// </summary>
        /// <param name="container"></param>
        public AsyncRebindAddressBook(Unity.IUnityContainer container)
        {
            _Container = container;
        }

        public ObservableCollection<AddressBookItem> AddressBook
        {
            get { return _AddressBook; }
            set { _AddressBook = value; }
        }

        public ObservableCollection<string> AddressBookIDs
        {
            get { return _AddressBookIDs; }
            set { _AddressBookIDs = value; }
        }

        /// <summary>
        /// Completes only after the dispatcher has run the rebuild. An exception thrown while
        /// resolving the address book service reaches the caller through the awaited completion
        /// task.
        /// </summary>
        public async Task RebindAddressBook(string s)
        {
            TaskCompletionSource<bool> completion = new TaskCompletionSource<bool>();
            await Task.Factory.StartNew(() =>
            {
                IDispatcher _dispatcher = _Container.Resolve<IDispatcher>();
                // The collections are rebuilt on the dispatcher thread because bound
                // ObservableCollections must be changed on the UI thread. BeginInvoke does not
                // wait, so the method waits on a completion signal until the rebuild is done.
                _dispatcher.BeginInvoke(() =>
                {
                    try
                    {
                    ISharedAddressBook service = _Container.Resolve<ISharedAddressBook>();
                    if (service != null)
                    {
                        // Fresh instances are created, so anything still holding the previous
                        // collections keeps the old contents. If the service resolves to null,
                        // both properties keep their earlier values.
                        AddressBook = new ObservableCollection<AddressBookItem>();
                        AddressBookIDs = new ObservableCollection<string>();
                        try
                        {
                            // If enumerating the addresses throws partway, the items added so far
                            // stay in both collections and the method still completes normally.
                            foreach (AdressBookLookupItem lookup_item in service.Addresses)
                            {
                                var item = new AddressBookItem()
                                {
                                    Code = lookup_item.Code,
                                    ID = lookup_item.ID
                                };

                                AddressBook.Add(item);
                                // Both adds run for each lookup, so positions line up:
                                // AddressBookIDs[n] is the Code of AddressBook[n].
                                AddressBookIDs.Add(item.Code);
                            }
                        }
                        catch (Exception ex) { ex.Message.ToString(); }
                    }
                    }
                    catch (Exception ex)
                    {
                        completion.TrySetException(ex);
                        // Returning here skips TrySetResult, so the awaiting caller gets the
                        // exception instead of success.
                        return;
                    }
                    completion.TrySetResult(true);
                });
            });
            await completion.Task;
        }


    }
}
