/*
 * Backs up templates from the resolved template provider, writing one Base64-encoded XML file per
 * template into a folder, and restores templates from such files. Backup and Restore each collect
 * per-item results in a StringBuilder and return that text in a BackupRestoreStatus. Each item is
 * wrapped in its own try/catch, so one bad template or file does not stop the rest. Progress goes
 * to a status dialog through the event aggregator, tagged with the job ID. Backup names its files
 * with FILE_ENDING, and Restore finds them by the same suffix.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Database.BaseDBContext;
using PriraVik.Languages;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.DataProvider.Entities;
using PriraVik.Client.Infrastructure;
using Resources = PriraVik.Languages.Resources;

namespace PELVAVIO.Shipping.DataProvider.BackupRestore
{
	public class TemplateBackuProvider : IBackupRestoreProvider
	{
		IEventAggregator _EventAggregator;
		IUnityContainer _Container;
		ILogger _Logger;
		IUserSecurityPermissions _SecurityRegistry;

		private string _FILE_ENDING = "_PELVAVIOTemplateBackup.fdb";
		public  string FILE_ENDING
		{
			get { return _FILE_ENDING; }
			private set { _FILE_ENDING = value; }
		}
		public TemplateBackuProvider(IEventAggregator eventAggregator, IUnityContainer cntainer, ILogger logger, IUserSecurityPermissions securityRegistry)
		{
			_EventAggregator = eventAggregator;
			_Container = cntainer;
			_Logger = logger;
			_SecurityRegistry = securityRegistry;
		}
		/// <summary>
		/// Publishes a status dialog update carrying the job ID, and does nothing when no event
		/// aggregator was supplied.
		/// </summary>
		private void UpdateStatus(string msg1, string jobid)
		{
			if (_EventAggregator != null)
			{
				StatusUpdateMessage message = new StatusUpdateMessage();
				message.JobGUID = jobid;
				message.Message = msg1;
				_EventAggregator.GetEvent<StatusDialogUpdate>().Publish(message);
			}
		}

		public BackupRestoreStatus Backup(BackupRestoreInformation info)
		{
			BackupRestoreStatus status = new BackupRestoreStatus();
			status.Error = false;
			StringBuilder messages = new System.Text.StringBuilder();
			var templateProvider = _Container.Resolve<ITNTTemplatesProvider>();

			var user = _Container.Resolve<IUser>();
			UpdateStatus(Resources.PELVAVIODatabaseProvider.Searching, info.JobID);
			var etplatesTask = templateProvider.GetAsync();
			var templates = etplatesTask.GetAwaiter().GetResult();
			// A null result or a false Status stops the whole backup with Error set. After this
			// check Error stays false even if single templates fail, and those failures show only
			// in the message text.
			if (templates == null || !templates.Status)
			{
				messages.Append(Resources.PELVAVIODatabaseProvider.NoTemplatesFound + " " + (templates == null ? "" : templates.Message));
				status.Error = true;
				status.Message = messages.ToString();
				return status;
			}
			foreach (var tpinfo in templates.Result)
			{
				try
				{
					// Each listed template is fetched again by its database ID to get the full
					// item. An entry without a DatabaseID throws here and is reported by the catch
					// below.
					var t1 = templateProvider.GetAsync(tpinfo.DatabaseID.Value).GetAwaiter().GetResult();
					var tp = t1.Result; ;
					var dbid = "000";
					if (tp.DatabaseID.HasValue)
						dbid = tp.DatabaseID.Value.ToString();
					// FolderPath is joined without a separator, so it must already end with one.
					// Runs of characters other than ASCII letters, digits and spaces are removed
					// from the name, so ID 7 named "Ground #2" gives "7_Ground 2" followed by
					// FILE_ENDING.
					var path = info.FolderPath + dbid + "_" + Regex.Replace(tp.Name, "[^0-9a-zA-Z ]+", "") + FILE_ENDING;
					if (File.Exists(path))
						File.Delete(path);
					StringBuilder prettyXMLString = new StringBuilder();
					using (StringWriter writer = new StringWriter(prettyXMLString))
					{
						XmlSerializer serializer = new XmlSerializer(tp.GetType());
						// output pretty printed
						serializer.Serialize(writer, tp);

						// The XML is encoded as UTF-8 and then stored as Base64 text, and Restore
						// undoes these steps in reverse order.
						byte[] bytes = Encoding.UTF8.GetBytes(prettyXMLString.ToString());
						var str = Convert.ToBase64String(bytes);

						File.WriteAllText(path, str);
					}
					FileIOSecurity.AdjustReadWriteFile(path); // make sure we can access this file

					messages.Append(Resources.PELVAVIODatabaseProvider.CopiedTemplate + " " + tp.Name).Append(Environment.NewLine);
				}
				catch (Exception e)
				{
					messages.Append(Resources.PELVAVIODatabaseProvider.ErrorCopyingTemplate + " " + tpinfo.Name + " " + e.Message);
				}
			}
			status.Message = messages.ToString(); ;
			return status;
		}

		public BackupRestoreStatus Restore(BackupRestoreInformation info)
		{
			BackupRestoreStatus status = new BackupRestoreStatus();
			status.Error = false;
			StringBuilder messages = new System.Text.StringBuilder();
			var templateProvider = _Container.Resolve<ITNTTemplatesProvider>();

			var user = _Container.Resolve<IUser>();
			// Only files ending in FILE_ENDING are picked up. The Overwrite delete runs once,
			// before any file is read, and only when at least one such file exists, so an empty
			// folder leaves current templates in place.
			var activityFiles = System.IO.Directory.GetFiles(info.FolderPath, "*" + FILE_ENDING).ToArray();
			if (activityFiles.Length > 0)
			{
				if (info.RestoreType == RestoreAppendOverwriteType.Overwrite)
				{
					var task = templateProvider.DeleteAsync();
					var d1 = task.GetAwaiter().GetResult();
				}
			}
			foreach (var file1 in activityFiles)
			{
				try
				{
					UpdateStatus(Resources.PELVAVIODatabaseProvider.ReadingTemplate + " " + Path.GetFileName(file1), info.JobID);
					byte[] bytes = Convert.FromBase64String(System.IO.File.ReadAllText(file1));
					string xmlin = Encoding.UTF8.GetString(bytes);
					using (StringReader r = new StringReader(xmlin))
					using (XmlReader xmlReader = XmlReader.Create(r, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
					{
						// Files are read back as TemplateItem, with DTD processing prohibited and
						// no XML resolver.
						XmlSerializer serializer = new XmlSerializer(typeof(TemplateItem));

						var template = (TemplateItem)serializer.Deserialize(xmlReader);
						// In Append mode a template with the same name is deleted first, so the
						// restored copy takes its place.
						if (info.RestoreType == RestoreAppendOverwriteType.Append)
							templateProvider.DeleteAsync(template.Name).GetAwaiter().GetResult();
						var t1 = templateProvider.InsertAsync(template);
						var templateInserted = t1.GetAwaiter().GetResult();
						if (!templateInserted.Status)
						{
							messages.Append(Resources.PELVAVIODatabaseProvider.ErrorRestoring + " " + template.Name + ": "+ templateInserted.Message).Append(Environment.NewLine);
						}

					}
				}
				catch (Exception e)
				{
					// A read, decode or parse failure skips only this file. Restore never sets
					// Error, so failures appear only in the message text.
					messages.Append(Resources.PELVAVIODatabaseProvider.ErrorRestoringFile + " " + file1 + ": " + e.Message).Append(Environment.NewLine);
				}
			}
			status.Message = messages.ToString();
			return status;
		}
	}
}
