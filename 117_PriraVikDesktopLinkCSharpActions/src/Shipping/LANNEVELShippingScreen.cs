/*
 * Lets callers read and write parts of the multi-piece shipping screen through the application's
 * container and event aggregator. A read resolves the shipping integration service, asks it for an
 * object by request type and casts the answer. A write wraps the object in a payload and publishes
 * it, and nothing comes back to the caller. The class keeps no state beyond the three injected
 * services, so it needs no call order. ReadScale resolves a scale from the same container and
 * turns its result into a double or an exception.
 */
using PriraVik.BusinessObjects.Shipping.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Linq;
using System.Windows.Interop;

namespace PriraVik.Desktop.Link.CSharpActions.Shipping
{
      public class LANNEVELShippingScreen
    {
          private IEventAggregator _eventaggregator;
          private IUnityContainer _container;
          private ILogger _logger;

          /// <summary>
          /// The arguments are stored as given and none is checked; a null aggregator later makes
          /// every setter a silent no-op.
          /// </summary>
          public LANNEVELShippingScreen(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger)
        {
            _eventaggregator = eventaggregator;
            _container = container;
            _logger = logger;
        }

          /// <summary>
          /// The request type moves between two enums by member name: objectType.ToString() gives a
          /// name such as LANNEVELScreen_Package, and Enum.Parse finds the integration member with
          /// that exact name. If the integration enum lacks that name, Enum.Parse throws
          /// ArgumentException. The service is resolved on each call.
          /// </summary>
          private object GetShippingObject(GetShippingObjectTypes objectType)
          {
              PriraVik.Shipping.Integration.IShippingIntegrationInteractions ss = _container.Resolve<PriraVik.Shipping.Integration.IShippingIntegrationInteractions>();
              if (ss == null)
                  throw new Exception("Shipping Integration Interaction Service could not be resolved.");
              return ss.GetShippingObject((PriraVik.Shipping.Integration.GetShippingObjectTypes)Enum.Parse(typeof(PriraVik.Shipping.Integration.GetShippingObjectTypes), objectType.ToString()));
          }

          private void Object_SendToScreen(object objectBeingSentToScreen)
          {
              // Without an aggregator nothing is published and nothing is reported, so a caller
              // cannot tell that the object was not delivered.
              if (_eventaggregator != null)
              {
                  PublishObjectPayload payload = new PublishObjectPayload();
                  payload.ModuleName = "Shipping";
                  // "ShippingLANNEVEL" targets the multi-piece screen, so setters here never reach the
                  // single-shipment screen.
                  payload.ModuleScreen = "ShippingLANNEVEL";
                  payload.ObjectToSend = objectBeingSentToScreen;
                  _eventaggregator.GetEvent<PublishObjectEvent>().Publish(payload);
              }
          }

        public PriraVik.BusinessObjects.Shipping.Package Package_Get()
          {
              // The LANNEVELScreen_ request types keep the answer coming from the multi-piece screen
              // rather than the single-shipment one.
              return (PriraVik.BusinessObjects.Shipping.Package)GetShippingObject(GetShippingObjectTypes.LANNEVELScreen_Package);
          }

        /// <summary>
        /// Both Package_Set overloads publish identically, and the argument's static type picks
        /// which one binds. The object reaches the screen with its runtime type unchanged.
        /// </summary>
        public void Package_Set(Package p)
          {

              Object_SendToScreen(p);
          }

        public void Package_Set(PriraVik.BusinessObjects.Shipping.Package p)
        {

            Object_SendToScreen(p);
        }


        /// <summary>
        /// A null reply from the service stays null after the cast, but a reply of another type
        /// throws InvalidCastException here.
        /// </summary>
        public PriraVik.BusinessObjects.Shipping.References References_Get()
        {
            return (PriraVik.BusinessObjects.Shipping.References)GetShippingObject(GetShippingObjectTypes.LANNEVELScreen_References);

        }

        public void References_Set(PriraVik.BusinessObjects.Shipping.References r)
        {

            Object_SendToScreen(r);

        }

        public void References_Set(References r)
        {

            Object_SendToScreen(r);

        }

        public PriraVik.BusinessObjects.Shipping.Dimensions Dimensions_Get()
        {
            return (PriraVik.BusinessObjects.Shipping.Dimensions)GetShippingObject(GetShippingObjectTypes.LANNEVELScreen_Dimensions);

        }

        public void Dimensions_Set(PriraVik.BusinessObjects.Shipping.Dimensions d)
        {

            Object_SendToScreen(d);


        }


        public void Dimensions_Set(Dimensions d)
        {

            Object_SendToScreen(d);


        }

        /// <summary>
        /// Any failure inside the try, including a failed Resolve, is rethrown as a plain Exception
        /// with the message prefixed "Scale read error: ". A flagged scale fault therefore reads
        /// "Scale read error: Scale Error: ...", and the original exception type is not kept.
        /// </summary>
        public double ReadScale()
        {
            ScaleResults sr = new ScaleResults();

            try
            {
                IScale scale = _container.Resolve<IScale>();


                sr = scale.Read();

                if (sr.Error == true)
                {
                    throw new Exception("Scale Error: " + sr.Message);
                }
                // A read can report no error and still carry no weight; the .Value access below
                // depends on this check.
                if (sr.Weight == null)
                {
                    throw new Exception("Scale Error: a weight was not read from the scale.");
                }


                return Convert.ToDouble(sr.Weight.Value);

            }
            catch (Exception ex)
            {

                throw new Exception("Scale read error: " + ex.Message);
            }
        }
    }
}
