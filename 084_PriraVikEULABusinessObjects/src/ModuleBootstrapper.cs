/*
 * Prism module entry point registered as "EULA Business Objects". It receives the Unity container
 * through its constructor and keeps it. RegisterModuleSecurity and Initialize perform no work. The
 * module reports a fixed GUID, its display name, and the settings path taken from
 * Paths.SettingsPath.
 */
#region

using System;
using PriraVik.Client.Infrastructure;
using Microsoft.Practices.Prism.Modularity;
using Unity;

#endregion

namespace PriraVik.EULA.BusinessObjects
{
	[Module(ModuleName = "EULA Business Objects")]
	public class ModuleBootstrapper : IBaseModuleNonGraphic
	{
		private readonly IUnityContainer _container;

		public ModuleBootstrapper(IUnityContainer container)
		{
			_container = container;
		}

		#region IBaseModuleNonGraphic Members

		/// <summary>
		/// Registers the module security
		/// </summary>
		public void RegisterModuleSecurity()
		{
			//Nothing to do for this version
		}

		public void Initialize()
		{
			try
			{
			}
			catch (Exception e)
			{
				var s = e.Message;
			} 
		}

		/// <summary>
		/// Returns the same constant on every call, so the module's identity stays stable between
		/// runs.
		/// </summary>
		public string ModuleUniqueGUID
		{
			get { return "34ab3634-d607-4dff-95b8-0eb0c06e511f"; }
		}

		public string SettingPath
		{
			get { return Paths.SettingsPath; }
		}

		public string ModuleDisplayName
		{
			get { return "EULA Business Objects"; }
		}

		#endregion
	}
}
