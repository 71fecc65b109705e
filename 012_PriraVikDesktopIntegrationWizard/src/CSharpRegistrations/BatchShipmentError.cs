/*
 * Describes one C# script hook for the integration wizard through constant ICSharpScriptActionItem
 * members. Its event ID names SHIPMENT where the two return-error registrations name RETURNS,
 * while its four inputs match theirs entry for entry. BeforeEvent is false, as in
 * BatchReturnError.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System.Collections.Generic;
    using PriraVik.BusinessObjects.Shipping;
    using PriraVik.Client.Infrastructure.Integration;

    public class BatchShipmentError : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        /// <summary>
        /// False here; of the three batch error registrations, only BatchReprocessReturnError
        /// returns true.
        /// </summary>
        public bool BeforeEvent
        {
            get { return false; }
        }

        public string EventListeningID
        {
            get
            {
                return "Shipping_Batch_AfterError_SHIPMENT_Export_20161020";
            }
        }

        public string MethodName
        {
            get { return "AfterBatchShipmentError"; }
         }

        public string Name
        {
            get { return "Shipping: After Batch Shipment Error"; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // A fresh list is built on each read and copied out by ToArray, so callers never
                // share one array.
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();

                // The four entries, in order, are shipment and reply with their business types,
                // then computerName and userName as strings.
                properties.Add(new CSharpScriptProperty()
                {
                    ObjectCastName = "shipment",
                    ObjectConstantID = "Object",
                    ObjectTypeFullName = typeof(Shipment).FullName,
                    SubPath = "shipment",
                });

                properties.Add(new CSharpScriptProperty()
                {
                    ObjectCastName = "reply",
                    ObjectConstantID = "Object",
                    ObjectTypeFullName = typeof(ShipmentReply).FullName,
                    SubPath = "reply",
                });

                properties.Add(new CSharpScriptProperty()
                {
                    ObjectCastName = "computerName",
                    ObjectConstantID = "Object",
                    ObjectTypeFullName = typeof(string).FullName,
                    SubPath = "ComputerName",
                });

                // ObjectTypeFullName is "System.String" here, since typeof(string).FullName
                // returns that name, and ObjectConstantID stays "Object" as in every entry.
                properties.Add(new CSharpScriptProperty()
                {
                    ObjectCastName = "userName",
                    ObjectConstantID = "Object",
                    ObjectTypeFullName = typeof(string).FullName,
                    SubPath = "UserName",
                });

                return properties.ToArray();
            }
        }

        #endregion ICSharpScriptActionItem Members
    }
}
