/*
 * Registers the after-delete-shipment hook with the same six inputs as AfterDeletePackage:
 * confirmedPackage as a bool, plus tracking number, master tracking number, open-ship ID, user
 * name and delete type as strings. Apart from the identity strings, the two lists are built alike,
 * so a change to one can be compared against the other. The getter builds a new list and array per
 * call.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System;
    using System.Collections.Generic;
    using PriraVik.Client.Infrastructure.Integration;
    using PriraVik.Shipping.Integration;
    using System.Windows;

    public class AfterDeleteShipment : ICSharpScriptActionItem
    {
        public bool BeforeEvent => false;

        public string EventListeningID => "Shipping_AFTER_DELETE_SHIPMENT_20150313";

        public string MethodName => "AfterDeleteShipment";

        public string Name => "Shipping: After Delete Shipment";

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // No Shipment object is described, so a script gets identifiers and a flag, not
                // the deleted shipment itself.
                List<CSharpScriptProperty> returnList = new List<CSharpScriptProperty>();
                CSharpScriptProperty confirmedPackageProperty = new CSharpScriptProperty();
                confirmedPackageProperty.ObjectCastName = "confirmedPackage";
                confirmedPackageProperty.ObjectConstantID = "Object";
                // Even for a whole shipment, the bool entry keeps the name confirmedPackage.
                confirmedPackageProperty.ObjectTypeFullName = typeof(bool).FullName;
                confirmedPackageProperty.SubPath = "confirmedPackage";
                returnList.Add(confirmedPackageProperty);
                CSharpScriptProperty trackingNumberProperty = new CSharpScriptProperty();
                trackingNumberProperty.ObjectCastName = "trackingNumber";
                trackingNumberProperty.ObjectConstantID = "Object";
                trackingNumberProperty.ObjectTypeFullName = typeof(string).FullName;
                trackingNumberProperty.SubPath = "trackingNumber";
                returnList.Add(trackingNumberProperty);
                // Two tracking number strings are listed, each with a SubPath of the same name.
                CSharpScriptProperty masterTrackingNumberProperty = new CSharpScriptProperty();
                masterTrackingNumberProperty.ObjectCastName = "masterTrackingNumber";
                masterTrackingNumberProperty.ObjectConstantID = "Object";
                masterTrackingNumberProperty.ObjectTypeFullName = typeof(string).FullName;
                masterTrackingNumberProperty.SubPath = "masterTrackingNumber";
                returnList.Add(masterTrackingNumberProperty);
                CSharpScriptProperty openShipIDProperty = new CSharpScriptProperty();
                openShipIDProperty.ObjectCastName = "openShipID";
                openShipIDProperty.ObjectConstantID = "Object";
                openShipIDProperty.ObjectTypeFullName = typeof(string).FullName;
                openShipIDProperty.SubPath = "openShipID";
                returnList.Add(openShipIDProperty);
                // userName is the only identity string here; computer and group names are not
                // passed.
                CSharpScriptProperty userNameProperty = new CSharpScriptProperty();
                userNameProperty.ObjectCastName = "userName";
                userNameProperty.ObjectConstantID = "Object";
                userNameProperty.ObjectTypeFullName = typeof(string).FullName;
                userNameProperty.SubPath = "UserName";
                returnList.Add(userNameProperty);
                CSharpScriptProperty deleteTypeProperty = new CSharpScriptProperty();
                // Here the cast name is lower-case deleteType and the SubPath is DeleteType, with
                // the capital in the path like UserName above it.
                deleteTypeProperty.ObjectCastName = "deleteType";
                deleteTypeProperty.ObjectConstantID = "Object";
                deleteTypeProperty.ObjectTypeFullName = typeof(string).FullName;
                deleteTypeProperty.SubPath = "DeleteType";
                returnList.Add(deleteTypeProperty);
                // Returns the six descriptors in insertion order.
                return returnList.ToArray();
            }
        }
    }
}
