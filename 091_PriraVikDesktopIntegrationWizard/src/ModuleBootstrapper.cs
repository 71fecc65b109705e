using System.Collections.Generic;
using Microsoft.Practices.Prism.Modularity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Actions;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Events;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Logics;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.ViewModels;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Views;
using Unity;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent
{
    /// <summary>
    /// Registers the Link screen actions, events, logic items and their setup popups, which the
    /// Link editor and engine (049) take from the container. It has no menu.
    /// </summary>
    [Module(ModuleName = Models.ModuleName.Name)]
    public class ModuleBootstrapper : IBaseModuleNonGraphic
    {
        private IUnityContainer _container;
        private ISecuritySecuredItemRegistry _securityRegistry;

        public ModuleBootstrapper(IUnityContainer container, ISecuritySecuredItemRegistry securityRegistry)
        {
            _container = container;
            _securityRegistry = securityRegistry;
        }

        public string ModuleUniqueGUID { get { return Models.Security.GUID; } }

        public string SettingPath { get { return Paths.SettingsPath; } }

        public string ModuleDisplayName { get { return Models.ModuleName.Name; } }

        public void RegisterModuleSecurity()
        {
            List<SecuredItem> items = new List<SecuredItem>();
            items.Add(BaseSecurityItem.CreateModule(Models.Security.Menu.Name, Models.Security.Menu.Key));
            _securityRegistry.RegisterSecureItem(items);
        }

        public void Initialize()
        {
            // Named registrations, so ResolveAll finds each next to the other modules' items.
            _container.RegisterType<IAction, DialogBoxAction>(typeof(DialogBoxAction).FullName);
            _container.RegisterType<IAction, FieldSetAction>(typeof(FieldSetAction).FullName);
            _container.RegisterType<IAction, MaximizeWindowStateAction>(typeof(MaximizeWindowStateAction).FullName);
            _container.RegisterType<IAction, MessageBoxAction>(typeof(MessageBoxAction).FullName);
            _container.RegisterType<IAction, MinimizeWindowStateAction>(typeof(MinimizeWindowStateAction).FullName);
            _container.RegisterType<IAction, NormalWindowStateAction>(typeof(NormalWindowStateAction).FullName);
            _container.RegisterType<IAction, NotificationAreaClear>(typeof(NotificationAreaClear).FullName);
            _container.RegisterType<IAction, NotificationAreaSetTextAction>(typeof(NotificationAreaSetTextAction).FullName);
            _container.RegisterType<IAction, PasswordBoxAction>(typeof(PasswordBoxAction).FullName);
            _container.RegisterType<IAction, ReadScaleValueAction>(typeof(ReadScaleValueAction).FullName);
            _container.RegisterType<IAction, TalkAction>(typeof(TalkAction).FullName);

            _container.RegisterType<IEvent, Events.FieldActionEvent>("FldEvt-8B4C4FD29A963EE8B8C91845");
            _container.RegisterType<IEvent, DialogBoxSelectionMadeEvent>(Models.Constants.DialogBoxActionConstant);
            _container.RegisterType<IEvent, PasswordBoxEvent>(Models.Constants.PasswordBoxActionConstants);
            _container.RegisterType<IEvent, PasswordBoxNotOkayEvent>(Models.Constants.PasswordBoxFailedActionConstants);

            _container.RegisterType<ILogicItem, FieldLogicItem>(typeof(FieldLogicItem).FullName);
            _container.RegisterType<ILogicItem, FileContainsValueLogicItem>(typeof(FileContainsValueLogicItem).FullName);
            _container.RegisterType<ILogicItem, PasswordBoxLogicItem>(typeof(PasswordBoxLogicItem).FullName);
            _container.RegisterType<ILogicItem, DialogBoxLogicItem>(typeof(DialogBoxLogicItem).FullName);

            _container.RegisterType<ICSharpScriptActionItem, CSharpScript.AfterFieldEvent>(typeof(CSharpScript.AfterFieldEvent).FullName);

            _container.RegisterType<IChangeProceedStateViewModel, ChangeProceedStateViewModel>();
            _container.RegisterType<IChangeProceedStateView, ChangeProceedStateView>();
            _container.RegisterType<IDialogBoxActionPopupViewModel, DialogBoxActionPopupViewModel>();
            _container.RegisterType<IDialogBoxActionPopupView, DialogBoxActionPopupView>();
            _container.RegisterType<IDialogSelectionMadeLogicPopupViewModel, DialogSelectionMadeLogicPopupViewModel>();
            _container.RegisterType<IDialogSelectionMadeLogicPopupView, DialogSelectionMadeLogicPopupView>();
            _container.RegisterType<IFieldActionEventListenPopupViewModel, FieldActionEventListenPopupViewModel>();
            _container.RegisterType<IFieldActionEventListenPopupView, FieldActionEventListenPopupView>();
            _container.RegisterType<IFieldLogicEventEditorPopupViewModel, FieldLogicEventEditorPopupViewModel>();
            _container.RegisterType<IFieldLogicEventEditorPopupView, FieldLogicEventEditorPopupView>();
            _container.RegisterType<IMessageBoxActionPopupViewModel, MessageBoxActionPopupViewModel>();
            _container.RegisterType<IMessageBoxActionPopupView, MessageBoxActionPopupView>();
            _container.RegisterType<INotificationAreaActionSettingsPopupViewModel, NotificationAreaActionSettingsPopupViewModel>();
            _container.RegisterType<INotificationAreaActionSettingsPopupView, NotificationAreaActionSettingsPopupView>();
            _container.RegisterType<IPasswordBoxActionConfigurationPopupViewModel, PasswordBoxActionConfigurationPopupViewModel>();
            _container.RegisterType<IPasswordBoxActionConfigurationPopupView, PasswordBoxActionConfigurationPopupView>();
            _container.RegisterType<IPasswordBoxLogicItemPopupViewModel, PasswordBoxLogicItemPopupViewModel>();
            _container.RegisterType<IPasswordBoxLogicItemPopupView, PasswordBoxLogicItemPopupView>();
            _container.RegisterType<IReadScaleActionPopupViewModel, ReadScaleActionPopupViewModel>();
            _container.RegisterType<IReadScaleActionPopupView, ReadScaleActionPopupView>();
            _container.RegisterType<ISetFieldsActionsPopupViewModel, SetFieldsActionsPopupViewModel>();
            _container.RegisterType<ISetFieldsActionsPopupView, SetFieldsActionsPopupView>();
            _container.RegisterType<ITalkActionPopupViewModel, TalkActionPopupViewModel>();
            _container.RegisterType<ITalkActionPopupView, TalkActionPopupView>();

            RegisterModuleSecurity();
        }
    }
}
