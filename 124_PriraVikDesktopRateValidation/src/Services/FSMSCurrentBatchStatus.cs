/*
 * Gathers rate status items in memory during a batch and merges them per meter, or per account
 * when there is no meter match. SaveAfterBatch then hands the whole list to the rate status
 * service. Clear, which the constructor also calls, starts a fresh list, so a caller reusing an
 * instance should clear it between batches.
 */
namespace PriraVik.Desktop.RateValidation.Services
{
    using PriraVik.Client.Infrastructure.Events;
    using Microsoft.Practices.Prism.Events;
    using Unity;
    using System.Collections.Generic;
    using System.Linq;

    public class FSMSCurrentBatchStatus : IFSMSCurrentBatchStatus
    {
        private List<FSMSRateStatusItem> _Status;
        private IUnityContainer _Container;

        public FSMSCurrentBatchStatus(IUnityContainer c)
        {
            _Container = c;
            Clear();
        }

        public void Clear()
        {
            _Status = new List<FSMSRateStatusItem>();
        }

        public void SaveAfterBatch()
        {
            _Container.Resolve<IFSMSRateStatus>().SetAccountStatus(_Status);
        }

        /// <summary>
        /// Add A status for the Last Edit test
        /// </summary>
        /// <param name="s"></param>
        public void AddStatus(FSMSRateStatusItem s)
        {
            // Items with neither a meter nor an account are dropped, since they could never be
            // matched or merged.
            if (s == null || (string.IsNullOrEmpty(s.FSMSMeter) && string.IsNullOrEmpty(s.AccountNumber)))
            {
                return;
            }

            // A meter match is checked before an account match. An item whose meter matches is
            // never merged by account.
            if (!string.IsNullOrEmpty(s.FSMSMeter) && _Status.Count(i => i.FSMSMeter == s.FSMSMeter) > 0)
            {
                // Any duplicates for the meter are collapsed into the first one found, and it
                // moves to the end of the list. A new Error appends its message and marks the
                // entry Error: "timeout" followed by "bad rate" gives "timeout; bad rate". A
                // status other than Error leaves the kept entry's message and status unchanged.
                FSMSRateStatusItem existingStatus = _Status.First(i => i.FSMSMeter == s.FSMSMeter);
                _Status.RemoveAll(i => i.FSMSMeter == s.FSMSMeter);

                //Only add to error to existing error item;  all others just take the newest.
                if (s.Status == FSMSStatus.Error)
                {
                    existingStatus.Message = existingStatus.Message + "; " + s.Message;
                    existingStatus.Status = FSMSStatus.Error;
                }
                _Status.Add(existingStatus);
            }
            else if (!string.IsNullOrEmpty(s.AccountNumber) && _Status.Count(i => i.AccountNumber == s.AccountNumber) > 0)
            {
                // The same merge as above, keyed by account, for items whose meter did not match
                // any existing entry.
                FSMSRateStatusItem existingStatus = _Status.First(i => i.AccountNumber == s.AccountNumber);
                _Status.RemoveAll(i => i.AccountNumber == s.AccountNumber);

                //Only add to error to existing error item;  all others just take the newest.
                if (s.Status == FSMSStatus.Error)
                {
                    existingStatus.Message = existingStatus.Message + "; " + s.Message;
                    existingStatus.Status = FSMSStatus.Error;
                }
                _Status.Add(existingStatus);
            }
            else
            {
                _Status.Add(s);
            }
        }

    }
}
