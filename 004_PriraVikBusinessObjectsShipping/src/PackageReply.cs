using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The reply for one package of a shipment: its tracking number, label images, charges and
    /// routing, and the package it was made for.
    /// </summary>
    [Serializable]
    public class PackageReply : ICloneable
    {
        [Description("NOTIMPORTABLE")]
        public string ID { get; set; }

        [Description("Shipment ID")]
        public string ShipmentID { get; set; }

        [Description("Error")]
        public bool Error { get; set; }

        [Description("Status")]
        public ShipmentStatus Status { get; set; }

        [Description("Tracking Number")]
        public TrackingNumbers TrackingNumber { get; set; }

        [Description("Total Package Weight")]
        public decimal TotalPackageWeight { get; set; }

        [Description("Signature Type")]
        public SignatureTypes SignatureType { get; set; }

        [Description("NOTIMPORTABLE")]
        public List<string> LabelBuffers { get; set; }

        [Description("Deferred Label")]
        public bool DeferredLabelFlag { get; set; }

        [Description("Charges")]
        public Charges Charges { get; set; }

        [Description("COD")]
        public CODReply COD { get; set; }

        [Description("Transit Time")]
        public TransitTimes TransitTime { get; set; }

        [Description("Barcodes")]
        public BarCodes Barcodes { get; set; }

        [Description("URSA")]
        public Ursa URSA { get; set; }

        [Description("Messages")]
        public List<Message> Messages { get; set; }

        [Description("Return Tag")]
        public ReturnTagDetail ReturnTag { get; set; }

        [Description("References")]
        public References References { get; set; }

        [Description("Package")]
        public Package PackageDetails { get; set; }

        [Description("NOTIMPORTABLE")]
        public string Transacation { get; set; }

        public PackageReply()
        {
            ID = "";
            ShipmentID = "";
            Status = ShipmentStatus.Open;
            TrackingNumber = new TrackingNumbers();
            SignatureType = SignatureTypes.NONE;
            LabelBuffers = new List<string>();
            Charges = new Charges();
            COD = new CODReply();
            TransitTime = new TransitTimes();
            Barcodes = new BarCodes();
            URSA = new Ursa();
            Messages = new List<Message>();
            ReturnTag = new ReturnTagDetail();
            References = new References();
            Transacation = "";
        }

        /// <summary>
        /// The reply of a one-package transaction, for the given package: the reply's first
        /// tracking number, labels, charges and routing, with the package's references and weight.
        /// </summary>
        public PackageReply(ShipmentReply reply, Package package)
            : this()
        {
            ID = reply.ID;
            ShipmentID = reply.ShipmentID;
            Error = reply.Error;
            Status = reply.Status;
            if (reply.TrackingNumber.Count > 0)
                TrackingNumber = reply.TrackingNumber[0].CloneObject();
            LabelBuffers.AddRange(reply.LabelBuffers);
            DeferredLabelFlag = reply.DeferredLabelFlag;
            Charges = reply.Charges.CloneObject();
            COD = reply.COD.CloneObject();
            TransitTime = reply.TransitTime.CloneObject();
            Barcodes = reply.Barcodes.CloneObject();
            URSA = reply.URSA.CloneObject();
            foreach (Message m in reply.Messages)
                Messages.Add(m.CloneObject());
            ReturnTag = reply.ReturnTag.CloneObject();
            Transacation = reply.Transacation;
            if (package != null)
            {
                PackageDetails = package;
                References = package.References.CloneObject();
                TotalPackageWeight = Convert.ToDecimal(package.Weight);
                SignatureType = package.SpecialServices.SignatureOptions.IsEnabled
                    ? package.SpecialServices.SignatureOptions.SignatureType
                    : SignatureTypes.NONE;
            }
        }

        public PackageReply CloneObject()
        {
            PackageReply p = (PackageReply)MemberwiseClone();
            p.TrackingNumber = TrackingNumber.CloneObject();
            p.LabelBuffers = new List<string>(LabelBuffers);
            p.Charges = Charges.CloneObject();
            p.COD = COD.CloneObject();
            p.TransitTime = TransitTime.CloneObject();
            p.Barcodes = Barcodes.CloneObject();
            p.URSA = URSA.CloneObject();
            p.Messages = new List<Message>();
            foreach (Message m in Messages)
                p.Messages.Add(m.CloneObject());
            p.ReturnTag = ReturnTag.CloneObject();
            p.References = References.CloneObject();
            p.PackageDetails = PackageDetails?.CloneObject();
            return p;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
