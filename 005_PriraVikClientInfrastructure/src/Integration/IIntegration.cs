/*
 * Declares what an integration exposes to the client: its shared services, display name and unique
 * ID, plus hooks for transactions, window and module opening, field focus, mouse capture, button
 * presses, text and selection changes, and application exit. Subscription, selection and hot-key
 * methods come in matching set-up and tear-down pairs.
 */
using System;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Client.Infrastructure.Integration
{
    public interface IIntegration
    {
        IEventAggregator EventAggregator { get; }

        IUnityContainer Container { get; }

        ILogger Logger { get; }

        IUserSecurityPermissions SecurityRegistry { get; }

        string IntegrationDisplayName { get; }

        string IntegrationUniqueID { get; }

        void EventSubscription();

        void EventUnsubcription();

        /// <summary>
        /// A second subscribe and unsubscribe pair, kept apart from EventSubscription and
        /// EventUnsubcription.
        /// </summary>
        void AbstractBaseEventSubscription();

        void AbstractBaseEventUnsubcription();

        void OnIntegrationSelection();

        void OnIntegrationDeselection();

        void RegisterHotKeys();

        void UnRegisterHotKeys();

        /// <summary>
        /// The five transaction hooks share one argument type, TransactionSendingEventArgs, and
        /// cover the stages before and after translation and sending.
        /// </summary>
        void Transaction_BeforeTranslationOfObjectToTransaction(TransactionSendingEventArgs args);

        void Transaction_BeforeSendTransaction(TransactionSendingEventArgs args);

        void Transaction_AfterTransactionConvertedToObject(TransactionSendingEventArgs args);

        void Transaction_AfterSendTransaction(TransactionSendingEventArgs args);

        void Transaction_AfterTranslationOfObjectToTransaction(TransactionSendingEventArgs args);

        /// <summary>
        /// Proceed is passed by ref, so an implementation can change it to tell the caller whether
        /// to go on opening the window; BeforeModuleOpen uses the same pattern for modules.
        /// </summary>
        void BeforeWindowOpen(string ModuleName, string WindowName, ref bool Proceed);

        void AfterWindowOpen(string ModuleName, string WindowName);

        void BeforeModuleOpen(string title, System.Type viewType, ref bool Proceed);

        void AfterModuleOpen(string title, System.Type viewType);

        void FieldLostFocus(FieldEventArgs e);

        void FieldGotFocus(FieldEventArgs e);

        void KeyboardLostFocus(FieldEventArgs e);

        void KeyboardPreviewLostFocus(FieldEventArgs e);

        void KeyboardGotFocus(FieldEventArgs e);

        void MouseGotCapture(MouseFieldEventArgs e);

        void MouseLostCapture(MouseFieldEventArgs e);

        void ButtonPressed(ButtonPressedEventArgs e);

        void TextBoxTextChanged(FieldEventArgs e);


        void ComboBoxSelected(FieldEventArgs e);

        void ApplicationExit(string payload);
    }

}
