using System;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Client.Infrastructure.Integration
{
    /// <summary>
    /// Base of every integration (145's ShippingIntegrationBase, 049's EmptyNonUsedIntegrationBase).
    /// Its hooks do nothing until a subclass overrides them. Selecting the integration subscribes the
    /// field hooks to the screens' integration events and the application exit; deselecting undoes it.
    /// </summary>
    public abstract class IntegrationBase : IIntegration
    {
        protected IntegrationBase(IEventAggregator eventaggregator, IUnityContainer container,
            ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            EventAggregator = eventaggregator;
            Container = container;
            Logger = logger;
            SecurityRegistry = securityRegistry;
        }

        public IEventAggregator EventAggregator { get; private set; }

        public IUnityContainer Container { get; private set; }

        public ILogger Logger { get; private set; }

        public IUserSecurityPermissions SecurityRegistry { get; private set; }

        public virtual string IntegrationDisplayName { get { return GetType().Name; } }

        public virtual string IntegrationUniqueID { get { return GetType().FullName; } }

        public virtual void EventSubscription() { }

        public virtual void EventUnsubcription() { }

        public virtual void AbstractBaseEventSubscription()
        {
            EventAggregator.GetEvent<IntegrationFieldLostFocus>().Subscribe(FieldLostFocus, true);
            EventAggregator.GetEvent<IntegrationFieldGotFocus>().Subscribe(FieldGotFocus, true);
            EventAggregator.GetEvent<IntegrationFieldKeyboardLostFocus>().Subscribe(KeyboardLostFocus, true);
            EventAggregator.GetEvent<IntegrationFieldKeyboardPreviewLostFocus>().Subscribe(KeyboardPreviewLostFocus, true);
            EventAggregator.GetEvent<IntegrationFieldKeyboardGotFocus>().Subscribe(KeyboardGotFocus, true);
            EventAggregator.GetEvent<IntegrationFieldMouseGotCapture>().Subscribe(MouseGotCapture, true);
            EventAggregator.GetEvent<IntegrationFieldMouseLostCapture>().Subscribe(MouseLostCapture, true);
            EventAggregator.GetEvent<IntegrationButtonPressed>().Subscribe(ButtonPressed, true);
            EventAggregator.GetEvent<IntegrationTextBoxTextChanged>().Subscribe(TextBoxTextChanged, true);
            EventAggregator.GetEvent<IntegrationComboBoxSelected>().Subscribe(ComboBoxSelected, true);
            EventAggregator.GetEvent<ExitApplicationNotification>().Subscribe(ApplicationExit, true);
        }

        public virtual void AbstractBaseEventUnsubcription()
        {
            EventAggregator.GetEvent<IntegrationFieldLostFocus>().Unsubscribe(FieldLostFocus);
            EventAggregator.GetEvent<IntegrationFieldGotFocus>().Unsubscribe(FieldGotFocus);
            EventAggregator.GetEvent<IntegrationFieldKeyboardLostFocus>().Unsubscribe(KeyboardLostFocus);
            EventAggregator.GetEvent<IntegrationFieldKeyboardPreviewLostFocus>().Unsubscribe(KeyboardPreviewLostFocus);
            EventAggregator.GetEvent<IntegrationFieldKeyboardGotFocus>().Unsubscribe(KeyboardGotFocus);
            EventAggregator.GetEvent<IntegrationFieldMouseGotCapture>().Unsubscribe(MouseGotCapture);
            EventAggregator.GetEvent<IntegrationFieldMouseLostCapture>().Unsubscribe(MouseLostCapture);
            EventAggregator.GetEvent<IntegrationButtonPressed>().Unsubscribe(ButtonPressed);
            EventAggregator.GetEvent<IntegrationTextBoxTextChanged>().Unsubscribe(TextBoxTextChanged);
            EventAggregator.GetEvent<IntegrationComboBoxSelected>().Unsubscribe(ComboBoxSelected);
            EventAggregator.GetEvent<ExitApplicationNotification>().Unsubscribe(ApplicationExit);
        }

        public virtual void OnIntegrationSelection()
        {
            AbstractBaseEventSubscription();
            EventSubscription();
            RegisterHotKeys();
        }

        public virtual void OnIntegrationDeselection()
        {
            UnRegisterHotKeys();
            EventUnsubcription();
            AbstractBaseEventUnsubcription();
        }

        public virtual void RegisterHotKeys() { }

        public virtual void UnRegisterHotKeys() { }

        public virtual void Transaction_BeforeTranslationOfObjectToTransaction(TransactionSendingEventArgs args) { }

        public virtual void Transaction_BeforeSendTransaction(TransactionSendingEventArgs args) { }

        public virtual void Transaction_AfterTransactionConvertedToObject(TransactionSendingEventArgs args) { }

        public virtual void Transaction_AfterSendTransaction(TransactionSendingEventArgs args) { }

        public virtual void Transaction_AfterTranslationOfObjectToTransaction(TransactionSendingEventArgs args) { }

        public virtual void BeforeWindowOpen(string ModuleName, string WindowName, ref bool Proceed) { }

        public virtual void AfterWindowOpen(string ModuleName, string WindowName) { }

        public virtual void BeforeModuleOpen(string title, Type viewType, ref bool Proceed) { }

        public virtual void AfterModuleOpen(string title, Type viewType) { }

        public virtual void FieldLostFocus(FieldEventArgs e) { }

        public virtual void FieldGotFocus(FieldEventArgs e) { }

        public virtual void KeyboardLostFocus(FieldEventArgs e) { }

        public virtual void KeyboardPreviewLostFocus(FieldEventArgs e) { }

        public virtual void KeyboardGotFocus(FieldEventArgs e) { }

        public virtual void MouseGotCapture(MouseFieldEventArgs e) { }

        public virtual void MouseLostCapture(MouseFieldEventArgs e) { }

        public virtual void ButtonPressed(ButtonPressedEventArgs e) { }

        public virtual void TextBoxTextChanged(FieldEventArgs e) { }

        public virtual void ComboBoxSelected(FieldEventArgs e) { }

        public virtual void ApplicationExit(string payload) { }
    }
}
