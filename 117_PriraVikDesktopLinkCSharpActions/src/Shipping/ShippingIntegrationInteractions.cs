/*
 * Answers object requests by raising GetShippingObjects synchronously with a fresh
 * GetObjectEventArgs and returning whatever a handler put in ReturnedValue.
 */
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism;
using Unity;
using System;
using System.Windows.Interop;
using PriraVik.BusinessObjects.Shipping.Events;
using System.Windows;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Desktop.Link.CSharpActions.Shipping
{
    public class ShippingIntegrationInteractions : IShippingIntegrationInteractions
    {
        public event GetObjectFromScreenEvent GetShippingObjects;

        public object GetShippingObject(GetShippingObjectTypes type)
        {
            object ret = null;
            // With no handler attached the result is null. With several handlers, each sees the
            // same args, so the last one to set ReturnedValue wins.
            if (GetShippingObjects != null)
            {
                GetObjectEventArgs args = new GetObjectEventArgs();
                args.ObjectType = type;
                GetShippingObjects(args);
                ret = args.ReturnedValue;
            }

            return ret;
        }

    }
    public class GetObjectEventArgs : EventArgs
    {

        public object ReturnedValue { get; set; }
        public GetShippingObjectTypes ObjectType { get; set; }

        /// <summary>
        /// These defaults mean an unanswered request yields null, and an ObjectType nobody sets
        /// reads as NONE.
        /// </summary>
        public GetObjectEventArgs()
        {
            ReturnedValue = null;
            ObjectType = GetShippingObjectTypes.NONE;
        }
    }
}
