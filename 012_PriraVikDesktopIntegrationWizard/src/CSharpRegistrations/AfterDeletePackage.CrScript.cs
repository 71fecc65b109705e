/*
 * Registers the after-delete-package hook, which describes six loosely typed inputs instead of one
 * business object: a bool named confirmedPackage, then tracking number, master tracking number,
 * open-ship ID, user name and delete type, all five as strings. No Package or Shipment descriptor
 * is included, so scripts get only these values. Properties returns a new array on each read.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System;
    using System.Collections.Generic;
    using PriraVik.Client.Infrastructure.Integration;
    using PriraVik.Shipping.Integration;
    using System.Windows;

    public class AfterDeletePackage : ICSharpScriptActionItem
    {
        public bool BeforeEvent => false;

        public string EventListeningID => "Shipping_AFTER_DELETE_PACKAGE_20150313";

        public string MethodName => "AfterDeletePackage";

        public string Name => "Shipping: After Delete Package";

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // All descriptors here set ObjectConstantID to Object whether the described type
                // is bool or string.
                List<CSharpScriptProperty> returnList = new List<CSharpScriptProperty>();
                CSharpScriptProperty confirmedPackageProperty = new CSharpScriptProperty();
                confirmedPackageProperty.ObjectCastName = "confirmedPackage";
                confirmedPackageProperty.ObjectConstantID = "Object";
                // typeof(bool).FullName gives System.Boolean.
                confirmedPackageProperty.ObjectTypeFullName = typeof(bool).FullName;
                confirmedPackageProperty.SubPath = "confirmedPackage";
                returnList.Add(confirmedPackageProperty);
                CSharpScriptProperty trackingNumberProperty = new CSharpScriptProperty();
                trackingNumberProperty.ObjectCastName = "trackingNumber";
                trackingNumberProperty.ObjectConstantID = "Object";
                trackingNumberProperty.ObjectTypeFullName = typeof(string).FullName;
                trackingNumberProperty.SubPath = "trackingNumber";
                returnList.Add(trackingNumberProperty);
                // masterTrackingNumber is a separate entry from trackingNumber, so both numbers
                // are offered side by side.
                CSharpScriptProperty masterTrackingNumberProperty = new CSharpScriptProperty();
                masterTrackingNumberProperty.ObjectCastName = "masterTrackingNumber";
                masterTrackingNumberProperty.ObjectConstantID = "Object";
                masterTrackingNumberProperty.ObjectTypeFullName = typeof(string).FullName;
                masterTrackingNumberProperty.SubPath = "masterTrackingNumber";
                returnList.Add(masterTrackingNumberProperty);
                // openShipID is typed as string, the same type AfterOpenShipIDGeneration uses for
                // the ID it passes.
                CSharpScriptProperty openShipIDProperty = new CSharpScriptProperty();
                openShipIDProperty.ObjectCastName = "openShipID";
                openShipIDProperty.ObjectConstantID = "Object";
                openShipIDProperty.ObjectTypeFullName = typeof(string).FullName;
                openShipIDProperty.SubPath = "openShipID";
                returnList.Add(openShipIDProperty);
                // Unlike the create and confirm hooks, only the user name is passed; there are no
                // computer or group name entries.
                CSharpScriptProperty userNameProperty = new CSharpScriptProperty();
                userNameProperty.ObjectCastName = "userName";
                userNameProperty.ObjectConstantID = "Object";
                userNameProperty.ObjectTypeFullName = typeof(string).FullName;
                userNameProperty.SubPath = "UserName";
                returnList.Add(userNameProperty);
                CSharpScriptProperty deleteTypeProperty = new CSharpScriptProperty();
                deleteTypeProperty.ObjectCastName = "DeleteType";
                deleteTypeProperty.ObjectConstantID = "Object";
                deleteTypeProperty.ObjectTypeFullName = typeof(string).FullName;
                deleteTypeProperty.SubPath = "deleteType";
                returnList.Add(deleteTypeProperty);

                // Six descriptors, ordered confirmedPackage, trackingNumber, masterTrackingNumber,
                // openShipID, userName, delete type.
                return returnList.ToArray();
            }
        }
    }
}
