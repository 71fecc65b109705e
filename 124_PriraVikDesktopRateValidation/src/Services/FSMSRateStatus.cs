/*
 * Stores the rating status of meters and accounts as one settings record with a current list and a
 * past list. SetAccountStatus loads that record and passes each item to
 * FSMSRatingStatus.AddStatus, which moves any earlier current entry for the same meter into the
 * past list (or, for items with no meter, the same account). It then saves, and each save
 * publishes ReloadStatusEvent so listeners can refresh. GetMeterStatus and GetAccountStatus search
 * the current list before the past list and return an Error item when nothing matches. Get and
 * Clear swallow errors, while SetAccountStatus and Save let them reach the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using PriraVik.Desktop.RateValidation.FACTOR;
using Microsoft.Practices.Prism.Events;
using Unity;

using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.ServiceJobs;
using PriraVik.Client.Infrastructure.Utilities;
using PriraVik.Desktop.RateValidation.Events;


namespace PriraVik.Desktop.RateValidation.Services
{
    public class FSMSRateStatus : IFSMSRateStatus
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;

        public const string FILE_NAME = "FSMSRateStatus.xml";
        public const string SUB_TYPE = "RVA";
        /// <summary>
        /// Returns the RVASettings type name, not the name of the stored FSMSRatingStatus type.
        /// </summary>
        public string SettingType
        {
            get
            {

                return typeof(RVASettings).Name;
            }
        }
        /// <summary>
        /// Only the event aggregator is resolved here; the settings provider is resolved again on
        /// each use.
        /// </summary>
        public FSMSRateStatus(IUnityContainer c)
        {
            _Container = c;
            _EventAggregator = c.Resolve<IEventAggregator>();
        }

        /// <summary>
        /// Writes the result of Get, so a failed read produces a file with two empty lists instead
        /// of an error.
        /// </summary>
        public void SaveToFile( string path)
        {
            FSMSRatingStatus n = Get();

            // delete the file if it exists.
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            using(StreamWriter p = new StreamWriter(path))
            {
                XmlSerializer xp = new XmlSerializer(n.GetType());
                xp.Serialize(p, n);
                
            }
           
            
        }
        /// <summary>
        /// Any exception from Load is dropped and an empty status is returned. The lookups below
        /// therefore treat a failed read as "not found".
        /// </summary>
        public FSMSRatingStatus Get()
        {
            FSMSRatingStatus n = new FSMSRatingStatus(); ;
            try
            {
                n = Load();

            }
            catch (Exception)//shhh
            {
            }
            return n;
        }

        /// <summary>
        /// Unlike Get, lets exceptions through. In SetAccountStatus a failed read therefore throws
        /// before Save, and the stored status is not replaced by an empty one.
        /// </summary>
        private FSMSRatingStatus Load()
        {
            ISettingFileProvider p = _Container.Resolve<ISettingFileProvider>();
            // Nothing stored yet (the first save) starts from an empty status.
            if (p.GetItemNames(typeof(FSMSRatingStatus).FullName, typeof(FSMSRatingStatus).Name, null, new List<int>(), true).Count(k => k.Name == FILE_NAME) == 0)
            {
                return new FSMSRatingStatus();
            }
            return p.GetSingletonFile<FSMSRatingStatus>(
                       new SingletonDatabaseFile()
                       {
                           FileName = FILE_NAME,
                           GroupID = null,
                           UserID = null,
                           SettingSubType = typeof(FSMSRatingStatus).Name
                       }
                   );
        }


        /// <summary>
        /// The reload event is published even when deletion failed.
        /// </summary>
        public void Clear()
        {
            FSMSRatingStatus k = new FSMSRatingStatus();
            ISettingFileProvider p = _Container.Resolve<ISettingFileProvider>();
            try
            {
                
                // Deletes every record matching the FSMSRatingStatus type pair, skipping any
                // without a database ID.
                List<DatabaseSettingFile> f = p.GetItems(k.GetType().FullName, k.GetType().Name, null, new List<int>(), true);

                if (f.Count > 0)
                {

                    foreach (DatabaseSettingFile s in f)
                    {
                        if (s.DatabaseID.HasValue)
                        {
                            p.Delete(s.DatabaseID.Value);
                        }
                    }
                }
            }
            catch (Exception)//shhh
            {
               
            }
            _EventAggregator.GetEvent<ReloadStatusEvent>().Publish("Saved FSMS Rate Status");
        }

        /// <summary>
        /// A null item is ignored. AddStatus throws for an item with no account number; that
        /// exception, like a load or save failure, reaches the caller and nothing is saved.
        /// </summary>
        public void SetAccountStatus(FSMSRateStatusItem status)
        {

            if (status == null)
            {
                return;
            }
            FSMSRatingStatus n = Load();
            n.AddStatus(status);
            Save(n);

        }
        /// <summary>
        /// Null entries are skipped, but a single entry with no account throws before Save, so no
        /// part of the batch is stored.
        /// </summary>
        public void SetAccountStatus(List<FSMSRateStatusItem> status)
        {

            if (status == null)
            {
                return;
            }
            FSMSRatingStatus n = Load();
            foreach (FSMSRateStatusItem rs in status)
            {
                if (rs != null)
                {
                    n.AddStatus(rs);
                }
            }
            Save(n);

        }
        /// <summary>
        /// Reads through Get. Example: if meter M has entries in both lists, the current one is
        /// returned. If M has no entry, an Error item is returned with FSMSMeter "M" and an empty
        /// account.
        /// </summary>
        public FSMSRateStatusItem GetMeterStatus(string meterNumber)
        {
            FSMSRatingStatus n = Get();

            if (n.CurrentStatus.Count(k => k.FSMSMeter == meterNumber) > 0)
            {
                return n.CurrentStatus.FirstOrDefault(k => k.FSMSMeter == meterNumber);
            }
            else if (n.PastStatus.Count(k => k.FSMSMeter == meterNumber) > 0)
            {
                return n.PastStatus.FirstOrDefault(k => k.FSMSMeter == meterNumber);
            }
            return GetError("", meterNumber);
        }

        /// <summary>
        /// Matches on account number alone, so for an account with several meters the first current
        /// entry in list order is returned.
        /// </summary>
        public FSMSRateStatusItem GetAccountStatus(string accountNumber)
        {
            FSMSRatingStatus n = Get();

            if (n.CurrentStatus.Count(k => k.AccountNumber == accountNumber) > 0)
            {
                return n.CurrentStatus.FirstOrDefault(k => k.AccountNumber == accountNumber);
            }
            else if (n.PastStatus.Count(k => k.AccountNumber == accountNumber) > 0)
            {
                return n.PastStatus.FirstOrDefault(k => k.AccountNumber == accountNumber);
            }
            return GetError(accountNumber, "");

        }

        /// <summary>
        /// Builds an item that is returned but never stored. Null arguments become empty strings.
        /// </summary>
        private FSMSRateStatusItem GetError(string acct, string meter)
        {

            return new FSMSRateStatusItem {
                AccountNumber = acct ?? "",
                FSMSMeter = meter ?? "",
                Status = FSMSStatus.Error,
                Message = "Not rated.  Not Found."
            };


        }
        /// <summary>
        /// Public, so a caller can replace the whole status; a null argument stores two empty
        /// lists. The reload event is published only after the write returns, so a failed write
        /// publishes nothing.
        /// </summary>
        public void Save(FSMSRatingStatus k)
        {

            if (k == null)
            {
                k = new FSMSRatingStatus();
            }
            ISettingFileProvider p = _Container.Resolve<ISettingFileProvider>();
            // The stored record is overwritten in place (or written new when there is none), so
            // the old status stays when the write throws.
            p.SaveSingletonFile(
                new SingletonDatabaseSettingFile
                {
                    FileName = FILE_NAME,
                    ObjectToSerialize = k,
                    SettingType = k.GetType().FullName,
                    SettingSubType = k.GetType().Name
                }
            );
            _EventAggregator.GetEvent<ReloadStatusEvent>().Publish("Saved FSMS Rate Status");

        }

    }

    [Serializable]
    public class FSMSRatingStatus
    {

        /// <summary>
        /// Holds the latest entry for each meter, or for each account when the entry has no meter.
        /// </summary>
        public List<FSMSRateStatusItem> CurrentStatus { get; private set; }
        /// <summary>
        /// Holds the entry each current one replaced, at most one per key.
        /// </summary>
        public List<FSMSRateStatusItem> PastStatus { get; private set; }

        public FSMSRatingStatus()
        {
            CurrentStatus = new List<FSMSRateStatusItem>();
            PastStatus = new List<FSMSRateStatusItem>();
        }
       

        /// <summary>
        /// Throws for a null item or an empty account number. Example: the current list holds an
        /// older entry for meter M. Adding a new M item moves that entry to the past list,
        /// replacing any past M entry, and appends the new item to the current list.
        /// </summary>
        public void AddStatus(FSMSRateStatusItem item)
        {
            if (item == null)
            {
                throw new Exception("Cannot add NULL FSMS rating item.");
            };
            if (String.IsNullOrEmpty(item.AccountNumber))
            {
                throw new Exception("Cannot add FSMS rating item without account.");
            }
            // A null list is recreated, so the steps below never read through null.
            if (CurrentStatus == null)
            {
                CurrentStatus = new List<FSMSRateStatusItem>();
            }
            if (PastStatus == null)
            {
                PastStatus = new List<FSMSRateStatusItem>();
            }
            //remove the item from current status if it exists and add to past
            if (!String.IsNullOrEmpty(item.FSMSMeter))
            {
                if (CurrentStatus.Count(i => i.FSMSMeter == item.FSMSMeter) > 0)
                {

                    // Only the first current match goes to the past list; any further current
                    // matches for the same meter are dropped.
                    FSMSRateStatusItem t = CurrentStatus.First(i => i.FSMSMeter == item.FSMSMeter);
                    CurrentStatus.RemoveAll(i => i.FSMSMeter == item.FSMSMeter);
                    PastStatus.RemoveAll(k => k.FSMSMeter == item.FSMSMeter);
                    PastStatus.Add(t);
                }
            }
            else
            {
                // Without a meter, the item is keyed on its account and compared only with entries
                // that also have no meter. The account's metered entries are left alone.
                if (CurrentStatus.Count(i => String.IsNullOrEmpty(i.FSMSMeter) && i.AccountNumber == item.AccountNumber) > 0)
                {

                    FSMSRateStatusItem t = CurrentStatus.First(i => String.IsNullOrEmpty(i.FSMSMeter) && i.AccountNumber == item.AccountNumber);
                    CurrentStatus.RemoveAll(i => String.IsNullOrEmpty(i.FSMSMeter) && i.AccountNumber == item.AccountNumber);
                    PastStatus.RemoveAll(k => String.IsNullOrEmpty(k.FSMSMeter) && k.AccountNumber == item.AccountNumber);
                    PastStatus.Add(t);
                }
            }
            // A time set by the caller is kept; only a missing one is stamped with the current
            // time.
            if (!item.StatusTime.HasValue)
            {
                item.StatusTime = DateTime.Now;
            }
            CurrentStatus.Add(item);
        }
    }
}
