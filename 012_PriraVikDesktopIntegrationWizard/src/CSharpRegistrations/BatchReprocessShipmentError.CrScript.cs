/*
 * Registers a batch reprocess hook tied to shipment errors, passing a Shipment, its ShipmentReply
 * and the computer and user name strings. Unlike the other registrations it writes each member as
 * a full get block and declares BeforeEvent last, which C# allows because interface members may be
 * implemented in any order. Properties builds a new four-element array on every read.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System;
    using System.Collections.Generic;
    using PriraVik.BusinessObjects.Shipping;
    using PriraVik.Client.Infrastructure.Integration;
    using PriraVik.Shipping.Integration;
    using System.Windows;

    public class BatchReprocessShipmentError : ICSharpScriptActionItem
    {

        public string EventListeningID
        {
            get
            {
                return "Shipping_Batch_AfterError_SHIPMENT_Export_20161020";
            }
        }

        /// <summary>
        /// MethodName reorders the words of the class name, so neither can be derived from the
        /// other.
        /// </summary>
        public string MethodName
        {
            get
            {
                return "ReprocessBatchShipmentError";
            }
        }

        public string Name
        {
            get
            {
                return "Shipping: Before Batch Reprocess Shipment Error";
            }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                List<CSharpScriptProperty> returnList = new List<CSharpScriptProperty>();
                CSharpScriptProperty shipmentProperty = new CSharpScriptProperty();
                shipmentProperty.ObjectCastName = "shipment";
                shipmentProperty.ObjectConstantID = "Object";
                shipmentProperty.ObjectTypeFullName = typeof(Shipment).FullName;
                shipmentProperty.SubPath = "shipment";
                returnList.Add(shipmentProperty);

                CSharpScriptProperty replyProperty = new CSharpScriptProperty();
                replyProperty.ObjectCastName = "reply";
                replyProperty.ObjectConstantID = "Object";
                // Here the reply keeps the cast name reply, whereas the confirm-shipment hook
                // exposes the same ShipmentReply type as addPackageShippingReply.
                replyProperty.ObjectTypeFullName = typeof(ShipmentReply).FullName;
                replyProperty.SubPath = "reply";
                returnList.Add(replyProperty);

                // computerName is added before userName, the reverse of the create and confirm
                // hooks, and no group name entry follows.
                CSharpScriptProperty computerNameProperty = new CSharpScriptProperty();
                computerNameProperty.ObjectCastName = "computerName";
                computerNameProperty.ObjectConstantID = "Object";
                computerNameProperty.ObjectTypeFullName = typeof(string).FullName;
                computerNameProperty.SubPath = "ComputerName";
                returnList.Add(computerNameProperty);

                CSharpScriptProperty userNameProperty = new CSharpScriptProperty();
                userNameProperty.ObjectCastName = "userName";
                userNameProperty.ObjectConstantID = "Object";
                userNameProperty.ObjectTypeFullName = typeof(string).FullName;
                userNameProperty.SubPath = "UserName";
                returnList.Add(userNameProperty);


                // Four descriptors: shipment, reply, computerName, userName.
                return returnList.ToArray();
            }
        }

        public bool BeforeEvent
        {
            get
            {
                // BeforeEvent is true here, as in AfterHoldFileStatusChanged; every other
                // registration in this set returns false.
                return true;
            }
        }
    }
}
