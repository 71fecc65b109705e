/*
 * Lets the user pick a module repository, from the HTTP repository list or one of two offline
 * entries added to it, and starts a module update from it. Download rewrites the module catalog
 * settings so the chosen repository is the only and default one, forces an update check, edits the
 * image catalog, clears cached catalog XML files and opens a module update popup found by type
 * name. A separate command first opens the backup popup with a pre-update name. On the exit
 * notification a provider settings file is deleted.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Client.Events;
using PriraVik.Desktop.Client.Models;
using PriraVik.Desktop.Client.Views;
using Microsoft.Practices.Prism.Events;
using CommonServiceLocator;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Input;

namespace PriraVik.Desktop.Client.ViewModels
{
	public class BetaUpdatePopupViewModel : PriraVik.Client.Infrastructure.PopupViewModelBase, PriraVik.Desktop.Client.ViewModels.IBetaUpdatePopupViewModel
	{

		private IEventAggregator _EventAggregator;
		private IUnityContainer _Container;
		private PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _Logger;
		private PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions _SecurityRegistry;

		public BetaUpdatePopupViewModel(IBetaUpdatePopupView view,
																	IEventAggregator eventaggregator,
																	IUnityContainer container,
																	PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger,
																	PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions securityRegistry)
			: base(view, container, "Demand Updates", "Shell", "DownloadBetaUpdates", PriraVik.Client.Infrastructure.PopupWindowState.Normal)
		{
			_EventAggregator = eventaggregator;
			_Container = container;
			_Logger = logger;
			_SecurityRegistry = securityRegistry;

			_URLS = PriraVik.Client.Infrastructure.ModuleRepository.HTTPRepositoryList.Items;
			// Selected is null if no item has this URL. Download then rejects the request until
			// another item is chosen.
			Selected = URLS.FirstOrDefault(k => k.URL == "https://toolbox-test.example/Toolbox/");
			// First throws when no item name contains "BETA", which fails construction. Both
			// entries go right after that item; the second insert pushes the first one down, so
			// the order is the beta item, "Offline Zip File", then "Offline Media (USB/CD/HD)".
			int idx = URLS.IndexOf(URLS.First(k => k.Name.ToUpper().Contains("BETA")));
			URLS.Insert(idx + 1, new HTTPRepositoryItem() { Name = _OfflineName, URL = _OfflineName });
			URLS.Insert(idx + 1, new HTTPRepositoryItem() { Name = _ZipFile, URL = _ZipFile });
			// PlaceInProd runs on each ExitApplicationNotification for as long as the subscription
			// lasts.
			_EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.ExitApplicationNotification>().Subscribe(PlaceInProd);
			_Dispatcher = _Container.Resolve<IDispatcher>();
			_Commands = _Container.Resolve<IApplicationCommands>();
		}

		private List<HTTPRepositoryItem> _URLS;
		public List<HTTPRepositoryItem> URLS
		{
			get
			{
				return _URLS;
			}
			set
			{
				_URLS = value;
				// Inside the setter GetCurrentMethod returns "set_URLS". Dropping the first four
				// characters yields "URLS" for the notification; the Selected setter yields
				// "Selected" the same way.
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		private HTTPRepositoryItem _Selected;
		public HTTPRepositoryItem Selected
		{
			get
			{
				return _Selected;
			}
			set
			{
				_Selected = value;
				OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
			}
		}

		#region Commands
		private IDispatcher _Dispatcher;
		/// <summary>
		/// Field initializers run before the constructor body, so both names are set when the
		/// constructor inserts them. Each entry uses the same text as Name and URL, and Download
		/// tells them apart by Name.
		/// </summary>
		private string _OfflineName = "Offline Media (USB/CD/HD)";
		private string _ZipFile = "Offline Zip File";

		private IApplicationCommands _Commands;
		private RelayCommand _CreateBackupCommand;
		public ICommand CreateBackupCommand
		{
			get
			{
				if (_CreateBackupCommand == null)
				{
					_CreateBackupCommand = new RelayCommand((param) =>
					{
						// The backup view model is resolved from the container and shown through
						// OpenPopupWindow. The backup itself starts only from that popup's own
						// command.
						BackupToolboxFolderPopupViewModel vm = _Container.Resolve<BackupToolboxFolderPopupViewModel>();
						// Example: a selected "Beta" gives "PreUpdate_Beta_<yyyyMMdd>_<HHmm>".
						// Since that name already holds today's date, Backup adds no second date
						// to the ZIP name; a null Selected gives "PreUpdate__<yyyyMMdd>_<HHmm>".
						vm.BackupName = "PreUpdate_" + (Selected == null ? "" : Selected.Name) + DateTime.Now.ToString("_yyyyMMdd_HHmm");
						_EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.OpenPopupWindow>().Publish(vm);
					}, (param) => true);
				}

				return _CreateBackupCommand;
			}

		}

		private RelayCommand _DownloadUpdatesCommand;
		public ICommand DownloadUpdatesCommand
		{
			get
			{
				if (_DownloadUpdatesCommand == null)
				{
					_DownloadUpdatesCommand = new RelayCommand((param) =>
					{
						try
						{
							Download();
						}
						catch (Exception ex)
						{
							// Only thrown errors reach this message. Cancelled dialogs and an
							// invalid offline folder return from Download quietly or with their
							// own message.
							_Commands.DisplayMessage("Error", ex.Message);
						}
					}, (param) => true);
				}

				return _DownloadUpdatesCommand;
			}
		}
		#endregion

		/// <summary>
		/// The entry decides the provider and path. An HTTP entry uses HTTPRepository with its URL,
		/// the offline media entry uses FolderRepository with a picked folder, and the zip entry
		/// uses ZipFileRepository with a picked file.
		/// </summary>
		private void Download()
		{
			if (Selected == null || string.IsNullOrEmpty(Selected.URL)) throw new Exception("Toolbox repository URL is empty.  Please select another repository.");
			PriraVik.Client.Infrastructure.Settings.ModuleCatalogSettings ocs = new PriraVik.Client.Infrastructure.Settings.ModuleCatalogSettings(null, _Container);
			ocs.Load();
			string description = Selected.Name;
			string modulePath = Selected.URL;
			PriraVik.Client.Infrastructure.ModuleRepository.ModuleRepositorySettingItem msrItem = null;
			Type providerType = typeof(HTTPRepository);

			if (description == _OfflineName)
			{
				providerType = (typeof(FolderRepository));
				FolderBrowserDialog folderDialog = new FolderBrowserDialog();
				folderDialog.Description = "Select Toolbox Repository Folder";
				folderDialog.RootFolder = Environment.SpecialFolder.MyComputer;
				if (folderDialog.ShowDialog() == DialogResult.OK)
				{
					// The folder is accepted only if it contains Modules\ModuleCatalog.zip. The
					// stored path is then the folder itself with a trailing backslash, not the
					// zip.
					string finalPath = folderDialog.SelectedPath + @"\Modules\ModuleCatalog.zip";

					if (System.IO.File.Exists(finalPath))
					{
						modulePath = folderDialog.SelectedPath + @"\";
					}
					else
					{
						_Commands.DisplayMessage("Invalid Path", "Invalid Toolbox catalog path.  The folder does not contain: " + finalPath);
						return;
					}
				}
				else return;

			}
			else if (description == _ZipFile)
			{
				using (OpenFileDialog openDialog = new OpenFileDialog())
				{
					providerType = (typeof(ZipFileRepository));
					openDialog.Title = "Select Toolbox Repository Catalog";
					openDialog.Filter = "zip files (*.zip)|*.zip|All files (*.*)|*.*";
					openDialog.Multiselect = false;
					if (openDialog.ShowDialog() == DialogResult.OK)
					{
						modulePath = openDialog.FileName;
					}
					else return;
				}
			}
			// The new item replaces all configured repositories and becomes both default provider
			// keys. Updates are set to install without a prompt.
			msrItem = new PriraVik.Client.Infrastructure.ModuleRepository.ModuleRepositorySettingItem(_EventAggregator, _Container, providerType);
			msrItem.Description = description;
			msrItem.ModulePath = modulePath;
			ocs.Load();
			ocs.UpdateWithoutPrompt = true;
			ocs.DoNotInstallUpdates = false;
			ocs.DefaultProviderKey = msrItem.UniqueID;
			ocs.DefaultShellProviderKey = msrItem.UniqueID;
			var items = new List<PriraVik.Client.Infrastructure.ModuleRepository.ModuleRepositorySettingItem>();
			items.Add(msrItem.GetItem());
			ocs.Repositories = items;
			ocs.Save();

			_EventAggregator.GetEvent<OnlineCatalogListSavedEvent>().Publish("Saved online catalogs");

			PriraVik.Client.Infrastructure.Services.UpdateTimeStatus uts = new PriraVik.Client.Infrastructure.Services.UpdateTimeStatus();
			uts.ForceUpdateWithDialog();

			// Drops Import.jpg entries from the image catalog, then deletes the top-level XML
			// files in the online catalog folder before the update popup opens.
			MakeItDownloadSomethingSmall();
			CleanFolder(PriraVik.Client.Infrastructure.Paths.OnlineCatalogPath);
			string popupType = "PriraVik.Desktop.ModuleManager.ViewModels.ShellModuleUpdatePopupViewModel";
			// The popup type is looked up by its full name. The resolved instance is cast to
			// PopupViewModelBase so its Caption can be set before publishing.
			Type t = GetTypes.ReturnType(popupType);
			var vm = (PopupViewModelBase)_Container.Resolve(t);
			vm.Caption = "Downloading updates from: " + description;
			_EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.OpenPopupWindow>().Publish(vm);

		}

		/// <summary>
		/// Deletes only top-level files whose name ends in ".XML" in any case. A missing folder is
		/// left alone.
		/// </summary>
		private void CleanFolder(string folder)
		{
			if (!System.IO.Directory.Exists(folder))
			{
				return;
			}
			foreach (string file in System.IO.Directory.GetFiles(folder))
			{
				if (file.ToUpper().EndsWith(".XML")) TryDelete(file);
			}
		}

		/// <summary>
		/// Creates the Images folder if needed, but acts only when ImageCatalog.xml exists there.
		/// It reads the list, removes every item whose FileName is "Import.jpg" and writes the list
		/// back. A read failure is ignored and leaves the list empty, which the rewrite then
		/// stores; write failures are ignored as well.
		/// </summary>
		private void MakeItDownloadSomethingSmall()
		{
			string settingsFolderPath = PriraVik.Client.Infrastructure.Paths.SettingsPath;
			string path = settingsFolderPath + @"\Images\";
			if (!System.IO.Directory.Exists(path)) System.IO.Directory.CreateDirectory(path);
			string settingsPath = path + "ImageCatalog.xml";
			System.Collections.Generic.List<PriraVik.Client.Infrastructure.ModuleRepository.OnlineImageItem> items =
					new System.Collections.Generic.List<PriraVik.Client.Infrastructure.ModuleRepository.OnlineImageItem>();
			if (System.IO.File.Exists(settingsPath))
			{
				try
				{
					using (System.IO.StreamReader reader = new System.IO.StreamReader(settingsPath))
					{
						System.Xml.Serialization.XmlSerializer xSerializer = new
								System.Xml.Serialization.XmlSerializer(items.GetType());
						items = (System.Collections.Generic.List<PriraVik.Client.Infrastructure.ModuleRepository.OnlineImageItem>)xSerializer.Deserialize(reader);
					}
				}
				catch (Exception ex) { }

				if (items.Count(k => k.FileName == "Import.jpg") > 0)
				{
					items.RemoveAll(k => k.FileName == "Import.jpg");
				}
				try
				{
					using (System.IO.StreamWriter writer = new System.IO.StreamWriter(settingsPath))
					{
						System.Xml.Serialization.XmlSerializer xSerializer = new
								System.Xml.Serialization.XmlSerializer(items.GetType());
						xSerializer.Serialize(writer, items);
					}
				}
				catch (Exception ex) { }
			}
		}
		private void TryDelete(string file)
		{
			try
			{
				if (System.IO.File.Exists(file)) System.IO.File.Delete(file);
			}
			catch (Exception ex) { }
		}
		/// <summary>
		/// The settings path and file name are joined without a separator, so the file is found
		/// only when SettingsPath ends in one. Any delete failure is ignored.
		/// </summary>
		private void PlaceInProd(string s)
		{
			string settingsFolderPath = PriraVik.Client.Infrastructure.Paths.SettingsPath;
			string settingsPath = settingsFolderPath + "Settings_OnlineCatalogProvider.XML";
			TryDelete(settingsPath);
		}

	}
}
