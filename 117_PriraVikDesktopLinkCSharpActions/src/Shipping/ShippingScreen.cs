/*
 * Gives callers get and set access to each section of the single-shipment screen, such as
 * recipient, payment, packages, commodities and trade documents. Every getter goes through
 * GetShippingObject, which resolves the shipping integration service on each call, asks it for one
 * request type and casts the reply to the section's type. Every setter goes through
 * Object_SendToScreen, which publishes the object on the event aggregator. ClearScreen publishes a
 * separate clear event, and ReadScale turns a resolved scale's reading into a double. Apart from
 * the three injected services there is no shared state, so calls need no particular order.
 */
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Interop;

namespace PriraVik.Desktop.Link.CSharpActions.Shipping
{
    public class ShippingScreen
    {
        private IEventAggregator _eventaggregator;
        private IUnityContainer _container;
        private ILogger _logger;
        /// <summary>
        /// No argument is checked. A null aggregator silences every setter, but ClearScreen has no
        /// such check and needs a non-null one.
        /// </summary>
        public ShippingScreen(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger)
        {
            _eventaggregator = eventaggregator;
            _container = container;
            _logger = logger;

        }


        /// <summary>
        /// The local request type is mapped onto the integration enum by member name; for example,
        /// Commodites parses to the integration member named Commodites. A name missing from the
        /// integration enum makes Enum.Parse throw ArgumentException.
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
            if (_eventaggregator != null)
            {
                PublishObjectPayload payload = new PublishObjectPayload();
                payload.ModuleName = "Shipping";
                // The module and screen names route the payload to the single-shipment screen;
                // LANNEVELShippingScreen sends the same module with a different screen name.
                payload.ModuleScreen = "Shipping";
                payload.ObjectToSend = objectBeingSentToScreen;
                _eventaggregator.GetEvent<PublishObjectEvent>().Publish(payload);
            }
        }


        /// <summary>
        /// Errors from Resolve, from Read or from the two checks below all leave as a plain
        /// Exception prefixed "Scale read error: ". The caller gets the message text but not the
        /// inner exception.
        /// </summary>
        public double ReadScale()
        {
            ScaleResults sr = new ScaleResults();

            try
            {
                IScale scale = _container.Resolve<IScale>();


                sr = scale.Read();

                // The error flag is tested first, so it takes precedence even when the result also
                // carries a weight.
                if (sr.Error==true)
                {
                    throw new Exception("Scale Error: " + sr.Message);
                }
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



        public void Shipment_Set(Shipment s)
        {
            Object_SendToScreen(s);
        }

        /// <summary>
        /// Sends the Recipient request type but casts to RecipientAddress. A null reply gives null;
        /// a reply of another type throws InvalidCastException.
        /// </summary>
        public RecipientAddress Recipient_Get()
        {
            return (RecipientAddress)GetShippingObject(GetShippingObjectTypes.Recipient);
        }
        public void Recipient_Set(RecipientAddress r)
        {

            Object_SendToScreen(r);
        }

        /// <summary>
        /// The argument's static type picks the Recipient_Set overload, and both publish the object
        /// unchanged.
        /// </summary>
        public void Recipient_Set(Recipient r)
        {
             Object_SendToScreen(r);
        }

        public Payment Payment_Get()
        {
            return (Payment)GetShippingObject(GetShippingObjectTypes.PaymentType);
        }
        public void Payment_Set(Payment p)
        {
          Object_SendToScreen(p);
        }



        public DutyTaxPayment DutyTaxesPayment_Get()
        {
            return (DutyTaxPayment)GetShippingObject(GetShippingObjectTypes.DutyTaxesPaymentType);
        }

        public void DutyTaxesPayment_Set(DutyTaxPayment d)
        {
            Object_SendToScreen(d);
        }

        public ServiceType Service_Get()
        {
            return (ServiceType)GetShippingObject(GetShippingObjectTypes.ServiceType);
        }
        public void Service_Set(ServiceType s)
        {

            Object_SendToScreen(s);
        }

        /// <summary>
        /// Returns System.Enum, so the boxed enum value comes back with its concrete type unstated
        /// and callers must cast or inspect it. A reply that is not an enum throws
        /// InvalidCastException.
        /// </summary>
        public Enum PackageType_Get()
        {
            return (Enum)GetShippingObject(GetShippingObjectTypes.PackageType);
        }

        public void ElectronicTradeDocuments_Set(ElectronicTradeDocuments d)
        {
            Object_SendToScreen(d);
        }

 

        public ElectronicTradeDocuments ElectronicTradeDocuments_Get()
        {
            return (ElectronicTradeDocuments)GetShippingObject(GetShippingObjectTypes.ETD);
        }


        public void PackageType_Set(PackageTypes p)
        {
            Object_SendToScreen(p);
        }

        public void PackageType_Set(AdmissibilityPackageType p)
        {
            Object_SendToScreen(p);
        }


        /// <summary>
        /// The request name Commodites must match the integration enum exactly, because
        /// GetShippingObject maps by name; renaming it in only one enum breaks this getter at
        /// runtime.
        /// </summary>
        public Commodities Commodities_Get()
        {
            return (Commodities)GetShippingObject(GetShippingObjectTypes.Commodites);
        }
        public void Commodities_Set(Commodities c)
        {
            Object_SendToScreen(c);
        }

        public Packages Packages_Get()
        {
            return (Packages)GetShippingObject(GetShippingObjectTypes.Packages);
        }

        public void Packages_Set(Packages p)
        {
            Object_SendToScreen(p);
        }

        public Shipment Shipment_Get()
        {
            return (Shipment)GetShippingObject(GetShippingObjectTypes.Shipment);

        }

        public CommercialInvoice CommercialInvoice_Get()
        {
            return (CommercialInvoice)GetShippingObject(GetShippingObjectTypes.CommercialInvoice);
        }
        public void CommercialInvoice_Set(CommercialInvoice ci)
        {
            Object_SendToScreen(ci);
        }

        public InternationalDocuments InternationalDocuments_Get()
        {
            return (InternationalDocuments)GetShippingObject(GetShippingObjectTypes.InternationalDocument);
        }

        public void InternationalDocuments_Set(InternationalDocuments id)
        {
            Object_SendToScreen(id);
        }

        public SpecialServices SpecialServicesShipmentLevel_Get()
        {

            return (SpecialServices)GetShippingObject(GetShippingObjectTypes.SpecialServicesShipmentLevel);
        }

        public void SpecialServicesShipmentLevel_Set(SpecialServices s)
        {

            Object_SendToScreen(s);
        }


        /// <summary>
        /// Uses the plain Package request type rather than the multi-piece screen's
        /// LANNEVELScreen_Package, so the reply comes from this screen.
        /// </summary>
        public PriraVik.BusinessObjects.Shipping.Package Package_Get()
        {
            return (PriraVik.BusinessObjects.Shipping.Package)GetShippingObject(GetShippingObjectTypes.Package);
        }


        public void Package_Set(PriraVik.BusinessObjects.Shipping.Package p)
        {

            Object_SendToScreen(p);
        }

        public void Package_Set(Package p)
        {

            Object_SendToScreen(p);
        }



        public AlternateReturnAddress AlternateReturn_Get()
        {
           
                return (AlternateReturnAddress)GetShippingObject(GetShippingObjectTypes.AlternateReturnAddress);

        }

        public void AlternateReturn_Set(AlternateReturnAddress a)
        {
          

            Object_SendToScreen(a);
                
        }

        public PriraVik.BusinessObjects.Shipping.References References_Get()
        {
            return (PriraVik.BusinessObjects.Shipping.References)GetShippingObject(GetShippingObjectTypes.References);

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
            return (PriraVik.BusinessObjects.Shipping.Dimensions)GetShippingObject(GetShippingObjectTypes.Dimensions);

        }

        /// <summary>
        /// Unlike References and Package, Dimensions has only the fully qualified setter in this
        /// class.
        /// </summary>
        public void Dimensions_Set(PriraVik.BusinessObjects.Shipping.Dimensions d)
        {

            Object_SendToScreen(d);


        }

        public void International_Set(International i)
        {
            Object_SendToScreen(i);
        }

        public International International_Get()
        {
            return (International)GetShippingObject(GetShippingObjectTypes.International);
        }


        /// <summary>
        /// Publishes ClearScreenEvent rather than a PublishObjectEvent, so no module or screen name
        /// travels with it. _eventaggregator is used here without the null check that
        /// Object_SendToScreen makes.
        /// </summary>
        public void ClearScreen()
        {
            string noop = "";
            _eventaggregator.GetEvent<ClearScreenEvent>().Publish(noop);
        }


    }
}
