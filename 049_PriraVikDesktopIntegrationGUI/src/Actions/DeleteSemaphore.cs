/*
 * Deletes the semaphore file named in a SemaphoreFileSetting, unless the name is empty or no such
 * file exists. The application commands service is resolved once in the constructor and used to
 * show a notification-area message when deletion fails; the other services are resolved on each
 * call. When link logging is enabled, the start of the action is logged first, then either the
 * deletion or its failure.
 */
using System;
using System.Collections.Generic;
using System.IO;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Desktop.Integration.GUI.ViewModels;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Windows;
using System.Xml.Serialization;
using PriraVik.Desktop.Integration.GUI.SupportForms;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.GUI.Logic;
using PriraVik.Desktop.Integration.GUI.Events;

namespace PriraVik.Desktop.Integration.GUI.Actions
{
    public class DeleteSemaphore : IAction
    {
		private IEventAggregator _EventAggregator;

		private IUnityContainer _Container;
		private ILogger _Logger;
		private IUserSecurityPermissions _SecurityRegistry;

		/// <summary>
		/// Kept for the life of the action, so the error path needs no container lookup.
		/// </summary>
		private IApplicationCommands _Commands;


		public DeleteSemaphore(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
		{
			this._EventAggregator = eventaggregator;
			this._Container = container;
			this._Logger = logger;
			this._SecurityRegistry = securityRegistry;

			_Commands = _Container.Resolve<IApplicationCommands>();
		}

		public void ApplyAction(ref Dictionary<string, object> Values, object settings)
		{
			if (settings == null)
			{
				return;
			}

			// Only an exact SemaphoreFileSetting goes on; a null or any other type does nothing.
			if (settings.GetType() == this.SettingType)
			{
				SemaphoreFileSetting s1 = ((SemaphoreFileSetting)settings);

				ILinkLoggingEnabled logenabled = _Container.Resolve<ILinkLoggingEnabled>();
				if (logenabled.Enabled)
				{
					var payload = new ActionLogPayload() { Name = "Running Action: " + this.Description, Values = Values };
					_EventAggregator.GetEvent<LogAction>().Publish(payload);
				}

                try
                {

                    // A missing file or an empty name is not an error: nothing is deleted, logged
                    // or shown.
                    if (!string.IsNullOrEmpty(s1.FileName) && File.Exists(s1.FileName) )
                    {
                        File.Delete(s1.FileName);
                        if (logenabled.Enabled)
                        {
                            var payload1 = new ActionLogPayload() { Name = "Delete Semaphore: " + s1.FileName, Values = Values };
                            _EventAggregator.GetEvent<LogAction>().Publish(payload1);
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Any exception from checking or deleting is caught here, shown in the
                    // notification area with its message, and logged; it is not rethrown, so
                    // ApplyAction returns normally.
                    _Commands.NotificationAreaMessage("Error removing sempatore: `" + s1.FileName + "` " + ex.Message);
                    if (logenabled.Enabled)
                    {
                        var payload1 = new ActionLogPayload() { Name = "Error Delete Semaphore: " + s1.FileName, Values = Values };
                        _EventAggregator.GetEvent<LogAction>().Publish(payload1);
                    }
                }


                
			}
		}

		public Type ControlForEditing
		{
			get { return typeof(DeleteSemaphoreSettingPopupViewModel); }
		}

		public string Description
		{
			get { return "Semaphore (Delete)"; }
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
			get { return typeof(SemaphoreFileSetting); }
		}
    }
}
