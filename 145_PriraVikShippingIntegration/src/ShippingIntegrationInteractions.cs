/*
 * Lets code request an object that only event subscribers can supply. GetShippingObject raises
 * GetShippingObjects with a fresh GetObjectEventArgs carrying the requested type, and returns
 * whatever a handler wrote to ReturnedValue.
 */
using System;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.Events;

namespace PriraVik.Shipping.Integration
{
    public class ShippingIntegrationInteractions : IShippingIntegrationInteractions
    {
        public event GetObjectFromScreenEvent GetShippingObjects;

        public object GetShippingObject(GetShippingObjectTypes type)
        {
            // With no subscriber the result is null, the same as when handlers leave ReturnedValue
            // untouched.
            if (GetShippingObjects != null)
            {
                GetObjectEventArgs args = new GetObjectEventArgs();
                args.ObjectType = type;

                // All subscribers share one args object, so with several handlers the last one to
                // set ReturnedValue wins.
                GetShippingObjects.Invoke(args);

                return args.ReturnedValue;
            }
            else
                return null;
        }
    }

    public class GetObjectEventArgs : EventArgs
    {
        public object ReturnedValue { get; set; }
        public GetShippingObjectTypes ObjectType { get; set; }

        public GetObjectEventArgs()
        {
            ReturnedValue = null;
            ObjectType = GetShippingObjectTypes.NONE;
        }
    }
}
