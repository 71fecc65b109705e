/*
 * Supplies an integration-wizard entry for script constants, made up of an icon path, a two-line
 * display name and a Show action. Show first calls the password box service and, only when that
 * returns true, resolves the constants popup view model and publishes it through the
 * OpenPopupWindow event.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Security;
using System.Security.Cryptography;

namespace PriraVik.Desktop.Link.CSharpActions.ViewModels
{
	public class ScriptExtension : IIntegrationWizardConfigItem
	{
		IEventAggregator _eventaggregator;
		IUnityContainer _container;

		public ScriptExtension(
			IEventAggregator eventaggregator,
			IUnityContainer container,
			ILogger logger,
			IUserSecurityPermissions securityRegistry
			)
		{
			_container = container;
			_eventaggregator = eventaggregator;
		}


		public string ImagePackPath
		{
			get { return "/PriraVik.Desktop.Link.CSharpActions;component/Views/Images/Icon.png"; }
		}

		public string Name
		{
			// The display name is split over two lines using the environment's newline.
			get { return "Script" + Environment.NewLine + "Constants"; }
		}

		public void Show()
		{
			var service = _container.Resolve<ICICPasswordBoxService>();
			if (service.Show())
			{
				var vm = _container.Resolve<ScriptConstantsPopupViewModel>();
				_eventaggregator.GetEvent<OpenPopupWindow>().Publish(vm);
			}
		}
	}
}
