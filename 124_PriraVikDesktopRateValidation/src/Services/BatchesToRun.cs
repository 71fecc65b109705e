/*
 * Loads and saves the RVA settings, which hold the batch numbers to run, as one named record
 * through the setting file provider from the Unity container. Get and Save use the same file name
 * and subtype (the class name), so Get reads back whatever Save last wrote.
 */
namespace PriraVik.Desktop.RateValidation.Services
{
    using PriraVik.BusinessObjects;
    using PriraVik.Client.Infrastructure.DataProviders;
    using Unity;
    using System;
    using System.Collections.Generic;

    public class BatchesToRun : IRVASettings
    {
        public const string FILE_NAME = "rvaBatches.xml";
        public const string SUB_TYPE = "RVA";

        public string SettingType => typeof(RVASettings).Name;
        private IUnityContainer _container;

        public BatchesToRun(IUnityContainer c)
        {
            _container = c;
        }

        public RVASettings Get()
        {
            RVASettings newSetting = new RVASettings();
            try
            {
                // Any failure in resolving the provider or reading the record is swallowed, and
                // the empty settings created above are returned.
                newSetting = _container.Resolve<ISettingFileProvider>().GetSingletonFile<RVASettings>(new SingletonDatabaseFile { FileName = FILE_NAME, SettingSubType = newSetting.GetType().Name });
            }
            catch (Exception x)
            {
            }
            return newSetting;
        }

        public void Save(RVASettings k)
        {
            // A null argument is stored as empty settings instead of being rejected.
            if (k == null)
            {
                k = new RVASettings();
            }
            var provider = _container.Resolve<ISettingFileProvider>();
            provider.SaveSingletonFile(new SingletonDatabaseSettingFile
            {
                FileName = FILE_NAME,
                ObjectToSerialize = k,
                SettingType = k.GetType().FullName,
                SettingSubType = k.GetType().Name
            });
        }
    }
}
