/*
 * Carries the result of a shipment transaction: identifiers, flags, weights, service, charges,
 * routing stations, tracking numbers, label buffers, per-package replies, addresses, payment and
 * status. Nearly every property is plain storage over a private field, and none is computed from
 * another. The constructor gives each nested member a fresh object, empty list or empty string,
 * except MeterNumber, which stays null, and ShipDate, which stays at DateTime's default.
 * CloneObject rebuilds the whole reply by calling CloneObject on each nested object and cloning
 * list elements one by one, so it relies on none of those members being null. The messages
 * property flattens the message list into one newline-separated string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Shipment Reply from an attempted transactional request
    /// </summary>
    [Serializable]
    public class ShipmentReply : ICloneable
    {
            /// <summary>
            /// These are the backing fields, one per property. Counts, weights and flags are stored
            /// as given, so whoever fills the reply must keep them consistent.
            /// </summary>
            private string _ID;   
            private bool _Error;
            private string _TransactionPlatform;
            private decimal _TotalShipmentWeight;
            private int _PackageCount;
            private string _ServiceTypeNumericCode;
            private ServiceType _Service;
            /// <summary>
            /// Holds one string per label. CloneObject copies the list but not the strings, which
            /// is enough because strings cannot change.
            /// </summary>
            private List<string> _LabelBuffers;
            private string _ShipmentID;
            private string _PackageSequence;
            private bool _DeferredLabelFlag;
            private Charges _Charges;
            private CODReply _COD;
            private TransitTimes _TransitTime;
            private BarCodes _Barcodes;
            private List<Message> _Messages;
            private Station _OriginStation;
            private Station _DestinationStation;
            private TrackingNumbers _MasterTrackingNumber;
            /// <summary>
            /// Holds the per-package tracking numbers, kept separate from the single master number
            /// and the IPD overnight documents number.
            /// </summary>
            private List<TrackingNumbers> _TrackingNumber;
            private TrackingNumbers _IPDOvernightDocumentsTrackingNumber;
            private InternationalReply _International;
            private Ursa _URSA;
            private string _Transacation;
            private decimal _DIMWeight;
            private List<PackageReply> _Packages;
            private ShipmentStatus _Status;
            private EmailLabelDetail  _emailLabel;
            private ReturnTagDetail _returnTag;
            private SenderAddress _Sender;
            private RecipientAddress _Recipient;
            private Payment _PaymentType;
            /// <summary>
            /// The constructor never sets this field, so it stays null until assigned.
            /// </summary>
            private string _MeterNumber;
            /// <summary>
            /// The constructor never sets this field, so a new reply holds DateTime.MinValue here.
            /// </summary>
            private DateTime _ShipDate;
            private bool _MasterIPDShipment;
            private bool _Deleted;
            #region Accessors
            /// <summary>
            /// This plain flag is false on a new reply and is carried over by CloneObject. Nothing
            /// in this class acts on it.
            /// </summary>
            [Description("Deleted Flag")]
            public bool Deleted
            {
                get
                {
                    return _Deleted;
                }
                set
                {
                    _Deleted = value;
                }
            }
            /// <summary>
            /// The constructor gives this no explicit default, so it starts as false. CloneObject
            /// copies it.
            /// </summary>
            [Description("Is Master IPD Shipment")]
            public bool MasterIPDShipment
            {
                get
                {
                    return _MasterIPDShipment;
                }
                set
                {
                    _MasterIPDShipment = value;
                }

            }

            /// <summary>
            /// This is null on a new reply, unlike the other string properties, which start empty.
            /// </summary>
            [Description("Meter Number")]
            public string MeterNumber
            {
                get
                {
                    return _MeterNumber;
                }
                set
                {
                    _MeterNumber = value;
                }

            }
            [Description("Shipment Date")]
            public DateTime ShipDate
            {
                get
                {
                    return _ShipDate;
                }
                set
                {
                    _ShipDate = value;
                }
            }
            /// <summary>
            /// The shipping processing platform of this transaction.
            /// </summary>
            [Description("Shipping Engine Platform")]
            public string TransactionPlatform
            {
                get
                {
                    return _TransactionPlatform;
                }
                set
                {
                    _TransactionPlatform = value;
                }
            }
            /// <summary>
            /// Sender, Recipient and PaymentType each start as new objects. CloneObject clones them
            /// rather than sharing them.
            /// </summary>
            [Description("Sender")]
            public SenderAddress Sender
            {
                get
                {
                    return _Sender;
                }
                set
                {
                    _Sender = value;
                }

            }
            
            [Description("Recipient")]
            public RecipientAddress Recipient
            {
                get
                {
                    return _Recipient;
                }
                set
                {
                    _Recipient = value;
                }

            }
            [Description("Payment Method")]
            public Payment PaymentType
            {
                get
                {
                    return _PaymentType;
                }
                set
                {
                    _PaymentType = value;
                }

            }

            /// <summary>
            /// ID and ShipmentID are two separate strings, both empty on a new reply, and neither
            /// is derived from the other.
            /// </summary>
            [Description("ID")]
            public string ID
            {
                get
                {
                    return _ID;
                }
                set
                {
                    _ID = value;
                }
            }
            /// <summary>
            /// This flag is independent of Messages. Adding a message does not set it, and setting
            /// it does not require a message.
            /// </summary>
            [Description("Error")]
            public bool Error
            {
                get
                {
                    return _Error;
                }
                set
                {
                    _Error = value;
                }
            }
            /// <summary>
            /// The weight is stored as given. It is not summed from Packages, and DIMWeight is kept
            /// as a separate value.
            /// </summary>
            [Description("Total Shipment Weight")]
            public decimal TotalShipmentWeight
            {
                get
                {
                    return _TotalShipmentWeight;
                }
                set
                {
                    _TotalShipmentWeight = value;
                }
            }
            /// <summary>
            /// The count is stored as given. It is not tied to Packages.Count or
            /// TrackingNumber.Count.
            /// </summary>
            [Description("Package Count")]
            public int PackageCount
            {
                get
                {
                    return _PackageCount;
                }
                set
                {
                    _PackageCount = value;
                }
            }
            /// <summary>
            /// This string code sits alongside the Service enum, and neither is updated when the
            /// other changes.
            /// </summary>
            [Description("Service Code")]
            public string ServiceTypeNumericCode
            {
                get
                {
                    return _ServiceTypeNumericCode;
                }
                set
                {
                    _ServiceTypeNumericCode = value;
                }
            }
            [Description("Service")]
            public ServiceType Service
            {
                get
                {
                    return _Service;
                }
                set
                {
                    _Service = value;
                }
            }
            /// <summary>
            /// The setter replaces the list reference. A list handed in here is shared with the
            /// caller until the reply is cloned.
            /// </summary>
            [Description("Label Buffers")]
            public List<string> LabelBuffers
            {
                get
                {
                    return _LabelBuffers;
                }
                set
                {
                    _LabelBuffers = value;
                }
            }
            [Description("Shipment ID")]
            public string ShipmentID
            {
                get
                {
                    return _ShipmentID;
                }
                set
                {
                    _ShipmentID = value;
                }
            }
            /// <summary>
            /// The sequence is held as a string rather than a number, and it is empty by default.
            /// </summary>
            [Description("Package Sequence")]
            public string PackageSequence
            {
                get
                {
                    return _PackageSequence;
                }
                set
                {
                    _PackageSequence = value;
                }
            }
            [Description("Deferred Label Flag")]
            public bool DeferredLabelFlag
            {
                get
                {
                    return _DeferredLabelFlag;
                }
                set
                {
                    _DeferredLabelFlag = value;
                }
            }
            /// <summary>
            /// The setter replaces the whole object. The constructor supplies a new Charges, so
            /// this property is not null on a fresh reply.
            /// </summary>
            [Description("Total Shipment Charges")]
            public Charges Charges
            {
                get
                {
                    return _Charges;
                }
                set
                {
                    _Charges = value;
                }
            }
            [Description("COD")]
            public CODReply COD
            {
                get
                {
                    return _COD;
                }
                set
                {
                    _COD = value;
                }
            }
            [Description("Transit Time")]
            public TransitTimes TransitTime
            {
                get
                {
                    return _TransitTime;
                }
                set
                {
                    _TransitTime = value;
                }
            }
            [Description("Barcodes")]
            public BarCodes Barcodes
            {
                get
                {
                    return _Barcodes;
                }
                set
                {
                    _Barcodes = value;
                }
            }
            /// <summary>
            /// The messages property below loops over this list, so the list must not be null when
            /// that property is read.
            /// </summary>
            [Description("Message")]
            public List<Message> Messages
            {
                get
                {
                    return _Messages;
                }
                set
                {
                    _Messages = value;
                }
            }
            /// <summary>
            /// Origin and destination each get their own Station instance in the constructor. On a
            /// new reply, changing one leaves the other alone.
            /// </summary>
            [Description("Origin Station")]
            public Station OriginStation
            {
                get
                {
                    return _OriginStation;
                }
                set
                {
                    _OriginStation = value;
                }
            }
            [Description("Destination Station")]
            public Station DestinationStation
            {
                get
                {
                    return _DestinationStation;
                }
                set
                {
                    _DestinationStation = value;
                }
            }
            [Description("Master Tracking Number")]
            public TrackingNumbers MasterTrackingNumber
            {
                get
                {
                    return _MasterTrackingNumber;
                }
                set
                {
                    _MasterTrackingNumber = value;
                }
            }
            [Description("Tracking Number")]
            public List<TrackingNumbers> TrackingNumber
            {
                get
                {
                    return _TrackingNumber;
                }
                set
                {
                    _TrackingNumber = value;
                }
            }
            /// <summary>
            /// This is a third tracking-number slot, separate from MasterTrackingNumber and the
            /// TrackingNumber list. It has its own empty instance by default.
            /// </summary>
            [Description("IPD Overnight Document Tracking Number")]
            public TrackingNumbers IPDOvernightDocumentsTrackingNumber
            {
                get
                {
                    return _IPDOvernightDocumentsTrackingNumber;
                }
                set
                {
                    _IPDOvernightDocumentsTrackingNumber = value;
                }
            }
            [Description("International")]
            public InternationalReply International
            {
                get
                {
                    return _International;
                }
                set
                {
                    _International = value;
                }
            }
            [Description("URSA")]
            public Ursa URSA
            {
                get
                {
                    return _URSA;
                }
                set
                {
                    _URSA = value;
                }
            }
            [Description("Transaction")]
            public string Transacation
            {
                get
                {
                    return _Transacation;
                }
                set
                {
                    _Transacation = value;
                }
            }
            [Description("DIM Weight")]
            public decimal DIMWeight
            {
                get
                {
                    return _DIMWeight;
                }
                set
                {
                    _DIMWeight = value;
                }
            }
            [Description("Packages")]
            public List<PackageReply> Packages
            {
                get
                {
                    return _Packages;
                }
                set
                {
                    _Packages = value;
                }
            }
            [Description("Shipment Status")]
            public ShipmentStatus Status
            {
                get
                {
                    return _Status;
                }
                set
                {
                    _Status = value;
                }
            }
            /// <summary>
            /// Like the other nested members, EmailLabel and ReturnTag start as new instances and
            /// are copied through CloneObject.
            /// </summary>
            [Description("Email Label")]
            public EmailLabelDetail EmailLabel
            {
                get { return _emailLabel; }
                set { _emailLabel = value; }
            }
            [Description("Return Tag")]
            public ReturnTagDetail ReturnTag
            {
                get { return _returnTag; }
                set { _returnTag = value; }
            }
        
            #endregion
            #region Methods
            /// <summary>
            /// Appends each message's ToString() followed by a newline. Two messages whose text is
            /// A and B give "A\nB\n", and an empty list gives an empty string. A null Messages list
            /// throws NullReferenceException.
            /// </summary>
            public string messages
            {
                get
                {
                    string s = "";
                    foreach (Message M in Messages)
                    {
                        s += M.ToString() + "\n";
                    }
                    return s;
                }
            }

            /// <summary>
            /// Every nested object and list is created here, so properties can be read and
            /// CloneObject can run without null checks. Assigning null to any of them later makes
            /// CloneObject throw.
            /// </summary>
            public ShipmentReply()
            {
                this.Deleted = false;                
                this.Error = false;
                this.ID = "";
                this.TotalShipmentWeight = 0;
                this.PackageCount = 0;
                this.LabelBuffers = new List<string>();
                this.ShipmentID = "";
                this.PackageSequence = "";
                this.DeferredLabelFlag = false;                
                this.Charges = new Charges();
                this.COD = new CODReply();
                this.TransitTime = new TransitTimes();
                this.Barcodes = new BarCodes();
                // Messages starts empty, so the messages property returns an empty string on a new
                // reply instead of throwing.
                this.Messages = new List<Message>();
                this.OriginStation = new Station();
                this.DestinationStation = new Station();
                this.MasterTrackingNumber = new TrackingNumbers();
                this.TrackingNumber = new List<TrackingNumbers>();
                this.IPDOvernightDocumentsTrackingNumber = new TrackingNumbers();
                this.International = new InternationalReply();
                this.URSA = new Ursa();
                this.Transacation = "";
                this.DIMWeight = 0;
                this.ServiceTypeNumericCode = "";
                this.Packages = new List<PackageReply>();
                // A new reply starts with status Open and Service NONE.
                this.Status = ShipmentStatus.Open;
                this.EmailLabel = new EmailLabelDetail();
                this.ReturnTag = new ReturnTagDetail();
                this.Service = ServiceType.NONE;
                this.Sender = new SenderAddress();
                this.Recipient = new RecipientAddress();
                this.PaymentType = new Payment();
                this.TransactionPlatform = "";
            }
            
            /// <summary>
            /// Value types and strings are assigned directly. Each nested object is copied through
            /// its own CloneObject, and each list is rebuilt, so the copy holds new list and nested
            /// instances rather than the source's.
            /// </summary>
            public ShipmentReply CloneObject()
            {
                // The constructor gives the new instance its own defaults, and each of them is
                // overwritten below.
                ShipmentReply S = new ShipmentReply();
                S.Deleted = this.Deleted;
                S.Error = this.Error;
                S.ID = this.ID;
                S.TotalShipmentWeight = this.TotalShipmentWeight;
                S.PackageCount = this.PackageCount;
                // A fresh list is filled with the same strings. Adding or removing labels on the
                // copy leaves the source list alone.
                S.LabelBuffers = new List<string>();
                foreach (string L in this.LabelBuffers) S.LabelBuffers.Add(L);
                S.ShipmentID = this.ShipmentID;
                S.PackageSequence = this.PackageSequence;
                S.DeferredLabelFlag = this.DeferredLabelFlag;
                // Each nested object is copied through its own CloneObject. A null nested member
                // throws NullReferenceException at its line.
                S.Charges = this.Charges.CloneObject();
                S.COD = this.COD.CloneObject();
                S.TransitTime = this.TransitTime.CloneObject();
                S.Barcodes = this.Barcodes.CloneObject();
                S.Messages = new List<Message>();
                // Messages are cloned one by one into a new list, keeping their order.
                foreach (Message M in this.Messages) S.Messages.Add(M.CloneObject());
                S.OriginStation = this.OriginStation.CloneObject();
                S.DestinationStation = this.DestinationStation.CloneObject();
                S.MasterTrackingNumber = this.MasterTrackingNumber.CloneObject();
                S.TrackingNumber = new List<TrackingNumbers>();
                // Tracking numbers are cloned into a new list in the same order.
                foreach (TrackingNumbers T in this.TrackingNumber) S.TrackingNumber.Add(T.CloneObject());
                S.IPDOvernightDocumentsTrackingNumber = this.IPDOvernightDocumentsTrackingNumber.CloneObject();
                S.International = this.International.CloneObject();
                S.URSA = this.URSA.CloneObject();
                S.Transacation = this.Transacation;
                S.DIMWeight = this.DIMWeight;
                S.ServiceTypeNumericCode = this.ServiceTypeNumericCode;
                S.Packages = new List<PackageReply>();
                // Package replies are cloned element by element, keeping their order.
                foreach (PackageReply P in this.Packages) S.Packages.Add(P.CloneObject());
                S.Status = this.Status;
                S.EmailLabel = this.EmailLabel.CloneObject();
                S.ReturnTag = this.ReturnTag.CloneObject();
                S.Service = this.Service;
                S.Sender = this.Sender.CloneObject();
                S.Recipient = this.Recipient.CloneObject();
                S.PaymentType = this.PaymentType.CloneObject();
                S.TransactionPlatform = this.TransactionPlatform;
                // These three are copied as plain values, so a null MeterNumber or a MinValue
                // ShipDate carries over as is.
                S.MeterNumber = this.MeterNumber;
                S.ShipDate = this.ShipDate;
                S.MasterIPDShipment = this.MasterIPDShipment;
                return S;
            }

            #endregion

            #region ICloneable Members

            /// <summary>
            /// This is the ICloneable entry point. It returns the CloneObject result typed as
            /// object.
            /// </summary>
            public object Clone()
            {
                return this.CloneObject();
            }

            #endregion
    }
}
