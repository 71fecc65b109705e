using System;
using System.ComponentModel;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.Shipping.LormeVik
{
    /// <summary>
    /// The outcome of a network step of SocketServer: success and the message to log.
    /// Both values are fixed by the constructor.
    /// </summary>
    public class NetworkStatus
    {
        public string Message { get; private set; }
        public bool Success { get; private set; }

        public NetworkStatus(bool suc, string msg)
        {
            Success = suc;
            Message = msg;
        }
    }

    /// <summary>
    /// A transaction about to be sent: Continue false stops the send, and a handler may change
    /// TransacationString before it goes out.
    /// </summary>
    public class SendTransactionEvent : EventArgs
    {
        public bool Continue { get; set; }
        public string TransacationString { get; set; }

        public SendTransactionEvent(bool cont, string transaction)
        {
            Continue = cont;
            TransacationString = transaction;
        }
    }

    /// <summary>
    /// A transaction that was sent and the reply read back.
    /// </summary>
    public class TransacationSentEventArgs : EventArgs
    {
        public string InputTransaction { get; set; }
        public string OutputTransaction { get; set; }
    }

    /// <summary>
    /// Raised before a confirm is sent; Continue false stops it. A new instance continues.
    /// </summary>
    public class confirmShipmentEventArgs : EventArgs
    {
        public bool Continue { get; set; }
        public string CancelMessage { get; set; }

        public confirmShipmentEventArgs()
        {
            Continue = true;
            CancelMessage = "";
        }
    }

    /// <summary>
    /// Raised before an add-package transaction is sent: the shipment, the transaction text and
    /// the package it adds; Continue false stops it.
    /// </summary>
    public class AddPackageTransacationEventArgs : EventArgs
    {
        public Shipment Shipment { get; set; }
        public bool Continue { get; set; }
        public string TransacationString { get; set; }
        public int PackageNumber { get; set; }

        public AddPackageTransacationEventArgs(ref Shipment shipment, bool cont, string transaction, int packageNumber)
        {
            Shipment = shipment;
            Continue = cont;
            TransacationString = transaction;
            PackageNumber = packageNumber;
        }
    }

    /// <summary>
    /// Enum helpers for the transaction header (the same as the copy in 092's Models).
    /// </summary>
    public static class EnumFunctions
    {
        /// <summary>
        /// The Description of the member, or its name when it has none.
        /// </summary>
        public static string GetDescription(Enum en)
        {
            System.Reflection.MemberInfo[] memInfo = en.GetType().GetMember(en.ToString());

            if (memInfo != null && memInfo.Length > 0)
            {
                object[] attrs = memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);

                if (attrs != null && attrs.Length > 0)
                    return ((DescriptionAttribute)attrs[0]).Description;
            }
            return en.ToString();
        }
    }
}
