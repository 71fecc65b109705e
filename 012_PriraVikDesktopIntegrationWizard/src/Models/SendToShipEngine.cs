/*
 * Defines plain data models for shipping events: after a package is added, after a shipment is
 * processed, before a label prints, a close request with its reply, and a package deletion.
 * Description attributes give each property a display label. Constructors set defaults, stamping
 * the local time when the object is created and, in three of the classes, the machine name.
 */
using System;
using System.ComponentModel;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models
{
    public class AfterAddPackageToShipmentModel
    {
        [Description("Shipment")]
        public PriraVik.BusinessObjects.Shipping.Shipment shipment { get; set; }
        [Description("Reply")]
        public PriraVik.BusinessObjects.Shipping.ShipmentReply reply { get; set; }
        [Description("Package Index")]
        public int packageIndex { get; set; }
        [Description("Process Time")]
        public DateTime ProcessTime { get; set; }
        [Description("Computer Name")]
        public string ComputerName { get; set; }
        [Description("User Name")]
        public string UserName { get; set; }

        /// <summary>
        /// packageIndex starts at -1, unlike EditPackage, which starts at 0. ComputerName starts
        /// empty here instead of holding the machine name, as AfterShipment does.
        /// </summary>
        public AfterAddPackageToShipmentModel()
        {
            shipment = null;
            reply = null;
            this.packageIndex = -1;
            ProcessTime = DateTime.Now;
            ComputerName = "";
            UserName = "";
        }
    }

    /// <summary>
    /// The serializable marker is not inherited, which is why BeforeLabelPrintModel carries its
    /// own. Binary serialization also needs any Shipment or ShipmentReply value held to be
    /// serializable.
    /// </summary>
    [Serializable()]
    public class AfterShipment
    {
        [Description("Shipment")]
        public PriraVik.BusinessObjects.Shipping.Shipment shipment { get; set; }
        [Description("Reply")]
        public PriraVik.BusinessObjects.Shipping.ShipmentReply reply { get; set; }
        [Description("Process Time")]
        public DateTime ProcessTime { get; set; }
        [Description("Computer Name")]
        public string ComputerName { get; set; }
        [Description("User Name")]
        public string UserName { get; set; }
        [Description("Group Name")]
        public string GroupName { get; set; }

        /// <summary>
        /// UserName is not assigned, so it stays null until a caller sets it. ComputerName and
        /// ProcessTime are captured when the object is created.
        /// </summary>
        public AfterShipment()
        {
            shipment = null;
            reply = null;
            ProcessTime = DateTime.Now;
            ComputerName = System.Environment.MachineName;
            GroupName = "";
        }
    }

    [Serializable()]
    public class BeforeLabelPrintModel : AfterShipment
    {
        [Description("Shipment")]
        public string fileSpec { get; set; }

        /// <summary>
        /// The base constructor has already set these same values. The repeated assignments leave
        /// them equal, except that ProcessTime is taken again a moment later.
        /// </summary>
        public BeforeLabelPrintModel()
        {
            fileSpec = "";
            shipment = null;
            reply = null;
            ProcessTime = DateTime.Now;
            ComputerName = System.Environment.MachineName;
            GroupName = "";

        }
    }

    /// <summary>
    /// Unlike the other models, these properties carry no Description labels, and both start null.
    /// </summary>
    public class Close
    {
        public PriraVik.BusinessObjects.Shipping.CloseRequest request { get; set; }
        public PriraVik.BusinessObjects.Shipping.CloseReply reply { get; set; }

        public Close()
        {
            request = null;
            reply = null;
        }
    }

    public class DeletePackage
    {
        [Description("Tracking Number")]
        public string trackingNumber { get; set; }
        [Description("Master Tracking Number")]
        public string masterTrackingNumber { get; set; }
        [Description("Open Ship ID")]
        public string openShipID { get; set; }
        [Description("Confirmed Package")]
        public bool confirmedPackage { get; set; }
        [Description("Deletion Type")]
        public string DeleteType { get; set; }
        [Description("Deletion Time")]
        public DateTime DeletionTime { get; set; }
        [Description("User Name")]
        public string UserName { get; set; }
        [Description("Computer Name")]
        public string MachineName { get; set; }
        [Description("Shipment Details")]
        public PriraVik.BusinessObjects.Shipping.ShipmentWriteBackInformation ShipmentInformation { get; set; }

        /// <summary>
        /// Every property gets a non-null default. DeleteType starts as "Package" and UserName as
        /// "Unknown", and ShipmentInformation is a new empty instance, unlike the shipment fields
        /// of the other models.
        /// </summary>
        public DeletePackage()
        {
            trackingNumber = "";
            masterTrackingNumber = "";
            openShipID = "";
            confirmedPackage = false;
            DeletionTime = System.DateTime.Now;
            DeleteType = "Package";
            UserName = "Unknown";
            MachineName = System.Environment.MachineName;
            ShipmentInformation = new PriraVik.BusinessObjects.Shipping.ShipmentWriteBackInformation();
        }
    }
}
