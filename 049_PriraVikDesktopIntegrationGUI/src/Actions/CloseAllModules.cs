/*
 * Closes every open view in the application when run with a CloseAllModuleSettings, by resolving
 * IApplicationCommands from the Unity container and calling CloseAllViews. The settings class
 * holds no data and only identifies this action; ControlForEditing returns null, so there is
 * nothing to edit. When link logging is enabled, the start of the action is logged before the
 * views are closed.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml.Serialization;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.MenuManagement;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Desktop.Integration.GUI.ViewModels;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;

namespace PriraVik.Desktop.Integration.GUI.Actions
{
	#region CloseAllScreenSettings
	/// <summary>
	/// An empty marker class; ApplyAction checks only its exact runtime type.
	/// </summary>
	[Serializable()]
	public class CloseAllModuleSettings
	{
		public CloseAllModuleSettings()
		{
		}
	}
	#endregion
	public class CloseAllModules : IAction
	{
		private IEventAggregator _EventAggregator;

		private IUnityContainer _Container;
		private ILogger _Logger;
		private IUserSecurityPermissions _SecurityRegistry;


		public CloseAllModules(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
		{
			this._EventAggregator = eventaggregator;
			this._Container = container;
			this._Logger = logger;
			this._SecurityRegistry = securityRegistry;
		}

		public void ApplyAction(ref Dictionary<string, object> Values, object settings)
		{
			if (settings == null)
			{
				return;
			}

			// A null or differently typed setting leaves all views open.
			if (settings.GetType() == this.SettingType)
			{
				ILinkLoggingEnabled logenabled = _Container.Resolve<ILinkLoggingEnabled>();
				if (logenabled.Enabled)
				{
					var payload = new ActionLogPayload() { Name = "Running Action: " + this.Description, Values = Values };
					_EventAggregator.GetEvent<LogAction>().Publish(payload);
				}


				CloseAllModuleSettings s1 = ((CloseAllModuleSettings)settings);

				// Resolved on each call rather than in the constructor, so the registration
				// current at run time is used.
				IApplicationCommands cmds = _Container.Resolve<IApplicationCommands>();

				cmds.CloseAllViews();
			}

		}

		public Type ControlForEditing
		{
			get { return null; }
		}

		public string Description
		{
			get { return "Close all modules"; }
		}

		public Type ObjectType
		{
			get { return typeof(string); }
		}

		public bool ProceedSet
		{
			get { return false; }
		}

		public Type SettingType
		{
			get { return typeof(CloseAllModuleSettings); }
		}

	}
}
