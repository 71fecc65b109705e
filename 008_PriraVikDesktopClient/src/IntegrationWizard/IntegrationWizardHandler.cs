/*
 * Forwards UI field and button events, published through the Prism event aggregator, to the
 * integration wizard engine. The constructor subscribes ten handlers, one per event type, and then
 * adds the wizard event items to the container's event collection. Each handler first calls
 * Resolve, which reads the currently selected integration from the Unity container and fetches an
 * engine only when that integration is a wizard. If it is not a wizard, or a lookup throws, the
 * event is silently dropped. A forwarded event becomes a dictionary of field ID, field name, value
 * and event ID, which is passed to ProcessEvent under one shared key.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;

namespace PriraVik.Desktop.Client.IntegrationWizard
{
    public class IntegrationWizardHandler : IIntegrationWizardHandler
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Engine found by the latest Resolve call, and null whenever that call returned false.
        /// Handlers read it only straight after Resolve returns true, so it is never relied on from
        /// one event to the next.
        /// </summary>
        private IIntegrationWizardEngine _Wizard = null;


        /// <summary>
        /// RegisterEvents runs last, after all ten subscriptions are in place; an exception from
        /// its container lookup is not caught and leaves the constructor.
        /// </summary>
        public IntegrationWizardHandler(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            this._EventAggregator = eventAggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;

            // Each subscription uses Prism's default Subscribe overload, so handlers run on the
            // publisher's thread and the aggregator keeps only weak references to them; this
            // instance has to stay referenced elsewhere to go on receiving events.
            this._EventAggregator.GetEvent<IntegrationTextBoxTextChanged>().Subscribe(Handle_TextBoxChanged);
            this._EventAggregator.GetEvent<IntegrationButtonPressed>().Subscribe(Handle_ButtonPressed);
            this._EventAggregator.GetEvent<IntegrationFieldGotFocus>().Subscribe(Handle_GotFocus);
            this._EventAggregator.GetEvent<IntegrationFieldLostFocus>().Subscribe(Handle_LostFocus);
            this._EventAggregator.GetEvent<IntegrationFieldMouseGotCapture>().Subscribe(Handle_GotMouseFocus);
            this._EventAggregator.GetEvent<IntegrationFieldMouseLostCapture>().Subscribe(Handle_LostMouseFocus);
            this._EventAggregator.GetEvent<IntegrationComboBoxSelected>().Subscribe(Handle_ComboBoxSelectionChanged);
            this._EventAggregator.GetEvent<IntegrationFieldKeyboardGotFocus>().Subscribe(Handle_KeyboardGotFocus);
            this._EventAggregator.GetEvent<IntegrationFieldKeyboardLostFocus>().Subscribe(Handle_KeyboardLostFocus);
            this._EventAggregator.GetEvent<IntegrationCheckBoxChanged>().Subscribe(Handle_CheckBoxChanged);
            RegisterEvents();
        }

        /// <summary>
        /// Returns true only when the container yields an ISelectedIntegration whose IsWizard is
        /// true and an engine then also resolves. Any exception from either lookup, including a
        /// null integration being dereferenced, is caught and treated like a non-wizard: _Wizard
        /// becomes null and false is returned. It runs on every event, so the answer follows the
        /// current selection rather than the one in force at construction.
        /// </summary>
        private Boolean Resolve()
        {
            try
            {
                ISelectedIntegration selectedIntegration = this._Container.Resolve<ISelectedIntegration>();

                if (selectedIntegration.IsWizard)
                {

                    // The engine is looked up afresh for each event instead of being kept from an
                    // earlier call.
                    this._Wizard = this._Container.Resolve<IIntegrationWizardEngine>();
                    return true;
                }
                else
                {
                    this._Wizard = null;
                }
            }
            catch (Exception)
            {
                this._Wizard = null;
            }
            return false;
        }

        /// <summary>
        /// Checkbox state change: the FieldValue of the event args goes in as Value. When IsWizard
        /// is false, Resolve returns false and nothing is built or sent.
        /// </summary>
        void Handle_CheckBoxChanged(FieldEventArgs e)
        {
            if (Resolve())
            {
                // A new dictionary is made for each event, so the five Add calls never meet an
                // existing key and cannot throw for duplicates.
                Dictionary<string, Object> EventParameter = new Dictionary<string, object>();

                EventParameter.Add("FieldId", e.AutomationID);
                EventParameter.Add("FieldName", e.AutomationName);
                EventParameter.Add("Value", e.FieldValue);
                // SecondaryID and EventID carry the same string, which is also the EventGUID of
                // the "Checkbox Field Changed" item added in RegisterEvents.
                EventParameter.Add("SecondaryID", "INTG_WIZ_EVT_CHECKBOX_CHANGED_FOCUS_03022015");
                EventParameter.Add("EventID", "INTG_WIZ_EVT_CHECKBOX_CHANGED_FOCUS_03022015");


                // Every handler passes this same first argument, so the engine can tell the kind
                // of event only from the EventID and SecondaryID entries.
                this._Wizard.ProcessEvent("FldEvt-8B4C4FD29A963EE8B8C91845", EventParameter);

            }
        }

        /// <summary>
        /// Same parameter shape as the checkbox handler; it sends the ID that matches the "Field
        /// Has Keyboard Cursor" item.
        /// </summary>
        void Handle_KeyboardGotFocus(FieldEventArgs e)
        {
            if (Resolve())
            {
                Dictionary<string, Object> EventParameter = new Dictionary<string, object>();

                EventParameter.Add("FieldId", e.AutomationID);
                EventParameter.Add("FieldName", e.AutomationName);
                EventParameter.Add("Value", e.FieldValue);
                EventParameter.Add("SecondaryID", "INTG_WIZ_EVT_FIELD_GOT_Keyboard_FOCUS_03022015");
                EventParameter.Add("EventID", "INTG_WIZ_EVT_FIELD_GOT_Keyboard_FOCUS_03022015");

                this._Wizard.ProcessEvent("FldEvt-8B4C4FD29A963EE8B8C91845", EventParameter);

            }
        }

        /// <summary>
        /// Keyboard counterpart for losing focus; its ID matches the "Field Lost Keyboard Cursor"
        /// item.
        /// </summary>
        void Handle_KeyboardLostFocus(FieldEventArgs e)
        {
            if (Resolve())
            {
                Dictionary<string, Object> EventParameter = new Dictionary<string, object>();

                EventParameter.Add("FieldId", e.AutomationID);
                EventParameter.Add("FieldName", e.AutomationName);
                EventParameter.Add("Value", e.FieldValue);
                EventParameter.Add("SecondaryID", "INTG_WIZ_EVT_FIELD_LOST_Keyboard_FOCUS_03022015");
                EventParameter.Add("EventID", "INTG_WIZ_EVT_FIELD_LOST_Keyboard_FOCUS_03022015");
                this._Wizard.ProcessEvent("FldEvt-8B4C4FD29A963EE8B8C91845", EventParameter);

            }
        }

        /// <summary>
        /// Sends the combo box's FieldValue with the ID of the "Selection Field Changed" item.
        /// </summary>
        void Handle_ComboBoxSelectionChanged(FieldEventArgs e)
        {
            if (Resolve())
            {
                Dictionary<string, Object> EventParameter = new Dictionary<string, object>();

                EventParameter.Add("FieldId", e.AutomationID);
                EventParameter.Add("FieldName", e.AutomationName);
                EventParameter.Add("Value", e.FieldValue);
                EventParameter.Add("SecondaryID", "INTG_WIZ_EVT_COMBOBOX_CHANGED_FOCUS_03022015");
                EventParameter.Add("EventID", "INTG_WIZ_EVT_COMBOBOX_CHANGED_FOCUS_03022015");

                this._Wizard.ProcessEvent("FldEvt-8B4C4FD29A963EE8B8C91845", EventParameter);

            }
        }

        /// <summary>
        /// Takes MouseFieldEventArgs but reads the same three members as the field handlers, and
        /// sends the ID of the "Field Has Mouse Capture" item.
        /// </summary>
        void Handle_GotMouseFocus(MouseFieldEventArgs e)
        {
            if (Resolve())
            {
                Dictionary<string, Object> EventParameter = new Dictionary<string, object>();

                EventParameter.Add("FieldId", e.AutomationID);
                EventParameter.Add("FieldName", e.AutomationName);
                EventParameter.Add("Value", e.FieldValue);
                EventParameter.Add("SecondaryID", "INTG_WIZ_EVT_FIELD_GOT_MOUSE_FOCUS_03022015");
                EventParameter.Add("EventID", "INTG_WIZ_EVT_FIELD_GOT_MOUSE_FOCUS_03022015");

                this._Wizard.ProcessEvent("FldEvt-8B4C4FD29A963EE8B8C91845", EventParameter);

            }
        }

        /// <summary>
        /// Mouse capture lost; the ID matches the "Field Lost Mouse Capture" item.
        /// </summary>
        void Handle_LostMouseFocus(MouseFieldEventArgs e)
        {
            if (Resolve())
            {
                Dictionary<string, Object> EventParameter = new Dictionary<string, object>();

                EventParameter.Add("FieldId", e.AutomationID);
                EventParameter.Add("FieldName", e.AutomationName);
                EventParameter.Add("Value", e.FieldValue);
                EventParameter.Add("SecondaryID", "INTG_WIZ_EVT_FIELD_LOST_MOUSE_FOCUS_03022015");
                EventParameter.Add("EventID", "INTG_WIZ_EVT_FIELD_LOST_MOUSE_FOCUS_03022015");

                this._Wizard.ProcessEvent("FldEvt-8B4C4FD29A963EE8B8C91845", EventParameter);

            }
        }

        /// <summary>
        /// General loss of focus, kept apart from the keyboard and mouse variants; the ID matches
        /// the "Field Lost Cursor" item.
        /// </summary>
        void Handle_LostFocus(FieldEventArgs e)
        {

            if (Resolve())
            {

                Dictionary<string, Object> EventParameter = new Dictionary<string, object>();

                EventParameter.Add("FieldId", e.AutomationID);
                EventParameter.Add("FieldName", e.AutomationName);
                EventParameter.Add("Value", e.FieldValue);
                EventParameter.Add("SecondaryID", "INTG_WIZ_EVT_FIELD_LOST_FOCUS_03022015");
                EventParameter.Add("EventID", "INTG_WIZ_EVT_FIELD_LOST_FOCUS_03022015");

                this._Wizard.ProcessEvent("FldEvt-8B4C4FD29A963EE8B8C91845", EventParameter);

            }
        }

        /// <summary>
        /// General gain of focus; the ID matches the "Field Has Cursor" item.
        /// </summary>
        void Handle_GotFocus(FieldEventArgs e)
        {
            if (Resolve())
            {
                Dictionary<string, Object> EventParameter = new Dictionary<string, object>();

                EventParameter.Add("FieldId", e.AutomationID);
                EventParameter.Add("FieldName", e.AutomationName);
                EventParameter.Add("Value", e.FieldValue);
                EventParameter.Add("SecondaryID", "INTG_WIZ_EVT_FIELD_GOT_FOCUS_03022015");
                EventParameter.Add("EventID", "INTG_WIZ_EVT_FIELD_GOT_FOCUS_03022015");

                this._Wizard.ProcessEvent("FldEvt-8B4C4FD29A963EE8B8C91845", EventParameter);

            }
        }

        /// <summary>
        /// Text change; the ID string ends in _FOCUS_ even though this is a change event, and it
        /// matches the "Text Field Changed" item only if copied exactly.
        /// </summary>
        void Handle_TextBoxChanged(FieldEventArgs e)
        {

            if (Resolve())
            {
                Dictionary<string, Object> EventParameter = new Dictionary<string, object>();

                EventParameter.Add("FieldId", e.AutomationID);
                EventParameter.Add("FieldName", e.AutomationName);
                EventParameter.Add("Value", e.FieldValue);
                EventParameter.Add("SecondaryID", "INTG_WIZ_EVT_TEXTBOX_CHANGED_FOCUS_03022015");
                EventParameter.Add("EventID", "INTG_WIZ_EVT_TEXTBOX_CHANGED_FOCUS_03022015");

                this._Wizard.ProcessEvent("FldEvt-8B4C4FD29A963EE8B8C91845", EventParameter);

            }
        }

        /// <summary>
        /// Button press: only the automation ID and name come from the event args, and Value is the
        /// fixed text "Pressed". The ID matches the "Button Pressed" item.
        /// </summary>
        void Handle_ButtonPressed(ButtonPressedEventArgs e)
        {

            if (Resolve())
            {
                Dictionary<string, Object> EventParameter = new Dictionary<string, object>();

                EventParameter.Add("FieldId", e.AutomationID);
                EventParameter.Add("FieldName", e.AutomationName);
                EventParameter.Add("Value", "Pressed");
                EventParameter.Add("SecondaryID", "INTG_WIZ_EVT_BUTTON_PRESSED_03022015");
                EventParameter.Add("EventID", "INTG_WIZ_EVT_BUTTON_PRESSED_03022015");

                this._Wizard.ProcessEvent("FldEvt-8B4C4FD29A963EE8B8C91845", EventParameter);

            }

        }

        // to register all the generic wizard events in Toolbox's list of possible wizards events.
        private void RegisterEvents()
        {

            // Fourteen items are added each time this runs, and it runs once for every handler
            // constructed, since the constructor is its only caller.
            IIntegrationWizardEventCollection integrationWizardEventCollection = this._Container.Resolve<IIntegrationWizardEventCollection>();

            // The first three items set Publishable to true and use IDs that no handler here
            // sends; the eleven after them leave Publishable at the EventItem default.
            integrationWizardEventCollection.Add(new PriraVik.Client.Infrastructure.IntegrationWizard.EventItem()
            {
                Description = "Close All Modules",
                EventGUID = "close_all_modules_6219FA1A-57C6-413F-B347-A8A1F40E9AFC",
                Publishable = true
            });
            integrationWizardEventCollection.Add(new PriraVik.Client.Infrastructure.IntegrationWizard.EventItem()
            {
                Description = "Logout User",
                EventGUID = "logout_users_6219FA1A-57C6-413F-B347-A8A1F40E9AFC",
                Publishable = true
            });
            integrationWizardEventCollection.Add(new PriraVik.Client.Infrastructure.IntegrationWizard.EventItem()
            {
                Description = "Exit Toolbox",
                EventGUID = "exit_toolbox_6219FA1A-57C6-413F-B347-A8A1F40E9AFC",
                Publishable = true
            });
            // This EventGUID and the ones below are written out as literals, and the handlers
            // above send the same literals as EventID, so a change on one side has to be made on
            // the other.
            integrationWizardEventCollection.Add(new PriraVik.Client.Infrastructure.IntegrationWizard.EventItem()
            {
                Description = "Button Pressed",
                EventGUID = "INTG_WIZ_EVT_BUTTON_PRESSED_03022015"
            });

            integrationWizardEventCollection.Add(new PriraVik.Client.Infrastructure.IntegrationWizard.EventItem()
            {
                Description = "Field Has Cursor",
                EventGUID = "INTG_WIZ_EVT_FIELD_GOT_FOCUS_03022015"
            });

            integrationWizardEventCollection.Add(new PriraVik.Client.Infrastructure.IntegrationWizard.EventItem()
            {
                Description = "Field Lost Cursor",
                EventGUID = "INTG_WIZ_EVT_FIELD_LOST_FOCUS_03022015"
            });

            integrationWizardEventCollection.Add(new PriraVik.Client.Infrastructure.IntegrationWizard.EventItem()
            {
                Description = "Tab Selected",
                EventGUID = "INTG_WIZ_EVT_TAB_SELECTED_FOCUS_03022015"
            });


            integrationWizardEventCollection.Add(new PriraVik.Client.Infrastructure.IntegrationWizard.EventItem()
            {
                Description = "Text Field Changed",
                EventGUID = "INTG_WIZ_EVT_TEXTBOX_CHANGED_FOCUS_03022015"
            });

            integrationWizardEventCollection.Add(new PriraVik.Client.Infrastructure.IntegrationWizard.EventItem()
            {
                Description = "Selection Field Changed",
                EventGUID = "INTG_WIZ_EVT_COMBOBOX_CHANGED_FOCUS_03022015"
            });

            integrationWizardEventCollection.Add(new PriraVik.Client.Infrastructure.IntegrationWizard.EventItem()
            {
                Description = "Checkbox Field Changed",
                EventGUID = "INTG_WIZ_EVT_CHECKBOX_CHANGED_FOCUS_03022015"
            });


            integrationWizardEventCollection.Add(new PriraVik.Client.Infrastructure.IntegrationWizard.EventItem()
            {
                Description = "Field Has Mouse Capture",
                EventGUID = "INTG_WIZ_EVT_FIELD_GOT_MOUSE_FOCUS_03022015"
            });

            integrationWizardEventCollection.Add(new PriraVik.Client.Infrastructure.IntegrationWizard.EventItem()
            {
                Description = "Field Lost Mouse Capture",
                EventGUID = "INTG_WIZ_EVT_FIELD_LOST_MOUSE_FOCUS_03022015"
            });

            integrationWizardEventCollection.Add(new PriraVik.Client.Infrastructure.IntegrationWizard.EventItem()
            {
                Description = "Field Has Keyboard Cursor",
                EventGUID = "INTG_WIZ_EVT_FIELD_GOT_Keyboard_FOCUS_03022015"
            });

            // The mixed-case "Keyboard" part of this ID is spelled the same way in the
            // keyboard-lost handler.
            integrationWizardEventCollection.Add(new PriraVik.Client.Infrastructure.IntegrationWizard.EventItem()
            {
                Description = "Field Lost Keyboard Cursor",
                EventGUID = "INTG_WIZ_EVT_FIELD_LOST_Keyboard_FOCUS_03022015"
            });
        }
    }
}
