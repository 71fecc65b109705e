/*
 * Shows a modal password form and reports its outcome to the integration wizard engine as one of
 * two events. ApplyAction first checks that the selected integration is a wizard and returns early
 * when it is not. It then fills a PasswordForm with the configured title, the message and the
 * stored password as a read-only SecureString. An accepted dialog sends the success event ID, and
 * any other result sends the failed ID. Each ProcessEvent call carries a dictionary with "EventID"
 * and the configured listening ID.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.ViewModels;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Security;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Actions
{
    public class PasswordBoxAction : IAction
    {
        IEventAggregator _EventAggregator = null;
        IUnityContainer _Container = null;
        ILogger _Logger = null;
        IUserSecurityPermissions _SecurityRegistry = null;

        public PasswordBoxAction(IEventAggregator eventaggregator,
            IUnityContainer container, ILogger logger,
            IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public void ApplyAction(ref Dictionary<string, object> Values, object st)
        {
            if (st.GetType() == SettingType)
            {
                IIntegrationWizardEngine integrationWizardEngine = null;
                // Any exception while resolving the selected integration or the engine is caught
                // and discarded, and execution carries on to show the form.
                try
                {
                    ISelectedIntegration selIntegration = _Container.Resolve<ISelectedIntegration>();
                    if (selIntegration.IsWizard)
                    {
                        integrationWizardEngine = _Container.Resolve<IIntegrationWizardEngine>();
                    }
                    else
                    {
                        // A non-wizard integration ends the action here, before any form is shown.
                        return;
                    }
                }
                catch (Exception)
                {
                }
               

                PasswordBoxSettings pb = (PasswordBoxSettings)st;
                PasswordForm passwordForm = new PasswordForm();
                passwordForm.Title = pb.Title;
                passwordForm.message.Text = pb.Message;
                SecureString existingpassword = new SecureString();
                // Password must not be null, since enumerating a null string throws. Each
                // character is copied into the SecureString.
                foreach (Char c in (pb.Password))
                    existingpassword.AppendChar(c);
                // Making the string read-only means the form receives a value that cannot be
                // changed afterwards.
                existingpassword.MakeReadOnly();

                passwordForm.ExistingPassword = existingpassword;               
        
                // ShowDialog blocks until the form closes and returns a bool?. Only true counts as
                // success, while false or null both take the failed branch.
                Nullable<bool> passwordFormResults = passwordForm.ShowDialog();
                if(passwordFormResults.HasValue && passwordFormResults.Value)
                {                    
                    // The dictionary repeats the event ID under "EventID" and maps the
                    // listening-ID key to pb.ListeningID, so each outcome is tied to the
                    // configured listener ID.
                    Dictionary<string, object> PasswordBox_30ACF181_9F96_439E_B1F4_454E0302A951_Values = new Dictionary<string, object>();                    
                    PasswordBox_30ACF181_9F96_439E_B1F4_454E0302A951_Values.Add("EventID", Models.Constants.PasswordBoxActionConstants);
                    PasswordBox_30ACF181_9F96_439E_B1F4_454E0302A951_Values.Add(Models.Constants.PasswordBoxListeningEventID,pb.ListeningID);
                    // The same ID is passed both as the first argument and inside the dictionary.
                    integrationWizardEngine.ProcessEvent(Models.Constants.PasswordBoxActionConstants, PasswordBox_30ACF181_9F96_439E_B1F4_454E0302A951_Values);

                }else
                {
                    Dictionary<string, object> PasswordBoxF_30ACF181_9F96_439E_B1F4_454E0302A951_Values = new Dictionary<string, object>();                                        
                    PasswordBoxF_30ACF181_9F96_439E_B1F4_454E0302A951_Values.Add("EventID", Models.Constants.PasswordBoxFailedActionConstants);
                    PasswordBoxF_30ACF181_9F96_439E_B1F4_454E0302A951_Values.Add(Models.Constants.PasswordBoxListeningEventID, pb.ListeningID);
                    integrationWizardEngine.ProcessEvent(Models.Constants.PasswordBoxFailedActionConstants, PasswordBoxF_30ACF181_9F96_439E_B1F4_454E0302A951_Values);
                }
            }
        }

        public Type ControlForEditing
        {
            get { return typeof(PasswordBoxActionConfigurationPopupViewModel); }
        }

        public string Description
        {
            get { return "Password Box"; }
        }

        public Type SettingType
        {
            get { return typeof(PasswordBoxSettings); }
        }

        public Type ObjectType
        {
            get { return typeof(string); }
        }

        public bool ProceedSet
        {
            get { return false; }
        }
    }
}
