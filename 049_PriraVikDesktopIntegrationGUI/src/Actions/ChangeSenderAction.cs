/*
 * Publishes a request to change the sender, carrying the configured sender name, through the event
 * aggregator when run with a ChangeSenderSetting. What actually changes the sender depends on
 * whoever subscribes to ChangeSenderRequested; this action only publishes the request and, when
 * link logging is on, logs it. The logging switch is resolved from the Unity container on each
 * call.
 */
using System;
using System.Collections.Generic;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.GUI.ViewModels;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.Integration.GUI.Models;


namespace PriraVik.Desktop.Integration.GUI.Actions
{
	#region ChangeSenderSetting
	/// <summary>
	/// SenderName starts empty, so an unset setting publishes an empty name, not null.
	/// </summary>
	[Serializable()]
	public class ChangeSenderSetting
	{
		public string SenderName { get; set; }

		public ChangeSenderSetting()
		{
			this.SenderName = "";
		}
	}
	#endregion
	public class ChangeSenderAction : IAction
	{
		private IEventAggregator _EventAggregator;

		private IUnityContainer _Container;
		private ILogger _Logger;
		private IUserSecurityPermissions _SecurityRegistry;


		public ChangeSenderAction(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
		{
			this._EventAggregator = eventaggregator;
			this._Container = container;
			this._Logger = logger;
			this._SecurityRegistry = securityRegistry;
		}

		public void ApplyAction(ref Dictionary<string, object> Values, object sts)
		{
			if (sts == null)
			{
				return;
			}

			// Only an exact ChangeSenderSetting is acted on; a null or any other type returns with
			// nothing published.
			if (sts.GetType() == this.SettingType)
			{
				ILinkLoggingEnabled logenabled = _Container.Resolve<ILinkLoggingEnabled>();
				ChangeSenderSetting s1 = ((ChangeSenderSetting)sts);
				// The request goes out before the logging check, so it is published whether or not
				// logging is enabled.
				_EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.ChangeSenderRequested>().Publish(s1.SenderName);

				if (logenabled.Enabled)
				{
					var payload = new ActionLogPayload() { Name = "Running Action: " + this.Description, Values = Values };
					_EventAggregator.GetEvent<LogAction>().Publish(payload);
					//Change Sender Action
					var payload1 = new ActionLogPayload() { Name = "Changing Sender: " + s1.SenderName, Values = Values };
					// A second entry names the sender; both entries carry the same Values
					// dictionary.
					_EventAggregator.GetEvent<LogAction>().Publish(payload1);
				}
			}
		}

		public Type ControlForEditing
		{
			get { return typeof(ChangeSenderPopupViewModel); }
		}

		public string Description
		{
			get { return "Change Sender By Name"; }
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
			get { return typeof(ChangeSenderSetting); }
		}

	}
}
