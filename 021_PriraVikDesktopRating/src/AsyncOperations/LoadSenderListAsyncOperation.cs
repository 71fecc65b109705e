/*
 * Loads the sender accounts from the sender provider. LoadSenderList starts a background task that
 * posts the provider call to the dispatcher. A TaskCompletionSource carries the result of that
 * posted work back to the awaiting caller.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PriraVik.Client.Infrastructure.DataProviders;
using Unity;
using PriraVik.Desktop.Rating.Utilities;
using PriraVik.BusinessObjects;

namespace PriraVik.Desktop.Rating.AsyncOperations
{
    public class LoadSenderListAsyncOperation : ILoadSenderListAsyncOperation
    {
        private List<Sender> _SenderAccountList;
        public List<Sender> SenderAccountList
        {
            get { return _SenderAccountList; }
            set { _SenderAccountList = value; }
        }


        private IUnityContainer _Container;

        public LoadSenderListAsyncOperation(IUnityContainer container)
        {
            _Container = container;
            // Starts with an empty list, so SenderAccountList is non-null before the first load.
            SenderAccountList = new List<Sender>();
        }
        public async Task LoadSenderList()
        {
            TaskCompletionSource<bool> completion = new TaskCompletionSource<bool>();
            await Task.Factory.StartNew(() =>
            {

                IDispatcher dispatcher = _Container.Resolve<IDispatcher>();
                // The provider call runs through BeginInvoke on the dispatcher, so the method waits
                // on a completion signal until the list is replaced.
                dispatcher.BeginInvoke(() =>
                {
                    try
                    {
                    #region SenderList
                    // The old list is cleared before the field is replaced, so any caller still
                    // holding the previous list instance sees it emptied.
                    SenderAccountList.Clear();

                    ISenderProvider _objSenderProvider = _Container.Resolve<ISenderProvider>();

                    // The sender lookup passes no user ID, an empty group list and true, unlike
                    // the user-scoped profile and commodity loads.
                    _SenderAccountList = _objSenderProvider.Get(null, new List<int>(), true);
                    #endregion
                    }
                    catch (Exception ex)
                    {
                        // A provider failure faults the completion task, so the exception is
                        // rethrown at the final await instead of being lost.
                        completion.TrySetException(ex);
                        return;
                    }
                    completion.TrySetResult(true);

                });
            });
            await completion.Task;
        }
    }
}
