using System;
using System.Xml.Serialization;
using System.Security;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Locator;


using Microsoft.Practices.Prism.Modularity;
using Unity;

namespace PriraVik.Transaction.WebServices.Locator
{
	/// <summary>
	/// Web Service Modules for the Locator
	/// </summary>
	[Microsoft.Practices.Prism.Modularity.Module(ModuleName = "Locator Web Services Provider")]
	public class LocatorWebServicesModules : IBaseModuleNonGraphic
	{
		#region Constructor

		private IUnityContainer _container;

		/// <summary>
		/// Initializes a new instance of the <see cref="LocatorWebServicesModules" /> class.
		/// </summary>
		/// <param name="container">The container.</param>
		public LocatorWebServicesModules(IUnityContainer container)
		{
			_container = container;
		}

		#endregion

		#region IBaseModuleNonGraphic Methods

		/// <summary>
		/// Gets the module secured item. This object is used to register an object with the security service.
		/// </summary>
		/// <value>The module secured item.</value>
		public SecuredItem ModuleSecuredItem
		{
			// Builds a new SecuredItem on every read, so changes to a returned instance are not
			// kept.
			get
			{
				SecuredItem securedItem = new SecuredItem();
				// Denied by default, so a user gets this module only through an explicit grant.
				securedItem.DefaultAllowed = false;
				// Gives "LocatorWebServicesProvider_B1B349EC-ABAD-49CE-BF8C-456344EEE20A": spaces
				// are dropped from the display name, and the GUID keeps the key unique across
				// modules.
				securedItem.KeyName = this.ModuleDisplayName.Replace(" ", "") + "_" + this.ModuleUniqueGUID;
				securedItem.Description = "Module: " + ModuleDisplayName;
				return securedItem;
			}
		}

		/// <summary>
		/// Registers the module's security info.
		/// </summary>
		public void RegisterModuleSecurity()
		{
			//Do not need to register module security because the service is not suppose to be secured.
		}

		/// <summary>
		/// Notifies the module that it has been loaded.
		/// </summary>
		public void Initialize()
		{
			// A named registration, so other IFindLocations implementations can coexist and
			// callers must resolve by this exact name.
			_container.RegisterType<IFindLocations, FindLocation>("Web Services Location Finder");

			// Requires ITransactionStore to be registered before this module initializes; Resolve
			// throws otherwise.
			ITransactionStore Store = _container.Resolve<ITransactionStore>();

			// The same interface, concrete type and name as the container registration, so the
			// store can map transaction types to this finder; a mismatch would leave the two
			// lookups disagreeing.
			Store.TransactionMappedTypes.Add(new Client.Infrastructure.Transaction.TransactionStoreMapping(typeof(IFindLocations), typeof(FindLocation), "Web Services Location Finder"));
		}
		
		/// <summary>
		/// Registers the types in Store for serialization.
		/// </summary>
		private void RegisterKnownTranscationTypes()
		{
		}

		#endregion


		#region IBaseModule Members

		/// <summary>
		/// The module guid value as a string e.g. "86AA5514-55D9-4aa1-88C4-DB29290A2FFE"
		/// </summary>
		public string ModuleUniqueGUID
		{
			get { return "B1B349EC-ABAD-49CE-BF8C-456344EEE20A"; }
		}

		/// <summary>
		/// Gets the settings path.
		/// </summary>
		/// <value>The settings path.</value>
		public string SettingPath
		{
			get { return Paths.SettingsPath; }
		}


		/// <summary>
		/// The module display name e.g. "My Favourite Module"
		/// </summary>
		public string ModuleDisplayName
		{
			get { return "Locator Web Services Provider"; }
		}


		#endregion
	}
}
