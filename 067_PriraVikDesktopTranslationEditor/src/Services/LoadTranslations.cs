/*
 * Reads every stored SavedTranslation setting row and turns each one back into an object. The
 * class implements ISavedTranslations explicitly, so LoadTranslations can only be called through
 * that interface, which is how the backup and restore providers reach it after resolving it from
 * the Unity container. Each call resolves ISettingFileProvider afresh and asks for rows whose
 * setting type and subtype are both the full name of SavedTranslation. It then deserializes the
 * XML of each row.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.DataHelper.Translation;
using PriraVik.BusinessObjects;
using PriraVik.DataHelper;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Xml.Serialization;
using System.IO;

namespace PriraVik.Desktop.TranslationEditor.GUI.Services
{
    public class LoadTranslations : ISavedTranslations
    {
        /// <summary>
        /// Injected services held for the life of the instance; LoadTranslations uses the container
        /// to resolve the setting provider at call time rather than at construction.
        /// </summary>
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;

        // ====================================================================
        // Passes in common services
        // ====================================================================
        public LoadTranslations(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _Container = container;
            _EventAggregator = eventAggregator;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        // ====================================================================
        // Loads all saved data translations from the setting files
        // ====================================================================
        List<SavedTranslation> ISavedTranslations.LoadTranslations()
        {
            // Result list; it is returned empty when the store holds no matching rows.
            List<SavedTranslation> SavedTranslations = new List<SavedTranslation>();
            try
            {
                // The same full type name serves as both setting type and subtype, so rows written
                // by restore code must use this exact string to be found here.
                String type = typeof(SavedTranslation).FullName.ToString();

                ISettingFileProvider settingProvider = _Container.Resolve<ISettingFileProvider>();

                // The script provider passes these positions as userID, blackList and
                // breakOnError; here they are null, null and true.
                List<DatabaseSettingFile> files = settingProvider.GetItems(type, type, null, null, true);
                foreach (DatabaseSettingFile f in files)
                {
                    // Rows without XML are skipped silently, so they never appear in the result
                    // and nothing that relies on this list can see them.
                    if (f.XML != null)
                    {
                        using (System.IO.StringReader reader = new System.IO.StringReader(f.XML))
                        {
                            // A serializer is built for each row; a malformed row throws out of
                            // the loop.
                            XmlSerializer dumper = new XmlSerializer(typeof(SavedTranslation));
                            SavedTranslation ST = (SavedTranslation)dumper.Deserialize(reader);
                            // The deserialized object is returned with the store DatabaseID
                            // attached, so all of its fields are carried over. DatabaseID comes
                            // from the store row, not from the XML. Backup clears it, so only
                            // this value identifies the row for Delete.
                            ST.DatabaseID = f.DatabaseID;
                            SavedTranslations.Add(ST);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception from resolving, querying or deserializing reaches the caller
                // unchanged, so one bad row fails the whole load and no partial list is returned.
                throw;
            }
            return SavedTranslations;
        }
    }
}
