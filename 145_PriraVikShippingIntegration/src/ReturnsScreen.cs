/*
 * Drives the Returns screen in two ways. Shipment_Set enables a Returns object and publishes it on
 * Prism's PublishObjectEvent, addressed to module Shipping and screen Returns. ReadScale reads a
 * weight from an IScale resolved from the container.
 */
using System;

using Microsoft.Practices.Prism.Events;
using Unity;

using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Shipping.Integration
{
    public class ReturnsScreen
    {
        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private ILogger _logger;

        public ReturnsScreen(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger)
        {
            _eventaggregator = eventaggregator;
            _container = container;
            _logger = logger;
        }

        public void Shipment_Set(Returns s)
        {
            // The caller's own object is enabled before it is published.
            s.IsEnabled = true;
            Object_SendToScreen(s);
        }


        /// <summary>
        /// Send an object to a screen
        /// </summary>
        /// <param name="objectBeingSentToScreen">The object being sent</param>
        private void Object_SendToScreen(object objectBeingSentToScreen)
        {
            // With no event aggregator the object is silently not sent.
            if (_eventaggregator != null)
            {
                PublishObjectPayload payload = new PublishObjectPayload();
                payload.ModuleName = "Shipping";
                payload.ModuleScreen = "Returns";
                payload.ObjectToSend = objectBeingSentToScreen;

                _eventaggregator.GetEvent<PublishObjectEvent>().Publish(payload);
            }
        }

        /// <summary>
        /// A scale error flag or a missing weight becomes an exception. The catch rewraps every
        /// failure, so messages read like "Scale read error: Scale Error: ...", and the inner
        /// exception is not kept.
        /// </summary>
        public double ReadScale()
        {
            ScaleResults results = new ScaleResults();

            try
            {
                // Resolved on each read, so the container registration decides whether one scale
                // instance is shared.
                IScale scale = _container.Resolve<IScale>();
                results = scale.Read();

                if (results.Error == true)
                {
                    throw new Exception("Scale Error: " + results.Message);
                }

                if (results.Weight.HasValue == false)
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
