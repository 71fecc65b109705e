/*
 * Supplies the integration framework, through IEvent, with constant metadata for the link event
 * keyed PELVAVIO_BEFORE_CREATE_EDI_LINE: a localized description, group and subgroup, and string
 * as the acting object type. EventFired accepts every notification, and SettingType names an empty
 * serializable class, so the event has no options and no editing control.
 */
using PriraVik.Client.Infrastructure.IntegrationWizard;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using PriraVik.Client.Infrastructure.Services;
using System.Collections.Generic;
using PriraVik.Languages.Resources;
using PriraVik.Client.Infrastructure.Adapters.Logging;


namespace PELVAVIO.Shipping.BusinessObjects.LinkEvents
{
	public class BeforeCreateEDILineItemLinkEvent : IEvent
	{
		#region IEvent Members

		public string ListeningID
		{
			// The key is a literal returned on every call, so anything that matches this event by
			// key must use exactly this text.
			get { return "PELVAVIO_BEFORE_CREATE_EDI_LINE"; }
		}

		public string Description
		{
			get { return Resources.Link_Event_BEFORE_CREATE_EDI_LINE; }
		}

		public Type ActingObjectType
		{
			get { return typeof(string); }
		}

		public string Group
		{
			get { return Resources.Link_Event_Group; }
		}

		public string SubGroup
		{
			get { return Resources.Link_Before_Group; }
		}

		public string ImagePackPath
		{
			get { return ""; }
		}
		#endregion
	
		#region Private Members

		private IEventAggregator _EventAggregator;
		private IUnityContainer _Container;
		private ILogger _Logger;
		private IUserSecurityPermissions _SecurityRegistry;

		/// <summary>
		/// Returns true whatever Values and persistedSettings hold, null included; neither argument
		/// is read.
		/// </summary>
		public bool EventFired(System.Collections.Generic.Dictionary<string, object> Values, object persistedSettings)
		{
			return true;
		}

		
		#endregion
		public Type SettingType
		{
			get { return typeof(BeforeCreateEDILineItemLinkEventSetting); }
		}

		public bool ControlForEditingRequired
		{
			get
			{
				// Computed from ControlForEditing; because that getter returns null, this is
				// always false.
				return ControlForEditing != null;
			}
		}

		public Type ControlForEditing
		{
			get { return null; }
		}

		#region Constructor
		
		/// <summary>
		/// Keeps the four injected services exactly as passed, without any null checks.
		/// </summary>
		public BeforeCreateEDILineItemLinkEvent(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
		{
            _EventAggregator = eventaggregator;
			_Container = container;
			_Logger = logger;
			_SecurityRegistry = securityRegistry;
		}
		#endregion

	}

	/// <summary>
	/// Having no fields, a serialized instance carries only its type and no values.
	/// </summary>
	[Serializable()]
	public class BeforeCreateEDILineItemLinkEventSetting
	{
	}


}
