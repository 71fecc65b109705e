/*
 * Registers the after-IPD-delete hook, which, unlike the IPD create and confirm hooks, passes an
 * IPD item rather than an IPDReply. The single descriptor is named ipdItem, carries the full name
 * of the IPD type and leaves SubPath empty; a new array is built on each read of Properties.
 */
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.CSharpRegistrations
{
    using System;
    using System.Collections.Generic;
    using PriraVik.BusinessObjects.Shipping;
    using PriraVik.Client.Infrastructure.Integration;
    using PriraVik.Shipping.Integration;
    using System.Windows;

    public class AfterIPDDelete : ICSharpScriptActionItem
    {
        public bool BeforeEvent => false;

        public string EventListeningID => "Shipping_AFTER_IPD_DELETE_20150313";

        public string MethodName => "AfterIPDDelete";

        public string Name => "Shipping: After IPD Delete";

        public CSharpScriptProperty[] Properties
        {
            get
            {
                List<CSharpScriptProperty> returnList = new List<CSharpScriptProperty>();
                CSharpScriptProperty ipdItemProperty = new CSharpScriptProperty();
                ipdItemProperty.ObjectCastName = "ipdItem";
                ipdItemProperty.ObjectConstantID = "Object";
                // typeof(IPD).FullName records the item type itself.
                ipdItemProperty.ObjectTypeFullName = typeof(IPD).FullName;
                ipdItemProperty.SubPath = "";
                returnList.Add(ipdItemProperty);

                return returnList.ToArray();
            }
        }
    }
}
