// The Link configuration entries the bootstrapper registers beside
// TimerExtension and RestartConfigurationItem; the Link screen lists them (ConfigItems) and calls
// Show when one is picked.
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Desktop.Integration.GUI.ViewModels;
using Unity;

namespace PriraVik.Desktop.Integration.GUI.Models
{
    /// <summary>Opens the hot key list (HotKeyConfigurationPopupViewModel).</summary>
    public class HotKeyExtension : IIntegrationWizardConfigItem
    {
        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;

        public HotKeyExtension(IEventAggregator eventaggregator, IUnityContainer container)
        {
            _container = container;
            _eventaggregator = eventaggregator;
        }

        public string ImagePackPath { get { return "/PriraVik.Desktop.Integration.GUI;component/Views/Images/HotKey40.png"; } }

        public string Name { get { return "Hot Keys"; } }

        public void Show()
        {
            _eventaggregator.GetEvent<OpenPopupWindow>().Publish(_container.Resolve<HotKeyConfigurationPopupViewModel>());
        }
    }

    /// <summary>Opens the Link defaults (LinkSettingsPopupViewModel): profiles and batch settings.</summary>
    public class DefaultConfigItem : IIntegrationWizardConfigItem
    {
        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;

        public DefaultConfigItem(IEventAggregator eventaggregator, IUnityContainer container)
        {
            _container = container;
            _eventaggregator = eventaggregator;
        }

        public string ImagePackPath { get { return "/PriraVik.Desktop.Integration.GUI;component/Views/Images/IntegrationWizardIcon.png"; } }

        public string Name { get { return "Link Defaults"; } }

        public void Show()
        {
            _eventaggregator.GetEvent<OpenPopupWindow>().Publish(_container.Resolve<LinkSettingsPopupViewModel>());
        }
    }

    /// <summary>
    /// Switches Link logging (ILinkLoggingEnabled) on or off, with the Link Logging screen on the
    /// log menu (DisplayLinkLogging, read when the module starts), and says which it now is.
    /// </summary>
    public class LoggingConfigurationItems : IIntegrationWizardConfigItem
    {
        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;

        public LoggingConfigurationItems(IEventAggregator eventaggregator, IUnityContainer container)
        {
            _container = container;
            _eventaggregator = eventaggregator;
        }

        public string ImagePackPath { get { return "/PriraVik.Desktop.Integration.GUI;component/Views/Images/Logging.png"; } }

        public string Name { get { return "Logging"; } }

        public void Show()
        {
            ILinkLoggingEnabled logging = _container.Resolve<ILinkLoggingEnabled>();
            logging.Enabled = !logging.Enabled;
            DisplayLinkLogging.Set(logging.Enabled);
            _eventaggregator.GetEvent<DisplayMessageEvent>().Publish(new Message()
            {
                Title = "Link Logging",
                MessageContents = logging.Enabled ? "Link logging is on. The Link Logging screen (log menu, after a restart) shows what Link does."
                                                  : "Link logging is off."
            });
        }
    }

    /// <summary>
    /// Imports a Link profile from a backup file: opens the Link screen and runs its restore.
    /// </summary>
    public class ImportMappingConfigurationItem : IIntegrationWizardConfigItem
    {
        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;

        public ImportMappingConfigurationItem(IEventAggregator eventaggregator, IUnityContainer container)
        {
            _container = container;
            _eventaggregator = eventaggregator;
        }

        public string ImagePackPath { get { return "/PriraVik.Desktop.Integration.GUI;component/Views/Images/IntegrationWizardIcon.png"; } }

        public string Name { get { return "Import Link Profile"; } }

        public void Show()
        {
            IntegrationMainPopupViewModel vm = _container.Resolve<IntegrationMainPopupViewModel>();
            _eventaggregator.GetEvent<OpenPopupWindow>().Publish(vm);
            vm.RestoreMappingCommand.Execute(null);
        }
    }
}
