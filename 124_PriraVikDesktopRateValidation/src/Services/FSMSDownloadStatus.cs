/*
 * Keeps a short download history for each meter and stores it as one record through the setting
 * file provider. After each save or clear, it publishes a reload event so views can refresh.
 * UpdateStatus adds entries, and Download in DownloadRates calls it after each request.
 * LastDownloadRequest, AllDownloadStatus and SaveToFile read the record back through Get, which
 * returns an empty history when reading fails. UpdateStatus uses Load, which lets errors through.
 * ClearStatus overwrites the record with an empty one, while Clear deletes every stored record of
 * this type.
 */
using System;

namespace PriraVik.Desktop.RateValidation.Services
{
    using PriraVik.BusinessObjects;
    using PriraVik.Client.Infrastructure.DataProviders;
    using PriraVik.Desktop.RateValidation.Events;
    using Microsoft.Practices.Prism.Events;
    using Unity;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Serialization;

    [System.Serializable]
    public class FSMSRateDownloadStatus
    {
        public string Meter { get; set; }
        public string Account { get; set; }
        public DateTime LastRequest { get; set; }
        public string Message { get; set; }
        public string ElapsedTime { get; set; }
        /// <summary>
        /// A single readable line combining every field, with the request time in the default
        /// DateTime text form.
        /// </summary>
        public string FormattedMessag { get {
                return "Meter=" + Meter + " Account=" + Account + " Download Status: " + Message + " Elapsed Time=" + ElapsedTime + " Processed: " + LastRequest.ToString();
            } }
    }
    public class RateDownloadStatus
    {
        public DateTime LastUpdate { get; set; }
        public List<FSMSRateDownloadStatus> Status { get; set; }
        public RateDownloadStatus()
        {
            LastUpdate = DateTime.Now;
            Status = new List<FSMSRateDownloadStatus>();
        }
    }
    public class FSMSDownloadeStatus : IFSMSDownloadStatus
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;

        public const string FILE_NAME = "FSMSDownloadStatus.xml";
        public const string SUB_TYPE = "RVA";

        public string SettingType => typeof(RateDownloadStatus).Name;

        public FSMSDownloadeStatus(IUnityContainer c)
        {
            _Container = c;
            _EventAggregator = _Container.Resolve<IEventAggregator>();
        }
        /// <summary>
        /// Because UpdateStatus keeps the list newest first, First returns the latest request for
        /// the meter. A missing meter or a read failure returns a placeholder dated 1 January 1900
        /// with the reason in Message.
        /// </summary>
        public FSMSRateDownloadStatus LastDownloadRequest(string Meter)
        {
            try
            {
                RateDownloadStatus s = Get();
                if (s.Status != null && s.Status.Count(i => i.Meter == Meter) > 0)
                {
                    return s.Status.First(i => i.Meter == Meter);
                }
                return new FSMSRateDownloadStatus { Meter = Meter, Message = "Error: Meter `" + Meter + "` not found or downloaded.", LastRequest = new DateTime(1900, 1, 1) };
            }
            catch (Exception x)
            {
                return new FSMSRateDownloadStatus { Meter = Meter, Message = "Error: " + x.Message, LastRequest = new DateTime(1900, 1, 1) };
            }
        }
        public void ClearStatus()
        {
            RateDownloadStatus rds = new RateDownloadStatus();
            rds.LastUpdate = DateTime.Now;
            rds.Status = new List<FSMSRateDownloadStatus>();
            Save(rds);
        }
        public List<FSMSRateDownloadStatus> AllDownloadStatus()
        {
            return Get().Status;
        }
        public void UpdateStatus(FSMSRateDownloadStatus status)
        {
            // An entry without a meter or account is ignored entirely, and nothing is saved.
            if (status == null || string.IsNullOrEmpty(status.Meter) || string.IsNullOrEmpty(status.Account))
            {
                return;
            }
            RateDownloadStatus s = Load();
            // Caps history at six entries per meter. Since the list is sorted newest first after
            // each update, Last is the oldest one. For example, six stored entries become five,
            // then the new one makes six again.
            if (s.Status.Count(l => l.Meter == status.Meter) >= 6)
            {
                s.Status.Remove(s.Status.Last(l => l.Meter == status.Meter));
            }
            s.Status.Add(status);
            // Re-sorting after each add is what keeps the list newest first for
            // LastDownloadRequest and for the trim above.
            s.Status = s.Status.OrderByDescending(k => k.LastRequest).ToList();
            s.LastUpdate = DateTime.Now;
            Save(s);
        }
        /// <summary>
        /// Writes the current history, or an empty one if it cannot be read, as XML to the given
        /// path, replacing any file already there.
        /// </summary>
        public void SaveToFile(string path)
        {
            RateDownloadStatus items = Get();
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            using (StreamWriter sw = new StreamWriter(path))
            {
                var xmlSer = new XmlSerializer(items.GetType());
                xmlSer.Serialize(sw, items);
            }
        }

        /// <summary>
        /// Used by the read-only members: any load error yields an empty history instead of an
        /// exception.
        /// </summary>
        private RateDownloadStatus Get()
        {
            RateDownloadStatus newItem = new RateDownloadStatus();
            try
            {
                newItem = Load();
            }
            catch (Exception x)
            {
                // Create the default setting object
            }
            return newItem;
        }

        /// <summary>
        /// Reads the stored record and lets lookup errors reach the caller, so a failed read is
        /// never saved back as an empty history.
        /// </summary>
        private RateDownloadStatus Load()
        {
            ISettingFileProvider p = _Container.Resolve<ISettingFileProvider>();
            // Nothing stored yet (the first save) starts from an empty record.
            if (p.GetItemNames(typeof(RateDownloadStatus).FullName, typeof(RateDownloadStatus).Name, null, new List<int>(), true).Count(k => k.Name == FILE_NAME) == 0)
            {
                return new RateDownloadStatus();
            }
            return p.GetSingletonFile<RateDownloadStatus>(new SingletonDatabaseFile { FileName = FILE_NAME, SettingSubType = typeof(RateDownloadStatus).Name });
        }

        /// <summary>
        /// Deletes every stored record of this type that has a database ID. Failures are swallowed,
        /// and the reload event is published either way.
        /// </summary>
        public void Clear()
        {
            RateDownloadStatus k = new RateDownloadStatus();
            var provider = _Container.Resolve<ISettingFileProvider>();
            try
            {
                List<DatabaseSettingFile> deleteItems = provider.GetItems(k.GetType().FullName, k.GetType().Name, null, new List<int>(), true);
                if (deleteItems.Count > 0)
                {
                    foreach (DatabaseSettingFile item in deleteItems)
                    {
                        if (item.DatabaseID.HasValue)
                        {
                            provider.Delete(item.DatabaseID.Value);
                        }
                    }
                }
            }
            catch (Exception x)
            {
                // don't want it to kill the backend if it is down for a while
            }
            _EventAggregator.GetEvent<ReloadStatusEvent>().Publish("Saved FSMS Rate Download Status");
        }

        private void Save(RateDownloadStatus k)
        {
            // A null record is saved as an empty history.
            if (k == null)
            {
                k = new RateDownloadStatus();
            }
            var provider = _Container.Resolve<ISettingFileProvider>();
            // The stored record is overwritten in place (or written new when there is none), so
            // the old status stays when the write throws.
            provider.SaveSingletonFile(new SingletonDatabaseSettingFile
            {
                FileName = FILE_NAME,
                ObjectToSerialize = k,
                SettingType = k.GetType().FullName,
                SettingSubType = k.GetType().Name
            });
            _EventAggregator.GetEvent<ReloadStatusEvent>().Publish("Saved FSMS Rate Status");
        }
    }

}
