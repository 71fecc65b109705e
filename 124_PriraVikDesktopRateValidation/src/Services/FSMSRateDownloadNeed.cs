/*
 * Keeps a stored list of pending rate downloads, one entry per meter and download type, as a
 * single settings record read and written through the settings file provider. AddFSMSDownloadNeed
 * builds an entry from a rate status and hands it to UpdateNeeds, which fills in the download type
 * from the service type, skips duplicates and saves. Remove deletes matching entries. Each change
 * loads the whole list, edits it in memory and writes the whole list back. Get returns the stored
 * list, or an empty one on error; Clear deletes the stored records of this type; SaveToFile writes
 * the list to disk as XML.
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
using PriraVik.Rating.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Desktop.RateValidation.Services
{
    public class FSMSRateDownloadNeed : IFSMSRateDownloadNeed
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        IServiceLogger _ServiceLogger;

        /// <summary>
        /// Record name used to look up and save the single list; Load checks for a record with this
        /// name before reading it.
        /// </summary>
        public const string FILE_NAME = "FSMSDownloadNeeds.xml";
        public const string SUB_TYPE = "RVA";

        /// <summary>
        /// SetModuleName is called on the resolved logger at once, so the container must supply a
        /// logger here.
        /// </summary>
        public FSMSRateDownloadNeed(IUnityContainer c)
        {
            _Container = c;
            _EventAggregator = c.Resolve<IEventAggregator>();
            _ServiceLogger = c.Resolve<IServiceLogger>();
            _ServiceLogger.SetModuleName("FSMSRateDownload");
        }

        private void LogServiceMessage(string m)
        {
            if (_ServiceLogger != null)
            {
                _ServiceLogger.Log(m);
            }
            else
            {
                Console.WriteLine(m);
            }
        }


        /// <summary>
        /// For each given item, removes the stored entry with the same meter and download type,
        /// then saves once. A null list returns before anything is loaded, and an item with no
        /// stored match is skipped. Errors from loading or saving are logged and not thrown, so the
        /// caller gets no signal that the removal failed.
        /// </summary>
        public void Remove(List<FSMSDownloadItem> i)
        {
            try
            {
                if (i == null) { return; }
                RateDownloadNeeds n = Load();
                ISettingFileProvider p = _Container.Resolve<ISettingFileProvider>();
                foreach (FSMSDownloadItem toRemove in i)
                {


                    // UpdateNeeds never stores two entries with the same meter and type, so
                    // removing the first match clears that key.
                    if (n.DownloadItems.Count(k => k.FSMSMeter == toRemove.FSMSMeter && k.DownloadType == toRemove.DownloadType) > 0)
                    {
                        FSMSDownloadItem ex = n.DownloadItems.FirstOrDefault(k => k.FSMSMeter == toRemove.FSMSMeter && k.DownloadType == toRemove.DownloadType);
                        n.DownloadItems.Remove(ex);

                    }
                }
                // Runs even when nothing matched, so every call with a non-null list rewrites the
                // record.
                Save(n);
            }
            catch (Exception e)
            {
                _ServiceLogger.Log("Error: " + e.Message + Environment.NewLine + "Method: " + System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

        }

        /// <summary>
        /// A null status adds nothing. The new item's download type stays NONE, so UpdateNeeds
        /// derives it from serviceType. Errors are logged, not thrown.
        /// </summary>
        public void AddFSMSDownloadNeed(FSMSRateStatusItem rateStatus, string serviceType, string senderName)
        {
            try
            {
                if (rateStatus != null)
                {
                    FSMSDownloadItem d = new FSMSDownloadItem();
                    d.FSMSMeter = rateStatus.FSMSMeter;
                    d.AccountNumber = rateStatus.AccountNumber;
                    d.SenderName = senderName;
                    d.ServiceType = serviceType;
                    d.TimeStamp = DateTime.Now;
                    d.Status = rateStatus.Status;
                    UpdateNeeds(d);
                }
            }
            catch (Exception e)
            {
                _ServiceLogger.Log("Error: " + e.Message + Environment.NewLine + "Method: " + System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

        }
        /// <summary>
        /// Returns the simple type name of RateDownloadNeeds.
        /// </summary>
        public string SettingType
        {
            get
            {

                return typeof(RateDownloadNeeds).Name;
            }
        }
        /// <summary>
        /// Appends the item and saves unless an entry of the same download type already exists for
        /// the same meter. If the type's name contains LIST, one entry of that type covers every
        /// meter. A null item throws into the local catch and is only logged. The caller's item is
        /// changed in place when its type is NONE.
        /// </summary>
        public void UpdateNeeds(FSMSDownloadItem item)
        {
            try
            {
                if (item == null)
                {
                    throw new Exception("Cannot add NULL FSMS Download Item.");
                }
                RateDownloadNeeds n = Load();
                ISettingFileProvider p = _Container.Resolve<ISettingFileProvider>();
                // Example: ServiceType "HomeDelivery" with type NONE becomes
                // RatesGroundEarnedDiscounts here. The duplicate check below then compares that
                // derived type.
                if (item.DownloadType == DownloadType.NONE)
                {
                    item.DownloadType = GetRateType(item.ServiceType);
                }
                foreach (var v in n.DownloadItems)
                {
                    if (v.DownloadType == item.DownloadType)
                    {
                        // Example: meters A and B with the same non-list type are both stored.
                        // With a type whose upper-cased name contains LIST, only A is stored.
                        if (v.FSMSMeter == item.FSMSMeter || v.DownloadType.ToString().ToUpper().Contains("LIST") )
                        {
                            // Returning here skips Save, so a duplicate leaves the stored record
                            // untouched.
                            return;
                        }
                    }
                }
                
                n.DownloadItems.Add(item);
                Save(n);
            }
            catch (Exception e)
            {
                _ServiceLogger.Log("Error: " + e.Message + Environment.NewLine + "Method: " + System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

        }

        /// <summary>
        /// Maps a service type name to a download type. If TryParse fails, for example on null or
        /// an unknown name, svc keeps the enum's zero value, and the switch handles that value like
        /// any other. TryParse is case-sensitive in this overload and also accepts numeric strings.
        /// </summary>
        private DownloadType GetRateType(string service)
        {

            DownloadType r = DownloadType.NONE;
            ServiceType svc;

            Enum.TryParse<ServiceType>(service, out svc);
            switch (svc)
            {

                case ServiceType.HomeDelivery:
                case ServiceType.SMART_POST:
                    r = DownloadType.RatesGroundEarnedDiscounts;
                    break;
                case ServiceType.InternationalEconomy:
                case ServiceType.InternationalFirst:
                case ServiceType.PriraVikInternationalPriority:
                case ServiceType.InternationalPriorityFreight:
                case ServiceType.InternationalPriorityExpress:
                    r = DownloadType.RatesExpressInt;
                    break;
                case ServiceType.SmartPostBoundPrintedMatter:
                case ServiceType.SmartPostParcelPost:
                case ServiceType.SmartPostMedia:
                case ServiceType.SmartPostParcelSelect:
                    r = DownloadType.RatesSmartPost;
                    break;
                // Any service not listed above is treated as domestic express, including the zero
                // value left by a failed parse unless that value is one of the listed cases.
                default:
                    r = DownloadType.RatesExpressDomestic;
                    break;

            }

            return r;
        }

        /// <summary>
        /// The stored list is overwritten in place (or written new when there is none), so it
        /// stays when the write throws. A null list is stored as an empty one. Exceptions here
        /// reach the caller's catch.
        /// </summary>
        private void Save(RateDownloadNeeds k)
        {
            if (k == null)
            {
                k = new RateDownloadNeeds();
            }
            ISettingFileProvider p = _Container.Resolve<ISettingFileProvider>();
            // SettingType gets the full type name and SettingSubType the simple name. Load and
            // Clear look records up by the same pair.
            p.SaveSingletonFile(
                new SingletonDatabaseSettingFile
                {
                    FileName = FILE_NAME,
                    ObjectToSerialize = k,
                    SettingType = k.GetType().FullName,
                    SettingSubType = k.GetType().Name
                }
            );
        }

        /// <summary>
        /// Deletes every stored record that matches the RateDownloadNeeds type pair, not only the
        /// one named FILE_NAME. Records without a database ID are skipped. Errors are logged and no
        /// event is published.
        /// </summary>
        public void Clear()
        {
            RateDownloadNeeds k = new RateDownloadNeeds();
            ISettingFileProvider p = _Container.Resolve<ISettingFileProvider>();
            try
            {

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
            catch (Exception e)
            {
                _ServiceLogger.Log("Error: " + e.Message + Environment.NewLine + "Method: " + System.Reflection.MethodBase.GetCurrentMethod().Name);
            }

        }




        /// <summary>
        /// Unlike Load, reads without first checking that the record exists. If the read throws,
        /// the error is logged and the empty list created at the start is returned.
        /// </summary>
        public RateDownloadNeeds Get()
        {
            RateDownloadNeeds n = new RateDownloadNeeds();
            try
            {
                n = _Container.Resolve<ISettingFileProvider>().GetSingletonFile<RateDownloadNeeds>(
                           new SingletonDatabaseFile()
                           {
                               FileName = FILE_NAME,
                               GroupID = null,
                               UserID = null,
                               SettingSubType = n.GetType().Name
                           }
                       );

            }
            catch (Exception e)
            {
                _ServiceLogger.Log("Error: " + e.Message + Environment.NewLine + "Method: " + System.Reflection.MethodBase.GetCurrentMethod().Name);
            }
            return n;
        }

        /// <summary>
        /// Reads the stored list and lets lookup errors reach the caller, so a failed read is
        /// never saved back as an empty list.
        /// </summary>
        private RateDownloadNeeds Load()
        {
            ISettingFileProvider p = _Container.Resolve<ISettingFileProvider>();
            // Nothing stored yet (the first save) starts from an empty list.
            if (p.GetItemNames(typeof(RateDownloadNeeds).FullName, typeof(RateDownloadNeeds).Name, null, new List<int>(), true).Count(k => k.Name == FILE_NAME) == 0)
            {
                return new RateDownloadNeeds();
            }
            return p.GetSingletonFile<RateDownloadNeeds>(
                       new SingletonDatabaseFile()
                       {
                           FileName = FILE_NAME,
                           GroupID = null,
                           UserID = null,
                           SettingSubType = typeof(RateDownloadNeeds).Name
                       }
                   );
        }

        /// <summary>
        /// Writes the result of Get, so a failed read yields an XML file with an empty list, not an
        /// error. Serialization errors are not caught, and they happen after any existing file at
        /// the path has been deleted.
        /// </summary>
        public void SaveToFile(string path)
        {
            RateDownloadNeeds n = Get();

            // delete the file if it exists.
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            using (StreamWriter p = new StreamWriter(path))
            {
                XmlSerializer xp = new XmlSerializer(n.GetType());
                xp.Serialize(p, n);

            }


        }
    }

    /// <summary>
    /// Serializable list entry. XmlSerializer runs the parameterless constructor first, so any
    /// element missing from stored XML keeps the default set there.
    /// </summary>
    [Serializable]
    public class FSMSDownloadItem
    {
        public string ServiceType { get; set; }
        public DownloadType DownloadType { get; set; }
        public string AccountNumber { get; set; }
        public string FSMSMeter { get; set; }
        public string SenderName { get; set; }
        public DateTime TimeStamp { get; set; }
        public FSMSStatus Status { get; set; }

        public FSMSDownloadItem()
        {
            ServiceType = "";
            // NONE marks the type as not yet chosen; UpdateNeeds derives it from ServiceType.
            DownloadType = DownloadType.NONE;
            AccountNumber = "";
            FSMSMeter = "";
            // Time of creation; AddFSMSDownloadNeed sets it again explicitly.
            TimeStamp = DateTime.Now;
            Status = FSMSStatus.None;
            SenderName = "";
        }
    }


}
