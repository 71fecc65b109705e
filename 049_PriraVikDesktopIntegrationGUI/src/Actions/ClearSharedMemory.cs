/*
 * Clears the integration wizard's shared memory when run with a ClearSharedMemorySetting. The
 * setting has no properties and only serves to match SettingType. The memory service is resolved
 * from the Unity container on every call, so the action clears whichever
 * IIntegrationWizardSharedMemory instance is registered at that moment. When link logging is
 * enabled, the start is logged first.
 */
using System;
using System.Collections.Generic;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Presentation.Infrastructure;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Unity;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.Integration.GUI.Models;

using PriraVik.Desktop.Integration.GUI.ViewModels;

namespace PriraVik.Desktop.Integration.GUI.Actions
{
	#region ClearSharedMemorySetting
	/// <summary>
	/// Carries no data; its type alone selects this action.
	/// </summary>
	[Serializable()]
	public class ClearSharedMemorySetting
	{
		public ClearSharedMemorySetting()
		{
		}
	}
	#endregion
	public class ClearSharedMemory : IAction
	{
		private IEventAggregator _EventAggregator;

		private IUnityContainer _Container;
		private ILogger _Logger;
		private IUserSecurityPermissions _SecurityRegistry;


		public ClearSharedMemory(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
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

			// A null or any other exact type returns without clearing anything.
			if (settings.GetType() == this.SettingType)
			{
				ILinkLoggingEnabled logenabled = _Container.Resolve<ILinkLoggingEnabled>();
				if (logenabled.Enabled)
				{
					var payload = new ActionLogPayload() { Name = "Running Action: " + this.Description, Values = Values };
					_EventAggregator.GetEvent<LogAction>().Publish(payload);
				}

				ClearSharedMemorySetting s1 = ((ClearSharedMemorySetting)settings);


				IIntegrationWizardSharedMemory t = _Container.Resolve<IIntegrationWizardSharedMemory>();
				// Runs after the log entry, so the log shows the action started even if clearing
				// throws.
				t.ClearMemory();
			}
		}

		/// <summary>
		/// No editing popup, since the setting has nothing to edit.
		/// </summary>
		public Type ControlForEditing
		{
			get { return null; }
		}

		public string Description
		{
			get { return "Shared Memory:  Clear"; }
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
			get { return typeof(ClearSharedMemorySetting); }
		}

	}
}
