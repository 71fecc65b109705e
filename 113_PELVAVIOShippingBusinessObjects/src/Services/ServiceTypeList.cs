/*
 * Persists three lists as singleton files through ISettingFileProvider: the service offerings, the
 * blocked offerings, and the blocked special services. Each list is wrapped in a holder class
 * whose runtime type name also tags the stored record. Each async save first deletes stored items
 * that match the holder's type name and sub-type, then writes a new singleton file. Reads fetch
 * the file on a thread-pool task and return the holder's Services list. The synchronous methods
 * block on the async ones with GetAwaiter().GetResult(), which rethrows the original exception
 * rather than an AggregateException.
 */
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using SpecialServiceTypes = PELVAVIO.Shipping.BusinessObjects.Enums.SpecialServiceTypes;
using PELVAVIO.Shipping.BusinessObjects.Events;
using PriraVik.BusinessObjects;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public class ServiceTypeList : IServiceTypeList
    {
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IEventAggregator _EventAggregator;

        public ServiceTypeList(IUnityContainer container, ILogger logger, IEventAggregator eventAggregator)
        {
            _Container = container;
            _Logger = logger;
            _EventAggregator = eventAggregator;
        }
        /// <summary>
        /// File name of the main offerings list.
        /// </summary>
        public const string FileName = "PELVAVIOServiceTypeList";
        /// <summary>
        /// File names of the two blocked lists. The offerings and special-service lists are kept in
        /// separate files.
        /// </summary>
        private string blockedServiceFileName = "PELVAVIO_BLOCKED_SERVICES";
        private string blockeSpecialServiceFileName = "PELVAVIO_BLOCKED_SPECIAL";
        /// <summary>
        /// Blocks the calling thread until the read finishes.
        /// </summary>
        public List<PELVAVIOServiceOfferings> Get()
        {
            return GetAsync().GetAwaiter().GetResult();
        }
        public void Save(List<PELVAVIOServiceOfferings> l)
        {
            SaveAsync(l).GetAwaiter().GetResult();

        }
        public List<PELVAVIOServiceOfferings> GetBlocked()
        {
            return GetBlockedAsync().GetAwaiter().GetResult();
        }
        public void SaveBlocked(List<PELVAVIOServiceOfferings> l)
        {
            SaveBlockedAsync(l).GetAwaiter().GetResult();

        }

        /// <summary>
        /// The initial holder only supplies its type name for SettingSubType, and the await
        /// replaces it with whatever GetSingletonFile returns. There is no try here, so provider
        /// errors reach the caller.
        /// </summary>
        public async Task<List<PELVAVIOServiceOfferings>> GetBlockedAsync()
        {
            PELVAVIOBlockedServies toSave = new PELVAVIOBlockedServies();
            var _SettingsDatabase = _Container.Resolve<ISettingFileProvider>();
            toSave = await Task.Run(() =>
            {
                return _SettingsDatabase.GetSingletonFile<PELVAVIOBlockedServies>(new SingletonDatabaseFile()
                {
                    FileName = blockedServiceFileName,
                    GroupID = null,
                    UserID = null,
                    SettingSubType = toSave.GetType().Name
                });
            });

            return toSave.Services;
        }

        /// <summary>
        /// Lookup and deletion errors are swallowed, so the save still proceeds. SaveSingletonFile
        /// sits outside that try, so a failed save reaches the caller and, through GetResult, the
        /// synchronous SaveBlocked.
        /// </summary>
        public async Task SaveBlockedAsync(List<PELVAVIOServiceOfferings> l)
        {
            // GetType() returns the runtime type PELVAVIOBlockedServies, not its base
            // PELVAVIOServices, so these records carry their own type name.
            PELVAVIOBlockedServies toSave = new PELVAVIOBlockedServies();
            toSave.Services = l;
            await Task.Run(() =>
            {


                var _SettingsDatabase = _Container.Resolve<ISettingFileProvider>();
                try
                {
                    var items = _SettingsDatabase.GetItems(toSave.GetType().FullName, toSave.GetType().Name, null, new List<int>(), true);
                    if (items.Count > 0)
                    {
                        foreach (var item in items)
                        {
                            // Only items with a DatabaseID can be deleted by id; the others are
                            // skipped.
                            if (item.DatabaseID != null)
                            {
                                _SettingsDatabase.Delete((int)item.DatabaseID);
                            }
                        }
                    }
                }
                catch (Exception) { }
                _SettingsDatabase.SaveSingletonFile(new SingletonDatabaseSettingFile()
                {
                    FileName = blockedServiceFileName,
                    ObjectToSerialize = toSave,
                    SettingType = toSave.GetType().FullName,
                    SettingSubType = toSave.GetType().Name,
                });
            });
        }

        /// <summary>
        /// Blocks until the async read finishes. A failed read yields an empty list rather than an
        /// exception.
        /// </summary>
        public List<SpecialServiceTypes> GetBlockedSpecialServices()
        {
            return GetBlockedSpecialServicesAsync().GetAwaiter().GetResult();
        }
        /// <summary>
        /// This overload is chosen by element type. A List&lt;SpecialServiceTypes&gt; goes to the
        /// special-services file, and a List&lt;PELVAVIOServiceOfferings&gt; goes to the
        /// blocked-services file.
        /// </summary>
        public void SaveBlocked(List<SpecialServiceTypes> l)
        {
            SaveBlockedAsync(l).GetAwaiter().GetResult();

        }

        /// <summary>
        /// Resolving the provider and reading the file both sit in the try. On any failure the
        /// method returns the empty list from the initial holder.
        /// </summary>
        public async Task<List<SpecialServiceTypes>> GetBlockedSpecialServicesAsync()
        {
            PELVAVIOBlockedSpecialServices toSave = new PELVAVIOBlockedSpecialServices();

            try
            {

                var _SettingsDatabase = _Container.Resolve<ISettingFileProvider>();
                toSave = await Task.Run(() =>
                {
                    return _SettingsDatabase.GetSingletonFile<PELVAVIOBlockedSpecialServices>(new SingletonDatabaseFile()
                    {
                        FileName = blockeSpecialServiceFileName,
                        GroupID = null,
                        UserID = null,
                        SettingSubType = toSave.GetType().Name
                    });
                });
            }
            catch (Exception) { }


            return toSave.Services;
        }

        /// <summary>
        /// Follows the same delete-then-save order as the offerings overload, using the
        /// special-services file name and holder type.
        /// </summary>
        public async Task SaveBlockedAsync(List<SpecialServiceTypes> l)
        {
            PELVAVIOBlockedSpecialServices toSave = new PELVAVIOBlockedSpecialServices();
            toSave.Services = l;
            await Task.Run(() =>
            {


                var _SettingsDatabase = _Container.Resolve<ISettingFileProvider>();
                try
                {
                    var items = _SettingsDatabase.GetItems(toSave.GetType().FullName, toSave.GetType().Name, null, new List<int>(), true);
                    if (items.Count > 0)
                    {
                        foreach (var item in items)
                        {
                            if (item.DatabaseID != null)
                            {
                                _SettingsDatabase.Delete((int)item.DatabaseID);
                            }
                        }
                    }
                }
                catch (Exception) { }
                _SettingsDatabase.SaveSingletonFile(new SingletonDatabaseSettingFile()
                {
                    FileName = blockeSpecialServiceFileName,
                    ObjectToSerialize = toSave,
                    SettingType = toSave.GetType().FullName,
                    SettingSubType = toSave.GetType().Name,
                });
            });
        }

        /// <summary>
        /// Reads the main offerings list. The provider is resolved on the caller's thread, and only
        /// the file read runs on the thread pool.
        /// </summary>
        public async Task<List<PELVAVIOServiceOfferings>> GetAsync()
        {
            PELVAVIOServices toSave = new PELVAVIOServices();
            var _SettingsDatabase = _Container.Resolve<ISettingFileProvider>();
            toSave = await Task.Run(() =>
            {
                return _SettingsDatabase.GetSingletonFile<PELVAVIOServices>(new SingletonDatabaseFile()
                {
                    FileName = FileName,
                    GroupID = null,
                    UserID = null,
                    SettingSubType = toSave.GetType().Name
                });
            });

            return toSave.Services;
        }

        /// <summary>
        /// Deletes earlier records of PELVAVIOServices, then saves the new list under FileName.
        /// Deletion errors are ignored and save errors propagate.
        /// </summary>
        public async Task SaveAsync(List<PELVAVIOServiceOfferings> l)
        {
            PELVAVIOServices toSave = new PELVAVIOServices();
            toSave.Services = l;
            var _SettingsDatabase = _Container.Resolve<ISettingFileProvider>();
            await Task.Run(() =>
            {


                try
                {
                    var items = _SettingsDatabase.GetItems(toSave.GetType().FullName, toSave.GetType().Name, null, new List<int>(), true);
                    if (items.Count > 0)
                    {
                        foreach (var item in items)
                        {
                            if (item.DatabaseID != null)
                            {
                                _SettingsDatabase.Delete((int)item.DatabaseID);
                            }
                        }
                    }
                }
                catch (Exception) { }
                _SettingsDatabase.SaveSingletonFile(new SingletonDatabaseSettingFile()
                {
                    FileName = FileName,
                    ObjectToSerialize = toSave,
                    SettingType = toSave.GetType().FullName,
                    SettingSubType = toSave.GetType().Name,
                });
            });
        }
    }

    /// <summary>
    /// Holder serialized as the file's object. The constructor gives a new holder an empty list, so
    /// its Services starts non-null.
    /// </summary>
    public class PELVAVIOServices
    {
        public List<PELVAVIOServiceOfferings> Services { get; set; }

        public PELVAVIOServices()
        {
            Services = new List<PELVAVIOServiceOfferings>();
        }
    }
    /// <summary>
    /// Adds no members. Its own type name goes into SettingType and SettingSubType, which differ
    /// from those of PELVAVIOServices.
    /// </summary>
    public class PELVAVIOBlockedServies: PELVAVIOServices
    {
    }
    /// <summary>
    /// Holder for the blocked special-service list, which also starts with an empty list.
    /// </summary>
    public class PELVAVIOBlockedSpecialServices
    {
        public List<SpecialServiceTypes> Services { get; set; }

        public PELVAVIOBlockedSpecialServices()
        {
            Services = new List<SpecialServiceTypes>();
        }
    }
}
