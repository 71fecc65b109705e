using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Linq;

namespace PriraVik.Desktop.Link.CSharpActions.Shipping
{
	/// <summary>
	/// Sends return shipments to the Returns screen and reads weights from the scale.
	/// </summary>
	public class ReturnsScreen
	{
		IEventAggregator _eventaggregator;
		IUnityContainer _container;
		ILogger _logger;

		public ReturnsScreen(
			 IEventAggregator eventaggregator,
			 IUnityContainer container,
			 ILogger logger
			)
		{
			_eventaggregator = eventaggregator;
			_container = container;
			_logger = logger;
		}

		/// <summary>
		/// This method sends the shipment object to the form and tells the form to enable itself.
		/// </summary>
		/// <param name="s"></param>
		public void Shipment_Set(Returns s)
		{
			// Enabled before publishing so the screen accepts input as soon as it receives the
			// object.
			s.IsEnabled = true;

			Object_SendToScreen(s);
		}

		/// <summary>
		/// this method simply publishes an event to send an object on to whatever screen is listening for it (webform).
		/// </summary>
		/// <param name="objectBeingSentToScreen"></param>
		private void Object_SendToScreen(object objectBeingSentToScreen)
		{
			// Nothing is published when there is no event aggregator.
			if (_eventaggregator != null)
			{
				var payload = new PublishObjectPayload();
				payload.ModuleName = "Shipping";
				payload.ModuleScreen = "Returns";
				payload.ObjectToSend = objectBeingSentToScreen;

				_eventaggregator.GetEvent<PublishObjectEvent>().Publish(payload);
			}
		}

		/// <summary>
		/// This function will read the scale
		/// </summary>
		/// <returns></returns>
		public double ReadScale()
		{
			ScaleResults results = new ScaleResults();
			try
			{
				var scale = _container.Resolve<IScale>();
				results = scale.Read();
				if (results.Error)
				{
					throw new Exception("Scale Error: " + results.Message);
				}
				else if (results.Weight == null)
				{
					throw new Exception("Scale Error: a weight was not read from the scale.");
				}
				return Convert.ToDouble(results.Weight.Value);
			}
			catch (Exception ex)
			{
				throw new Exception("Scale read error: " + ex.Message);
			}
		}
	}
}
