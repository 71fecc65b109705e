/*
 * Saves all product codes to one file in a backup folder and reads them back. Backup fetches the
 * list from the IProductCodeProvider resolved from the container, serializes it to XML, encodes
 * the UTF-8 bytes as Base64 and writes ProductCode.fdb. Restore decodes the same way and inserts
 * each code again. Before inserting, Overwrite clears all codes and Replace removes those sharing
 * a SolutionID. Both methods return a BackupRestoreStatus whose Message collects one line per
 * outcome.
 */
using PriraVik.BusinessObjects;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.UnityExtensions;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using System.Text;
using System.Xml.Serialization;
using System.IO;

namespace PriraVik.Desktop.Client.BackupRestore
{
    public class ProductCodeBackupRestoreProvider : IBackupRestoreProvider
    {
        /// <summary>
        /// Backup appends this name directly to info.FolderPath, so that path must end with a
        /// separator: "C:\Bk\" gives "C:\Bk\ProductCode.fdb".
        /// </summary>
        private const string ProductCodeFileName = "ProductCode.fdb";

        private IEventAggregator _EventAggregator = null;

        private IUnityContainer _Container = null;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry = null;

        /// <summary>
        /// The product code provider is not taken here; it is resolved from the container on each
        /// Backup or Restore call.
        /// </summary>
        public ProductCodeBackupRestoreProvider(IEventAggregator eventAggregator,
            IUnityContainer cntainer,
            ILogger logger,
            IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventAggregator;
            _Container = cntainer;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        /// <summary>
        /// A failed read returns at once with Error set. A failed write only adds a failure line to
        /// Message and still returns normally.
        /// </summary>
        public BackupRestoreStatus Backup(BackupRestoreInformation info)
        {
            BackupRestoreStatus status = new BackupRestoreStatus();
            status.Error = false;

            StringBuilder result = new StringBuilder();


            // If Get throws, the backup stops with an error and the previous backup file is kept.
            IProductCodeProvider serv = this._Container.Resolve<IProductCodeProvider>();
            List<ProductCodes> srvc = new List<ProductCodes>();
            try
            {
                srvc = serv.Get();
            }
            catch (Exception ce)
            {
                status.Error = true;
                status.Message = "Backup Failure: Product Codes - " + ce.Message + "\n";
                return status;
            }
            status = new BackupRestoreStatus();



            UpdateStatus("Loading Product Codes For Backup", info.JobID);

            try
            {
                string bkfile = info.FolderPath + ProductCodeFileName;

                // Because the old file is deleted first, a failure while serializing or writing
                // leaves no file at this path.
                if (File.Exists(bkfile))
                    File.Delete(bkfile);

                StringBuilder sb = new StringBuilder();
                using (StringWriter writer = new StringWriter(sb))
                {
                    // The serializer is built for the runtime type List<ProductCodes>, which is
                    // the type Restore deserializes with.
                    XmlSerializer xmls = new System.Xml.Serialization.XmlSerializer(srvc.GetType());
                    xmls.Serialize(writer, srvc);
                    // The file holds the Base64 of the XML's UTF-8 bytes, not readable XML, and
                    // Restore reverses both steps.
                    Byte[] bytes = Encoding.UTF8.GetBytes(sb.ToString());
                    string newxml = Convert.ToBase64String(bytes);
                    File.WriteAllText(bkfile, newxml);
                }
                FileIOSecurity.AdjustReadWriteFile(bkfile);
                result.Append("Copied Import: Product Codes").Append("\n");
            }
            catch (Exception ce)
            {
                result.Append("Backup Failure: Product Codes - " + ce.Message).Append("\n");
            }

            status.Message = result.ToString();

            return status;
        }

        /// <summary>
        /// Publishes msg1 on StatusDialogUpdate, tagged with jobid so listeners can match it to
        /// their job. Without an event aggregator it does nothing.
        /// </summary>
        private void UpdateStatus(string msg1, string jobid)
        {
            if (this._EventAggregator != null)
            {
                StatusUpdateMessage msg = new StatusUpdateMessage();
                msg.JobGUID = jobid;
                msg.Message = msg1;
                _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(msg);
            }
        }

        /// <summary>
        /// If the folder is missing, Restore returns a status with an empty Message, and nothing is
        /// deleted or inserted. Exceptions from Get are not caught here.
        /// </summary>
        public BackupRestoreStatus Restore(BackupRestoreInformation info)
        {

            BackupRestoreStatus status = new BackupRestoreStatus();
            status.Error = false;

            StringBuilder result = new StringBuilder();
            List<ProductCodes> src = new List<ProductCodes>();
            IProductCodeProvider serv = this._Container.Resolve<IProductCodeProvider>();

            // Snapshot taken before the restore; Replace matches against this list, not against
            // rows inserted during the loop.
            List<ProductCodes> currency = serv.Get();


            if (Directory.Exists(info.FolderPath))
            {
                string fileName = info.FolderPath + @"\ProductCode.fdb";

                List<ProductCodes> myUsers = new List<ProductCodes>();
                try
                {
                    // A missing file, bad Base64 or bad XML is reported as an error, leaving the
                    // list empty, the stored codes in place and nothing restored.
                    Byte[] bytes = Convert.FromBase64String(File.ReadAllText(fileName));
                    string newxml = Encoding.UTF8.GetString(bytes);
                    using (StringReader reader = new StringReader(newxml))
                    {
                        XmlSerializer xmls = new System.Xml.Serialization.XmlSerializer(myUsers.GetType());
                        myUsers = (List<ProductCodes>)xmls.Deserialize(reader);
                    }
                    // Overwrite clears all codes only once the backup has been read.
                    if (info.RestoreType == RestoreAppendOverwriteType.Overwrite)
                        serv.Delete();
                }
                catch (Exception ce)
                {
                    status.Error = true;
                    result.Append("Restore Failure: Product Codes - " + ce.Message).Append("\n");
                }


                // Delete and Insert run outside the try, so an exception leaves Restore with the
                // earlier codes already written.
                foreach (var code in myUsers)
                {
                    // For example, if the snapshot holds two codes with this SolutionID, both are
                    // deleted by DatabaseID and then this code is inserted. Other restore types
                    // delete nothing here.
                    if (info.RestoreType == RestoreAppendOverwriteType.Replace)
                    {
                        foreach (ProductCodes exists in currency.Where(k => k.SolutionID == code.SolutionID))
                        {
                            serv.Delete((int)exists.DatabaseID);
                        }
                    }

                    // The inserted row gets the current time, not the CreateDate stored in the
                    // backup.
                    code.CreateDate = DateTime.Now;
                    serv.Insert(code);
                    result.Append("Restored Product Code: " + code.ModuleName).Append("\n");
                }

            }
            status.Message = result.ToString();

            return status;
        }
    }
}
