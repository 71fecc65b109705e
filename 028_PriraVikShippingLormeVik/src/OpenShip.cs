/*
 * Runs open-shipment, close, meter, tracking-number, IPD, LTL, delete and label-reprint requests
 * against a host reached through SocketServer, turning each business request into an
 * FSMSTransaction and each reply into a business reply object. Every operation creates one GUID
 * and passes it, in order, through the creation, before-send, after-send and conversion hooks of
 * an ITransactionProcessingService resolved from the container. A cancel from any of the first
 * three hooks ends the operation with a bare Error reply. Multi-package shipments are built by one
 * first ship call plus one AddPackage call per further package, and the public Ship overload
 * chooses between the IPD, LTL, new-shipment and continued-shipment paths. Charges returned after
 * each added package are treated as running totals and split into per-package amounts by
 * subtracting the previous total, while SumCharges adds package charges back up into shipment
 * totals.
 */
using PriraVik.BusinessObjects.Enums;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.Enums;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Message = PriraVik.BusinessObjects.Shipping.Message;
using ShipmentStatus = PriraVik.BusinessObjects.Shipping.ShipmentStatus;
using SmartPostServiceTypes = PriraVik.BusinessObjects.Shipping.SmartPostServiceTypes;

namespace PriraVik.Shipping.LormeVik
{
    /// <summary>
    /// Keeps no state between operations besides the three injected services; each operation
    /// creates its own GUID and request/reply transactions and receives the SocketServer by ref
    /// from its caller.
    /// </summary>
    public class OpenShip
    {
        /// <summary>
        /// Source of ITransactionProcessingService for every hook method below; when it is null
        /// every hook returns false, so nothing can cancel an operation.
        /// </summary>
        IUnityContainer _container;
        ILogger _logger;
        IEventAggregator _eventAggregator;

        /// <summary>
        /// Rebuilds s.Charges as the sum of every package's charges, for both the list and the net
        /// charge blocks. Scalar amounts and the four tax amounts are added field by field, while
        /// discounts and surcharges are merged by Type into one entry per type. The merged lists
        /// are only assigned to s.Charges at the end, so an exception part way through leaves
        /// scalar totals partly summed and the shipment's original discount and surcharge lists in
        /// place. Reads s.Charges.ListCharge, NetCharge and their Tax objects straight after
        /// construction, so a new Charges must provide those sub-objects.
        /// </summary>
        private void SumCharges(ref ShipmentReply s, List<PackageReply> packages)
        {
            s.Charges = new Charges();
            // Four separate accumulators, because list and net blocks carry their own discount and
            // surcharge sets and must not be merged with each other.
            List<Discount> listDiscount = new List<Discount>();
            List<Surcharge> listSurcharge = new List<Surcharge>();

            List<Discount> netDiscount = new List<Discount>();
            List<Surcharge> netSurcharge = new List<Surcharge>();
            foreach (PackageReply pkg in packages)
            {
                // BilledWeight lives on Charges itself rather than on either charge block, so it
                // is summed once per package and not per block.
                s.Charges.BilledWeight = s.Charges.BilledWeight + pkg.Charges.BilledWeight;
                s.Charges.ListCharge.BaseCharge = s.Charges.ListCharge.BaseCharge + pkg.Charges.ListCharge.BaseCharge;
                s.Charges.ListCharge.CustomerHandlingCharge = s.Charges.ListCharge.CustomerHandlingCharge + pkg.Charges.ListCharge.CustomerHandlingCharge;
                s.Charges.ListCharge.EffectiveNetDiscount = s.Charges.ListCharge.EffectiveNetDiscount + pkg.Charges.ListCharge.EffectiveNetDiscount;
                s.Charges.ListCharge.MinimumPackageCharge = s.Charges.ListCharge.MinimumPackageCharge + pkg.Charges.ListCharge.MinimumPackageCharge;
                s.Charges.ListCharge.NetCharge = s.Charges.ListCharge.NetCharge + pkg.Charges.ListCharge.NetCharge;
                s.Charges.ListCharge.TotalCustomerHandlingCharge = s.Charges.ListCharge.TotalCustomerHandlingCharge + pkg.Charges.ListCharge.TotalCustomerHandlingCharge;
                s.Charges.ListCharge.TotalDiscountAmount = s.Charges.ListCharge.TotalDiscountAmount + pkg.Charges.ListCharge.TotalDiscountAmount;
                s.Charges.ListCharge.TotalSurcharge = s.Charges.ListCharge.TotalSurcharge + pkg.Charges.ListCharge.TotalSurcharge;
                s.Charges.ListCharge.Tax.GoodsAndServicesSalesTax = s.Charges.ListCharge.Tax.GoodsAndServicesSalesTax + pkg.Charges.ListCharge.Tax.GoodsAndServicesSalesTax;
                s.Charges.ListCharge.Tax.HarmonizedSalesTax = s.Charges.ListCharge.Tax.HarmonizedSalesTax + pkg.Charges.ListCharge.Tax.HarmonizedSalesTax;
                s.Charges.ListCharge.Tax.MexicoIVATax = s.Charges.ListCharge.Tax.MexicoIVATax + pkg.Charges.ListCharge.Tax.MexicoIVATax;
                s.Charges.ListCharge.Tax.QuebecSalesTax = s.Charges.ListCharge.Tax.QuebecSalesTax + pkg.Charges.ListCharge.Tax.QuebecSalesTax;
                foreach (Discount dis in pkg.Charges.ListCharge.Discounts)
                {
                    // Each accumulator holds at most one entry per Type, since a new type is only
                    // ever added through the else branch; this is what keeps Single from throwing.
                    // Example: package one has a type A discount of 5 and package two has type A
                    // of 3 and type B of 2, giving A = 8 and B = 2.
                    if (listDiscount.Any(e => e.Type == dis.Type))
                    {
                        listDiscount.Single(e => e.Type == dis.Type).Amount = listDiscount.Single(e => e.Type == dis.Type).Amount + dis.Amount;
                    }
                    else
                    {
                        // The first discount of a type is added through CloneObject, and later
                        // amounts of that type are added onto this entry rather than onto the
                        // package's own discount.
                        listDiscount.Add(dis.CloneObject());
                    }
                }
                foreach (Surcharge sur in pkg.Charges.ListCharge.Surcharges)
                {
                    if (listSurcharge.Any(e => e.Type == sur.Type))
                    {
                        listSurcharge.Single(e => e.Type == sur.Type).Amount = listSurcharge.Single(e => e.Type == sur.Type).Amount + sur.Amount;
                    }
                    else
                    {
                        listSurcharge.Add(sur.CloneObject());
                    }
                }

                // Same accumulation for the net block; unlike the list block it also sums
                // NetFreightCharge.
                s.Charges.NetCharge.BaseCharge = s.Charges.NetCharge.BaseCharge + pkg.Charges.NetCharge.BaseCharge;
                s.Charges.NetCharge.CustomerHandlingCharge = s.Charges.NetCharge.CustomerHandlingCharge + pkg.Charges.NetCharge.CustomerHandlingCharge;
                s.Charges.NetCharge.EffectiveNetDiscount = s.Charges.NetCharge.EffectiveNetDiscount + pkg.Charges.NetCharge.EffectiveNetDiscount;
                s.Charges.NetCharge.MinimumPackageCharge = s.Charges.NetCharge.MinimumPackageCharge + pkg.Charges.NetCharge.MinimumPackageCharge;
                s.Charges.NetCharge.NetCharge = s.Charges.NetCharge.NetCharge + pkg.Charges.NetCharge.NetCharge;
                s.Charges.NetCharge.TotalCustomerHandlingCharge = s.Charges.NetCharge.TotalCustomerHandlingCharge + pkg.Charges.NetCharge.TotalCustomerHandlingCharge;
                s.Charges.NetCharge.TotalDiscountAmount = s.Charges.NetCharge.TotalDiscountAmount + pkg.Charges.NetCharge.TotalDiscountAmount;
                s.Charges.NetCharge.TotalSurcharge = s.Charges.NetCharge.TotalSurcharge + pkg.Charges.NetCharge.TotalSurcharge;
                s.Charges.NetCharge.Tax.GoodsAndServicesSalesTax = s.Charges.NetCharge.Tax.GoodsAndServicesSalesTax + pkg.Charges.NetCharge.Tax.GoodsAndServicesSalesTax;
                s.Charges.NetCharge.Tax.HarmonizedSalesTax = s.Charges.NetCharge.Tax.HarmonizedSalesTax + pkg.Charges.NetCharge.Tax.HarmonizedSalesTax;
                s.Charges.NetCharge.Tax.MexicoIVATax = s.Charges.NetCharge.Tax.MexicoIVATax + pkg.Charges.NetCharge.Tax.MexicoIVATax;
                s.Charges.NetCharge.Tax.QuebecSalesTax = s.Charges.NetCharge.Tax.QuebecSalesTax + pkg.Charges.NetCharge.Tax.QuebecSalesTax;
                s.Charges.NetCharge.NetFreightCharge = s.Charges.NetCharge.NetFreightCharge + pkg.Charges.NetCharge.NetFreightCharge;
                foreach (Discount dis in pkg.Charges.NetCharge.Discounts)
                {
                    if (netDiscount.Any(e => e.Type == dis.Type))
                    {
                        netDiscount.Single(e => e.Type == dis.Type).Amount = netDiscount.Single(e => e.Type == dis.Type).Amount + dis.Amount;
                    }
                    else
                    {
                        netDiscount.Add(dis.CloneObject());
                    }
                }
                foreach (Surcharge sur in pkg.Charges.NetCharge.Surcharges)
                {
                    if (netSurcharge.Any(e => e.Type == sur.Type))
                    {
                        netSurcharge.Single(e => e.Type == sur.Type).Amount = netSurcharge.Single(e => e.Type == sur.Type).Amount + sur.Amount;
                    }
                    else
                    {
                        netSurcharge.Add(sur.CloneObject());
                    }
                }
            }
            // Assigning the merged lists last replaces whatever lists the new Charges object
            // started with.
            s.Charges.ListCharge.Discounts = listDiscount;
            s.Charges.ListCharge.Surcharges = listSurcharge;
            s.Charges.NetCharge.Discounts = netDiscount;
            s.Charges.NetCharge.Surcharges = netSurcharge;
        }
        /// <summary>
        /// Parses a raw reply transaction and turns its charges into the difference from
        /// LastShipment's charges, as used for one added package. Any exception is swallowed: if
        /// parsing fails the caller gets an empty ShipmentReply, and if reading
        /// LastShipment.Charges fails the parsed reply keeps its charges unchanged.
        /// </summary>
        public ShipmentReply ParseShipment(FSMSTransaction t, ShipmentReply LastShipment)
        {
            ShipmentReply reply = new ShipmentReply();
            try
            {
                reply = ConvertShipReply.ParseShipment(t);
                // parseCharges builds a new Charges object but parseTaxes inside it changes the
                // parsed reply's Tax objects in place, so the parsed tax amounts are already
                // differences after this call.
                reply.Charges = parseCharges(LastShipment.Charges, reply.Charges);
            }
            catch (Exception) { }
            return reply;
        }
        /// <summary>
        /// Public entry point that clears reply.Charges and totals reply.Packages into it; used by
        /// ShipIPD after all packages are collected. Exceptions are swallowed, so a failure leaves
        /// reply.Charges partly summed rather than propagating.
        /// </summary>
        public void SumCharges(ref ShipmentReply reply)
        {
            try
            {
                reply.Charges = new Charges();
                SumCharges(ref reply, reply.Packages);
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Converts two running-total Charges into the amount added between them, with last as the
        /// earlier total and n as the newer. Non-additive values such as DimWeightUsed and RateZone
        /// are copied from n. Any exception returns whatever had been filled in so far, so a null
        /// last yields a Charges with only default values.
        /// </summary>
        private Charges parseCharges(Charges last, Charges n)
        {
            Charges charge = new Charges();
            try
            {
                // BilledWeight is turned into an absolute difference. Example: last 10 and n 7
                // give -3, flipped to 3; last 7 and n 10 give 3 directly.
                charge.BilledWeight = n.BilledWeight - last.BilledWeight;
                if (charge.BilledWeight < 0)
                {
                    charge.BilledWeight = charge.BilledWeight * -1;
                }
                charge.DimWeightUsed = n.DimWeightUsed;
                // The list and net blocks are diffed independently with the same rules; their
                // amounts keep their sign, unlike BilledWeight.
                charge.ListCharge = parseCharge(last.ListCharge, n.ListCharge);
                charge.NetCharge = parseCharge(last.NetCharge, n.NetCharge);
                charge.RateZone = n.RateZone;
            }
            catch (Exception) { }
            return charge;
        }

        /// <summary>
        /// Diffs surcharge lists by Type, pairing each new entry with the first earlier entry of
        /// the same type. Types found only in newPkg pass through unchanged, types found only in
        /// last are dropped, and matched types become the absolute difference. Example: last has
        /// type A 4, new has type A 6 and type B 1, giving A 2 and B 1.
        /// </summary>
        private List<Surcharge> parseSurcharges(List<Surcharge> last, List<Surcharge> newPkg)
        {
            List<Surcharge> reply;
            // With no earlier surcharges the new list object itself is returned, not a copy, so
            // later changes to either list affect both.
            if (last.Count == 0)
            {
                reply = newPkg;
            }
            else
            {
                reply = new List<Surcharge>();
                try
                {
                    foreach (Surcharge s in newPkg)
                    {
                        // The per-entry catch lets one failing entry be skipped while the rest are
                        // still diffed.
                        try
                        {
                            var lastSurcharge = last.Where(x => x.Type == s.Type).ToList();
                            if (lastSurcharge.Count == 0)
                            {
                                reply.Add(s);
                            }
                            else
                            {
                                decimal amount = new decimal();
                                // Example: s.Amount 3 and last 5 give -2, which is flipped to 2,
                                // so a surcharge that shrank and one that grew by the same amount
                                // look alike.
                                amount = s.Amount - lastSurcharge[0].Amount;
                                if (amount < 0)
                                {
                                    amount = amount * -1;
                                }
                                // The rebuilt surcharge keeps the new entry's Description along
                                // with its Type.
                                reply.Add(new Surcharge(amount, s.Type, s.Description));
                            }
                        }
                        catch (Exception ex)
                        {
                            string error = ex.Message.ToString();
                        }
                    }
                }
                catch (Exception) { }
            }

            return reply;
        }

        /// <summary>
        /// Same pairing and absolute-difference rules as parseSurcharges, applied to discounts:
        /// first match by Type, unmatched new entries pass through, entries only in last are
        /// dropped, and an empty last returns the newPkg list object itself.
        /// </summary>
        private List<Discount> parseDiscounts(List<Discount> last, List<Discount> newPkg)
        {
            List<Discount> reply;
            if (last.Count == 0)
            {
                reply = newPkg;
            }
            else
            {
                reply = new List<Discount>();
                try
                {
                    foreach (Discount d in newPkg)
                    {
                        try
                        {
                            var lastDiscount = last.Where(x => x.Type == d.Type).ToList();
                            if (lastDiscount.Count == 0)
                            {
                                reply.Add(d);
                            }
                            else
                            {
                                decimal amount = new decimal();
                                amount = d.Amount - lastDiscount[0].Amount;
                                if (amount < 0)
                                {
                                    amount = amount * -1;
                                }
                                // The rebuilt discount carries only Amount and Type from the new
                                // entry.
                                reply.Add(new Discount { Amount = amount, Type = d.Type });
                            }
                        }
                        catch (Exception ex)
                        {
                            string error = ex.Message.ToString();
                        }
                    }
                }
                catch (Exception) { }
            }

            return reply;
        }
        /// <summary>
        /// Subtracts last's four tax amounts from newPkg in place and returns that same object, so
        /// the caller's Taxes now hold signed differences. Calling this twice with the same newPkg
        /// subtracts last twice. An exception, such as a null last, returns newPkg with whatever
        /// subtractions already ran.
        /// </summary>
        private Taxes parseTaxes(Taxes last, Taxes newPkg)
        {
            try
            {
                newPkg.GoodsAndServicesSalesTax = newPkg.GoodsAndServicesSalesTax - last.GoodsAndServicesSalesTax;
                newPkg.HarmonizedSalesTax = newPkg.HarmonizedSalesTax - last.HarmonizedSalesTax;
                newPkg.MexicoIVATax = newPkg.MexicoIVATax - last.MexicoIVATax;
                newPkg.QuebecSalesTax = newPkg.QuebecSalesTax - last.QuebecSalesTax;
            }
            catch (Exception) { }
            return newPkg;
        }

        /// <summary>
        /// Diffs one charge block field by field, keeping signed results, and copies RateReturnCode
        /// and RateScale from the newer block. Example: last BaseCharge 20, n BaseCharge 32 and
        /// EffectiveNetDiscount moving from 1 to 3 give BaseCharge 12 and EffectiveNetDiscount 2.
        /// </summary>
        private Charge parseCharge(Charge last, Charge n)
        {
            Charge reply = new Charge();
            try
            {
                reply.BaseCharge = n.BaseCharge - last.BaseCharge;
                reply.CustomerHandlingCharge = n.CustomerHandlingCharge - last.CustomerHandlingCharge;
                reply.Discounts = parseDiscounts(last.Discounts, n.Discounts);
                reply.EffectiveNetDiscount = n.EffectiveNetDiscount - last.EffectiveNetDiscount;
                reply.MinimumPackageCharge = n.MinimumPackageCharge - last.MinimumPackageCharge;
                reply.NetCharge = n.NetCharge - last.NetCharge;
                reply.RateReturnCode = n.RateReturnCode;
                reply.RateScale = n.RateScale;
                reply.Surcharges = parseSurcharges(last.Surcharges, n.Surcharges);
                // reply.Tax is the same object as n.Tax after this call, because parseTaxes
                // returns the instance it changed.
                reply.Tax = parseTaxes(last.Tax, n.Tax);
                // When the newer total is zero, reply.TotalCustomerHandlingCharge is left at the
                // value a new Charge starts with rather than becoming minus the earlier total.
                if (n.TotalCustomerHandlingCharge == 0)
                {
                    n.TotalCustomerHandlingCharge = 0;
                }
                else
                {
                    reply.TotalCustomerHandlingCharge = n.TotalCustomerHandlingCharge - last.TotalCustomerHandlingCharge;
                }
                reply.TotalDiscountAmount = n.TotalDiscountAmount - last.TotalDiscountAmount;
                reply.TotalSurcharge = n.TotalSurcharge - last.TotalSurcharge;
                // NetFreightCharge is derived from the already diffed values instead of diffed
                // itself. Example: BaseCharge difference 12 and EffectiveNetDiscount difference 2
                // give 10.
                reply.NetFreightCharge = reply.BaseCharge - reply.EffectiveNetDiscount;
            }
            catch (Exception) { }
            return reply;
        }
        /// <summary>
        /// First hook of an operation, called before any transaction is built. The service sees the
        /// business object, the GUID, the name and the OpenShipments type, and may set
        /// RequestCancel. Returns false when the container or the resolved service is null. A fresh
        /// service is resolved from the container on every call.
        /// </summary>
        private bool BeforeTransactionCreated(string Name, string GUID, object inputObject, int index = 0)
        {
            bool requestCancel = false;
            if (_container != null)
            {
                ITransactionProcessingService transactionProvider = _container.Resolve<ITransactionProcessingService>();
                if (transactionProvider != null)
                {
                    TransactionSendingEventArgs args = new TransactionSendingEventArgs();
                    args.InputObject = inputObject;
                    // Every hook tags its event args with the same fixed provider string, so the
                    // service can tell these transactions apart from other providers.
                    args.TransactionProvider = "FXRS";
                    args.TransactionGUID = GUID;
                    args.TransactionName = Name;
                    args.TransactionType = TransactionType.OpenShipments;
                    transactionProvider.BeforeTranslationOfObjectToTransaction(args);
                    requestCancel = args.RequestCancel;
                    inputObject = args.InputObject;
                }
            }
            return requestCancel;
        }
        /// <summary>
        /// Second hook, called with the built request string just before sending. The service may
        /// replace args.Transaction; callers cast the returned object back to string, so a
        /// replacement must remain a string or the cast throws. index tells the service which
        /// package an AddPackage call is for.
        /// </summary>
        private bool BeforeSendTransaction(string Name, string GUID, object inputObject, ref object transaction, int index = 0)
        {
            bool requestCancel = false;
            if (_container != null)
            {
                ITransactionProcessingService transactionProvider = _container.Resolve<ITransactionProcessingService>();
                if (transactionProvider != null)
                {
                    TransactionSendingEventArgs args = new TransactionSendingEventArgs();
                    args.TransactionProvider = "FXRS";
                    args.InputObject = inputObject;
                    args.TransactionGUID = GUID;
                    args.TransactionName = Name;
                    args.Transaction = transaction;
                    args.PackageIndex = index;
                    args.TransactionType = TransactionType.OpenShipments;
                    transactionProvider.BeforeSendTransaction(args);
                    // Writes the possibly replaced request back through the ref parameter so the
                    // caller sends the hook's version.
                    transaction = args.Transaction;
                    requestCancel = args.RequestCancel;
                }
            }
            return requestCancel;
        }
        /// <summary>
        /// Third hook, called with the raw reply right after a successful send. The service may
        /// replace the reply through args.OutputTransaction, which callers cast back to string
        /// before parsing, and may cancel so the caller discards the reply.
        /// </summary>
        private bool AfterSendTransaction(string Name, string GUID, object inputObject, object transaction, ref object outputTransaction, int index = 0)
        {
            bool requestCancel = false;
            if (_container != null)
            {
                ITransactionProcessingService transactionProvider = _container.Resolve<ITransactionProcessingService>();
                if (transactionProvider != null)
                {
                    TransactionSendingEventArgs args = new TransactionSendingEventArgs();
                    args.InputObject = inputObject;
                    args.TransactionGUID = GUID;
                    args.TransactionName = Name;
                    args.Transaction = transaction;
                    args.TransactionProvider = "FXRS";
                    args.OutputTransaction = outputTransaction;
                    args.PackageIndex = index;
                    // OutputObject is cleared here because no business reply exists yet at this
                    // stage; it is supplied only to the conversion hook.
                    args.OutputObject = null;
                    args.TransactionType = TransactionType.OpenShipments;
                    transactionProvider.AfterSendTransaction(args);
                    requestCancel = args.RequestCancel;
                    outputTransaction = args.OutputTransaction;
                }
            }
            return requestCancel;
        }

        /// <summary>
        /// Last hook, called after the reply has been turned into a business object, which is
        /// passed as OutputObject. The service only observes: nothing from args is copied back, and
        /// every caller in this class ignores the returned cancel flag.
        /// </summary>
        public bool AfterTransactionConvertedToObject(string Name, string GUID, object inputObject, object transaction, object outputTransaction, object outputObject, int index = 0)
        {
            bool requestCancel = false;
            if (_container != null)
            {
                ITransactionProcessingService transactionProvider = _container.Resolve<ITransactionProcessingService>();
                if (transactionProvider != null)
                {
                    TransactionSendingEventArgs args = new TransactionSendingEventArgs();
                    args.InputObject = inputObject;
                    args.TransactionGUID = GUID;
                    args.TransactionName = Name;
                    args.TransactionProvider = "FXRS";
                    args.Transaction = transaction;
                    args.OutputTransaction = outputTransaction;
                    args.OutputObject = outputObject;
                    args.PackageIndex = index;
                    args.TransactionType = TransactionType.OpenShipments;
                    transactionProvider.AfterTransactionConvertedToObject(args);
                    requestCancel = args.RequestCancel;
                }
            }
            return requestCancel;
        }

        /// <summary>
        /// Takes its dependencies from the caller; a null container is allowed and only disables
        /// the hooks.
        /// </summary>
        public OpenShip(IUnityContainer container, ILogger logger, IEventAggregator eventAggregator)
        {
            _container = container;
            _logger = logger;
            _eventAggregator = eventAggregator;
        }
        /// <summary>
        /// Sends a close request built from a fixed field list and maps the reply's fields into a
        /// CloseReply. Runs all four hooks under one GUID, and any cancel returns an Error reply
        /// without messages.
        /// </summary>
        public CloseReply Close(CloseRequest request, ref SocketServer server)
        {
            string GUID = Guid.NewGuid().ToString();
            bool requestCancel = false;
            requestCancel = BeforeTransactionCreated("SHIP", GUID, request);
            if (requestCancel)
                return new CloseReply() { Error = true };


            FSMSTransaction req = new FSMSTransaction();
            FSMSTransaction reply = new FSMSTransaction();
            req.TransacationType = TransacationTypes.CloseRequest;
            req.Fields.Add(new FSMSField(1, "Close Server"));
            req.Fields.Add(new FSMSField(10, request.AccountNumbers));
            // Both values go through lookup tables keyed by the request's flag and carrier, so a
            // key missing from a table throws out of this method.
            req.Fields.Add(new FSMSField(2413, ConvertBusinessLayer.yesNo[request.CloseAllMetersFlag]));
            req.Fields.Add(new FSMSField(3025, ConvertBusinessLayer.closeCarrierRequestTypes[request.Carrier]));

            // The field list is exposed as a string through FSMSTransacation so hooks can rewrite
            // it; assigning the string back makes the rewritten text what is sent.
            object FSMSOrOpenship = req.FSMSTransacation;
            requestCancel = BeforeSendTransaction("SHIP", GUID, request, ref FSMSOrOpenship);
            if (requestCancel)
                return new CloseReply() { Error = true };
            req.FSMSTransacation = (string)FSMSOrOpenship;

            // A failed send returns its own reply with an error message of code 1, before either
            // after-send hook runs.
            if (!server.SendTransaction(req, ref reply))
            {
                CloseReply replyObject = new CloseReply();
                replyObject.Error = true;
                replyObject.Messages.Add(new Message(MessageType.Error, "Failed to communicate with the FSMS", "", 1));
                return replyObject;
            }
            object FSMSOrOpenshipReply = reply.FSMSTransacation;
            requestCancel = AfterSendTransaction("SHIP", GUID, request, FSMSOrOpenship, ref FSMSOrOpenshipReply);
            if (requestCancel)
                return new CloseReply() { Error = true };
            reply.FSMSTransacation = (string)FSMSOrOpenshipReply;

            string msg = "";

            CloseReply retObject = new CloseReply();
            // Field 2 marks an error whatever its value; every field 3 becomes its own message, so
            // a reply with several field 3 entries yields several messages.
            foreach (FSMSField f in reply.Fields)
            {
                switch (f.FieldNumber)
                {
                    case 2:
                        retObject.Error = true;
                        break;
                    case 3:
                        Message m = new Message();
                        msg = f.Value.ToString();
                        m.Text = f.Value.ToString();
                        retObject.Messages.Add(m);
                        break;
                }
            }
            AfterTransactionConvertedToObject("SHIP", GUID, request, FSMSOrOpenship, reply.FSMSTransacation, retObject);
            return retObject;
        }
        /// <summary>
        /// Registers a child meter from the sender's details and request flags and reads the meter
        /// number from reply field 498. Only the before-send and after-send hooks run here; there
        /// is no creation or conversion hook, and no creation-stage cancel. Sender, PhoneNumber and
        /// Email are dereferenced directly, so each must be non-null.
        /// </summary>
        public ChildMeterRegistrationReply CreateChildMeter(ChildMeterRegistration request, ref SocketServer server)
        {
            bool requestCancel = false;
            string GUID = Guid.NewGuid().ToString();
            FSMSTransaction req = new FSMSTransaction();
            FSMSTransaction reply = new FSMSTransaction();
            req.TransacationType = TransacationTypes.ChildMeterRegistration;
            req.Fields.Add(new FSMSField(1, "Create Child Meter"));
            req.Fields.Add(new FSMSField(4, request.Sender.Company));
            req.Fields.Add(new FSMSField(5, request.Sender.Address1));
            req.Fields.Add(new FSMSField(6, request.Sender.Address2));
            req.Fields.Add(new FSMSField(7, request.Sender.City));
            req.Fields.Add(new FSMSField(8, request.Sender.State));
            req.Fields.Add(new FSMSField(9, request.Sender.PostalCode));
            req.Fields.Add(new FSMSField(10, request.Sender.AccountNumber));
            req.Fields.Add(new FSMSField(32, request.Sender.Contact));
            req.Fields.Add(new FSMSField(117, request.Sender.Country));
            req.Fields.Add(new FSMSField(183, request.Sender.PhoneNumber.PhoneNumber));
            req.Fields.Add(new FSMSField(1053, request.DownloadFlags));
            req.Fields.Add(new FSMSField(1151, EnumAttributeMethods.GetFSMSEnumValue(request.Origin)));
            req.Fields.Add(new FSMSField(1153, EnumAttributeMethods.GetFSMSEnumValue(request.MeterIndicator)));
            req.Fields.Add(new FSMSField(1156, "02"));
            req.Fields.Add(new FSMSField(1201, request.Sender.Email.Address));
            req.Fields.Add(new FSMSField(1590, request.ACUSolutionType));
            req.Fields.Add(new FSMSField(1591, request.ACUIndicator));
            req.Fields.Add(new FSMSField(9744, request.ClientProductName));

            object FSMSOrOpenship = req.FSMSTransacation;
            requestCancel = BeforeSendTransaction("SHIP", GUID, request, ref FSMSOrOpenship);
            if (requestCancel)
                return new ChildMeterRegistrationReply() { Error = true };
            req.FSMSTransacation = (string)FSMSOrOpenship;
            if (!server.SendTransaction(req, ref reply))
            {
                ChildMeterRegistrationReply replyObject = new ChildMeterRegistrationReply();
                replyObject.Error = true;
                replyObject.Messages.Add(new Message(MessageType.Error, "Failed to communicate with the FSMS", "", 1));
                return replyObject;
            }
            object FSMSOrOpenshipReply = reply.FSMSTransacation;
            // The after-send hook receives the request transaction object as its input object
            // here, where other operations pass the business request.
            requestCancel = AfterSendTransaction("SHIP", GUID, req, FSMSOrOpenship, ref FSMSOrOpenshipReply);
            if (requestCancel)
                return new ChildMeterRegistrationReply() { Error = true };
            reply.FSMSTransacation = (string)FSMSOrOpenshipReply;
            ChildMeterRegistrationReply retObject = new ChildMeterRegistrationReply();

            // Field 2 sets Error, each field 3 adds a message, and field 498 fills MeterNumber;
            // when several field 498 entries arrive the last one wins.
            foreach (FSMSField f in reply.Fields)
            {
                switch (f.FieldNumber)
                {
                    case 2:
                        retObject.Error = true;
                        break;
                    case 3:
                        Message m = new Message();
                        m.Text = f.Value.ToString();
                        retObject.Messages.Add(m);
                        break;
                    case 498:
                        retObject.MeterNumber = f.Value;
                        break;
                }
            }
            // The reply carries the sent request string and the caller's sender so callers can see
            // what was registered.
            retObject.Sender = request.Sender;
            retObject.Transacation = req.FSMSTransacation;
            retObject.TransactionPlatform = "FSMS";
            retObject.ID = "Create Child Meter";
            return retObject;
        }

        /// <summary>
        /// Requests tracking numbers for a meter and maps the reply into a TrackingNumberReply. No
        /// hooks run for this transaction. Any exception, including a failed table lookup or a
        /// missing field, becomes an error message on the reply instead of propagating.
        /// </summary>
        public TrackingNumberReply RequestTrackingNumbers(TrackingNumberRequest req, ref SocketServer server)
        {
            TrackingNumberReply retObject = new TrackingNumberReply();
            try
            {
                FSMSTransaction request = new FSMSTransaction();
                FSMSTransaction reply = new FSMSTransaction();
                request.TransacationType = TransacationTypes.TrackingNumberRequest;
                request.Fields.Add(new FSMSField(1, "Request Tracking Number"));
                request.Fields.Add(new FSMSField(498, req.MeterNumber));
                request.Fields.Add(new FSMSField(499, ConvertBusinessLayer.trackNoRequestTypes[req.TrackingRequestType]));
                if (!server.SendTransaction(request, ref reply))
                {
                    TrackingNumberReply replyObject = new TrackingNumberReply();
                    replyObject.Error = true;
                    replyObject.Messages.Add(new Message(MessageType.Error, "Failed to communicate with the FSMS", "", 1));
                    return replyObject;
                }

                // Error is set when the first field 2 has any text; the loop below also sets it
                // for any field 2 entry, whether empty or not.
                FSMSField error = reply.getField(2, 0);
                if (error.Value.Length > 0)
                {
                    retObject.Error = true;
                }

                // Fields 29 and 526 fill the main tracking number and its form ID, fields 28 and
                // 527 the COD return tracking number and its form ID; each field 3 becomes an
                // error message with code 0.
                foreach (FSMSField f in reply.Fields)
                {
                    switch (f.FieldNumber)
                    {
                        case 2:
                            retObject.Error = true;
                            break;
                        case 3:
                            retObject.Messages.Add(new Message(MessageType.Error, f.Value, "", 0));
                            break;
                        case 28:
                            retObject.CODReturnTrackingNumber.Number = f.Value;
                            break;
                        case 29:
                            retObject.TrackingNumber.Number = f.Value;
                            break;
                        case 526:
                            retObject.TrackingNumber.FormID = f.Value;
                            break;
                        case 527:
                            retObject.CODReturnTrackingNumber.FormID = f.Value;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                retObject.Error = true;
                retObject.Messages.Add(new Message(MessageType.Error, ex.Message.ToString(), "", 0));
                Debug.Print("Request Tracking Number: " + ex.Message);
            }
            return retObject;
        }

        /// <summary>
        /// Rates a shipment by sending a full shipment transaction and parsing the reply; LTL
        /// shipments use the LTL transaction builder, others the open-shipment builder with no
        /// flags.
        /// </summary>
        public ShipmentReply Rate(Shipment s, ref SocketServer server)
        {
            String GUID = Guid.NewGuid().ToString();
            bool requestCancel = false;
            requestCancel = BeforeTransactionCreated("SHIP", GUID, s);
            if (requestCancel)
                return new ShipmentReply() { Error = true };

            ShipmentReply retObject = new ShipmentReply();
            Package retPackage = new Package();
            string ShipID = Guid.NewGuid().ToString("N").Substring(0, 9);

            FSMSTransaction req = new FSMSTransaction();
            FSMSTransaction reply = new FSMSTransaction();

            req.TransacationType = TransacationTypes.ShipRequest;
            if (s.LTL.IsEnabled)
            {
                req.FSMSTransacation = ConvertBusinessLayer.CreateLTLTransaction(s);
            }
            else {
                req.FSMSTransacation = ConvertBusinessLayer.CreateOpenShipmentTransaction(s, null);
            }
            // Rewrites field 1234 to "3" in the built string, before the before-send hook sees it,
            // so a hook can still change it.
            req.FSMSTransacation = TransactionFunctions.FieldModification(req.FSMSTransacation, "1234", "3");
            object FSMSOrOpenship = req.FSMSTransacation;
            requestCancel = BeforeSendTransaction("SHIP", GUID, s, ref FSMSOrOpenship);
            if (requestCancel)
                return new ShipmentReply() { Error = true };
            req.FSMSTransacation = (string)FSMSOrOpenship;
            // BatchGUID is copied onto the request so the server can group this transaction with
            // its batch.
            req.BatchGUID = s.BatchGUID;
            if (!server.SendTransaction(req, ref reply))
            {
                ShipmentReply replyObject = new ShipmentReply();
                replyObject.Error = true;
                replyObject.Messages.Add(new Message(MessageType.Error, "Failed to communicate with the FSMS", "", 1));
                return replyObject;
            }
            object FSMSOrOpenship2 = reply.FSMSTransacation;
            requestCancel = AfterSendTransaction("SHIP", GUID, s, FSMSOrOpenship, ref FSMSOrOpenship2);
            if (requestCancel)
                return new ShipmentReply() { Error = true };
            reply.FSMSTransacation = (string)FSMSOrOpenship2;

            // retObject is replaced wholesale by the parsed reply, so nothing set on it earlier
            // survives.
            retObject = ConvertShipReply.ParseShipment(reply);

            List<Message> messages = new List<Message>();

            foreach (Message m in retObject.Messages)
            {
                messages.Add(m);
            }

            // The requested service is copied back because the parsed reply is not relied on to
            // carry it.
            retObject.Service = s.Service;
            retObject.TransactionPlatform = "FSMS";

            AfterTransactionConvertedToObject("SHIP", GUID, s, FSMSOrOpenship, reply.FSMSTransacation, retObject);
            return retObject;
        }
        /// <summary>
        /// First transaction of an open shipment. It sends package 0, then adds packages 1..n-1 one
        /// at a time unless the shipment is a batch LANNEVEL.
        /// </summary>
        ShipmentReply Ship(Shipment s, ref SocketServer server)
        {
            // The creation hook's cancel returns before any transaction is built or sent.
            String GUID = Guid.NewGuid().ToString();
            bool requestCancel = false;
            requestCancel = BeforeTransactionCreated("SHIP", GUID, s);
            if (requestCancel)
                return new ShipmentReply() { Error = true };

            ShipmentReply retObject = new ShipmentReply();
            List<PackageReply> packages = new List<PackageReply>();
            FSMSTransaction req = new FSMSTransaction();
            FSMSTransaction reply = new FSMSTransaction();

            // Flags stay null, letting the builder use its defaults, for return shipments and for
            // shipments whose BatchConfirmOnShip is NotSet; otherwise a create, route and rate
            // only flag set is used, with every edit, delete, add and confirm flag off.
            OpenShippingFlags flags = null;
            if (!s.Returns.IsEnabled)
            {
                if (s.BatchConfirmOnShip != BatchConfirmationFlag.NotSet)
                {
                    flags = new OpenShippingFlags();
                    flags.Create = true;
                    flags.Route = true;
                    flags.Rate = true;
                    flags.Add = false;
                    flags.EditPiece = false;
                    flags.EditShipment = false;
                    flags.DeletePiece = false;
                    flags.DeleteShipment = false;
                    flags.Confirm = false;
                }
            }

            req.TransacationType = TransacationTypes.ShipRequest;
            req.BatchGUID = s.BatchGUID;
            req.ModuleName = "Shipping";
            // Freight economy service always drops the flags, even when the block above created
            // them.
            switch (s.Service)
            {
                case ServiceType.PriraVikFreightEconomy:
                    flags = null;
                    break;
            }
            req.FSMSTransacation = ConvertBusinessLayer.CreateOpenShipmentTransaction(s, flags);
            // Field 184 is rewritten to "P" in the built string before the hooks run.
            req.FSMSTransacation = TransactionFunctions.FieldModification(req.FSMSTransacation, "184", "P");

            ShipmentReply replyObject = new ShipmentReply();
            object FSMSOrOpenship = req.FSMSTransacation;
            requestCancel = BeforeSendTransaction("SHIP", GUID, s, ref FSMSOrOpenship);
            if (requestCancel)
                return new ShipmentReply() { Error = true };
            req.FSMSTransacation = (string)FSMSOrOpenship;
            if (!server.SendTransaction(req, ref reply))
            {
                ShipmentReply retReply = new ShipmentReply();
                retReply.Error = true;
                retReply.Messages.Add(new Message(MessageType.Error, "Failed to communicate with the FSMS", "", 1));
                return retReply;
            }
            object FSMSOrOpenship2 = reply.FSMSTransacation;
            requestCancel = AfterSendTransaction("SHIP", GUID, s, FSMSOrOpenship, ref FSMSOrOpenship2);
            if (requestCancel)
                return new ShipmentReply() { Error = true };
            reply.FSMSTransacation = (string)FSMSOrOpenship2;

            // Everything after this reads the parsed first-package reply; when it reports an error
            // the method returns it at once without adding further packages or running the
            // conversion hook.
            retObject = ConvertShipReply.ParseShipment(reply);
            retObject.ShipDate = s.ShipDate;
            retObject.TransactionPlatform = "FSMS";

            List<string> TrackingNumbers = new List<string>();
            bool error = false;
            if (!retObject.Error)
            {
                retObject.ShipmentID = s.ID;
                // Package 0 of the reply is matched to the first return package when returns are
                // enabled and present, otherwise to s.Packages[0], which must then exist.
                if (s.Returns.IsEnabled && s.Returns.Packages.Count > 0)
                {
                    packages.Add(new PackageReply(retObject, s.Returns.Packages[0]));
                }
                else
                    packages.Add(new PackageReply(retObject, s.Packages[0]));
                foreach (var t in retObject.TrackingNumber)
                {
                    TrackingNumbers.Add(t.Number);
                }

                // For batch LANNEVEL, the host returns one tracking number per package. Tracking number
                // p is paired with package p, so TrackingNumber must have at least as many entries
                // as s.Packages.
                if (s.BatchLANNEVEL && TrackingNumbers.Count > 1)
                {
                    // The single-package entry is discarded and one PackageReply per shipment
                    // package is appended to the parsed reply's own package list, each taking the
                    // tracking number at the same index.
                    packages.Clear();
                    for (int p = 0; p < s.Packages.Count; p++)
                    {
                        PackageReply x = new PackageReply(retObject, s.Packages[p]);
                        retObject.Packages.Add(x);
                        packages.Add(x);
                        retObject.Packages[p].TrackingNumber = retObject.TrackingNumber[p].CloneObject();
                    }
                }
                else
                {
                    // When only one tracking number came back, or the shipment is not batch
                    // LANNEVEL, the package list holds just package 0 at this point.
                    retObject.Packages = packages;
                    retObject.PackageCount = packages.Count;
                }
                // tmpshipment starts as the first reply and moves to each successful AddPackage
                // reply, so the returned object is the last successful reply with the full package
                // list attached.
                ShipmentReply tmpshipment = retObject;
                // Sender, Recipient and PaymentType are set on the first reply only, so they reach
                // the caller only when no later AddPackage call succeeds and replaces tmpshipment.
                retObject.Sender = s.Sender.CloneObject();
                retObject.Recipient = s.Recipient.CloneObject();
                retObject.PaymentType = s.Payment.CloneObject();
                AfterTransactionConvertedToObject("ADD PACKAGE", GUID, s, FSMSOrOpenship, retObject.Transacation, retObject);
                if (!s.BatchLANNEVEL)
                {
                    // Packages 1 to n-1 are added one at a time in order. A failed add sets error
                    // but the loop continues, and the failed package gets no PackageReply or
                    // tracking number. Example: with 4 packages where package 2 fails, the result
                    // lists packages 0, 1 and 3 with Error true. Batch LANNEVEL shipments skip
                    // this loop even when only one tracking number came back.
                    for (int i = 1; i < s.Packages.Count; i++)
                    {
                        ShipmentReply r = new ShipmentReply();
                        r = AddPackage(s, ref server, s.ID, i);
                        if (r.Error)
                        {
                            error = true;
                        }
                        else
                        {
                            packages.Add(new PackageReply(r, s.Packages[i]));
                            // Only the first tracking number of each added package's reply is
                            // collected.
                            TrackingNumbers.Add(r.TrackingNumber[0].Number);
                            tmpshipment = r;
                        }
                    }
                }
                retObject = tmpshipment;
                retObject.PackageCount = packages.Count;
                retObject.Packages = packages;
                retObject.ShipmentID = s.ID;
                retObject.Error = error;
                // A SmartPost service type on the shipment overrides the reported service; any
                // other value keeps s.Service.
                switch (s.SmartPost.ServiceType)
                {
                    case SmartPostServiceTypes.SmartPostParcelPost:
                        retObject.Service = ServiceType.SmartPostParcelPost;
                        break;
                    case SmartPostServiceTypes.SmartPostParcelSelect:
                        retObject.Service = ServiceType.SmartPostParcelSelect;
                        break;
                    case SmartPostServiceTypes.SmartPostBoundPrintedMatter:
                        retObject.Service = ServiceType.SmartPostBoundPrintedMatter;
                        break;
                    case SmartPostServiceTypes.SmartPostMedia:
                        retObject.Service = ServiceType.SmartPostMedia;
                        break;
                    case SmartPostServiceTypes.SmartPostReturns:
                        retObject.Service = ServiceType.SmartPostReturns;
                        break;
                    default:
                        retObject.Service = s.Service;
                        break;
                }
                retObject.TransactionPlatform = "FSMS";
                AfterTransactionConvertedToObject("SHIP", GUID, s, FSMSOrOpenship, reply.FSMSTransacation, retObject);
                return retObject;
            }
            else
                return retObject;
        }
        /// <summary>
        /// Confirms and/or edits an open shipment using only field data from confirmData;
        /// TrackingNumber is unused and ID is sent as field 542. The hooks receive a newly
        /// constructed empty Shipment as their input object. Status becomes Confirmed whenever the
        /// parsed reply has no error, for the edit-only type as well.
        /// </summary>
        public ShipmentReply ConfirmShipment(ref SocketServer server, ConfirmShipment confirmData, string TrackingNumber = "", string ID = "")
        {
            Shipment s = new Shipment();
            string GUID = Guid.NewGuid().ToString();
            bool requestCancel = false;
            requestCancel = BeforeTransactionCreated("SHIP", GUID, s);
            if (requestCancel)
                return new ShipmentReply() { Error = true };
            ShipmentReply retObject = new ShipmentReply();
            FSMSTransaction req = new FSMSTransaction();
            FSMSTransaction reply = new FSMSTransaction();
            req.TransacationType = TransacationTypes.ShipRequest;
            bool hasFields = false;
            List<FSMSField> lstFSMSFields = new List<FSMSField>();



            // The edit types set hasFields so that field 29 is sent; a plain confirm sends it only
            // when a weight is given.
            OpenShippingFlags flags = new OpenShippingFlags();
            switch (confirmData.EditConfirmType)
            {
                case EditConfirmType.Confirm:
                    flags.Confirm = true;
                    flags.EditPiece = false;
                    break;
                case EditConfirmType.Edit:
                    {
                        flags.Confirm = false;
                        flags.EditPiece = true;
                        hasFields = true;
                    }
                    break;
                case EditConfirmType.EditAndConfirm:
                    {
                        flags.Confirm = true;
                        flags.EditPiece = true;
                        hasFields = true;
                    }
                    break;
            }
            if (confirmData.Weight > 0)
            {
                // Weight is sent as an integer in hundredths, truncated. Example: 12.345 becomes
                // 1234.5, cast to 1234, sent as "1234".
                addField(ref lstFSMSFields, 1670, ((int)(confirmData.Weight * 100)).ToString());
                hasFields = true;
            }

            if (hasFields)
            {
                addField(ref lstFSMSFields, 29, confirmData.TrackingNumber);
            }

            // Dimensions are sent only when all three are positive, each truncated to an integer,
            // so 10.9 is sent as "10".
            if (confirmData.Dimensions.Height > 0 && confirmData.Dimensions.Width > 0 && confirmData.Dimensions.Length > 0)
            {
                addField(ref lstFSMSFields, 59, ((int)(confirmData.Dimensions.Length)).ToString());
                addField(ref lstFSMSFields, 58, ((int)(confirmData.Dimensions.Width)).ToString());
                addField(ref lstFSMSFields, 57, ((int)(confirmData.Dimensions.Height)).ToString());
            }
            if (confirmData.ETDData.IsEnabled)
            {
                addField(ref lstFSMSFields, 2805, "Y");
                // ETD details come from the first document only, so Documents must have at least
                // one entry when ETD is enabled; a document type of Other is not sent.
                if (confirmData.ETDData.Documents[0] != null)
                { 
                    if (confirmData.ETDData.Documents[0].DocumentType != ElectronicTradeDocumentType.Other)
                    {
                        addField(ref lstFSMSFields, 2818, EnumAttributeMethods.GetFSMSEnumValue(confirmData.ETDData.Documents[0].DocumentType));
                    }
                    addField(ref lstFSMSFields, 2821, EnumAttributeMethods.GetFSMSEnumValue(confirmData.ETDData.Documents[0].DocumentGenerationType));
                   }
            }
            addField(ref lstFSMSFields, 10, confirmData.ShipperAccount);
            addField(ref lstFSMSFields, 541, flags.OpenShipFlags);
            addField(ref lstFSMSFields, 542, ID);
            // A blank or null country defaults to "US"; otherwise the upper-cased first two
            // characters are sent, so "usa" becomes "US" and a one-character value throws.
            if (confirmData.RecipientCountry == null || confirmData.RecipientCountry.Trim() == "")
                addField(ref lstFSMSFields, 50, "US");
            else
                addField(ref lstFSMSFields, 50, confirmData.RecipientCountry.ToUpper().Substring(0, 2));
            if (confirmData.SenderCountry == null || confirmData.SenderCountry.Trim() == "")
                addField(ref lstFSMSFields, 117, "US");
            else
                addField(ref lstFSMSFields, 117, confirmData.SenderCountry.ToUpper().Substring(0, 2));
            addField(ref lstFSMSFields, 187, EnumAttributeMethods.GetFSMSEnumValue(confirmData.Printers.LabelPrinter.LabelType));
            if (confirmData.Printers.LabelPrinter.FilePrintingEnabled)
            {
                // The label destination field is either the save file path or the printer UNC,
                // depending on whether file printing is enabled.
                addField(ref lstFSMSFields, 537, confirmData.Printers.LabelPrinter.FSMSSaveFilePath);
            }
            else
            {
                addField(ref lstFSMSFields, 537, confirmData.Printers.LabelPrinter.PrinterUNC);
            }
            addField(ref lstFSMSFields, 1282, EnumAttributeMethods.GetFSMSEnumValue(confirmData.Printers.LabelPrinter.PrinterType));
            // For report printing to a device or file, fields 538, 568 and 1373 are sent with
            // occurrence 1; otherwise field 538 gets the label printer's UNC with occurrence 0.
            if (confirmData.Printers.ReportPrinter.PrintOrSaveType == PrintSaveType.Both || confirmData.Printers.ReportPrinter.PrintOrSaveType == PrintSaveType.Send_To_Device_Or_File)
            {
                addField(ref lstFSMSFields, 538, confirmData.Printers.ReportPrinter.PrinterUNC, 1);
                addField(ref lstFSMSFields, 568, confirmData.Printers.ReportPrinter.SaveFilePath, 1);
                addField(ref lstFSMSFields, 1373, "001", 1);
            }
            else
            {
                addField(ref lstFSMSFields, 538, confirmData.Printers.LabelPrinter.PrinterUNC);
            }
            if (confirmData.NAFTARole != NAFTARoles.NONE) addField(ref lstFSMSFields, 1799, EnumAttributeMethods.GetFSMSEnumValue(confirmData.NAFTARole));
            if (confirmData.TotalCustomsValue > 0)
            {
                // Customs value is sent in truncated hundredths, like weight; a value of zero or
                // less is left out.
                addField(ref lstFSMSFields, 119, ((int)(confirmData.TotalCustomsValue * 100)).ToString());
            }
            if (confirmData.Service != ServiceType.NONE)
            {
                // The choice between fields 2417 and 1274 is made by whether the service's
                // description text contains "SmartPost".
                if (EnumAttributeMethods.GetDescription(confirmData.Service).Contains("SmartPost"))
                {
                    addField(ref lstFSMSFields, 2417, EnumAttributeMethods.GetFSMSEnumValue(confirmData.Service));
                }
                else
                {
                    addField(ref lstFSMSFields, 1274, EnumAttributeMethods.GetFSMSEnumValue(confirmData.Service));
                }
            }
            // addField dropped every blank value, so only filled fields are sent; assigning the
            // list replaces any fields the request had.
            req.Fields = lstFSMSFields;
            object FSMSOrOpenship = req.FSMSTransacation;
            requestCancel = BeforeSendTransaction("SHIP", GUID, s, ref FSMSOrOpenship);
            if (requestCancel)
                return new ShipmentReply() { Error = true };
            req.FSMSTransacation = (string)FSMSOrOpenship;
            confirmShipmentEventArgs args = new confirmShipmentEventArgs();
            List<Message> messages = new List<Message>();
            if (args.Continue)
            {
                if (!server.SendTransaction(req, ref reply))
                {
                    ShipmentReply replyObject = new ShipmentReply();
                    replyObject.Error = true;
                    replyObject.Messages.Add(new Message(MessageType.Error, "Failed to communicate with the FSMS", "", 1));
                    return replyObject;
                }

                // Each message of the parsed reply is copied into messages, which later replaces
                // retObject.Messages.
                retObject = ConvertShipReply.ParseShipment(reply);
                foreach (Message m in retObject.Messages)
                {
                    messages.Add(m);
                }
            }
            else
            {
                retObject.Error = true;
                if(args.CancelMessage.Trim() == "")
                {
                    retObject.Messages.Add(new Message(MessageType.Error, "Canceled by user.", "", 1));
                }
                else
                {
                    retObject.Messages.Add(new Message(MessageType.Error, "Canceled: " + args.CancelMessage, "", 0));
                }
                
            }
            // The after-send hook runs after the reply was already parsed, so a reply it rewrites
            // reaches only the conversion hook and not retObject.
            object FSMSOrOpenshipAfter = reply.FSMSTransacation;
            requestCancel = AfterSendTransaction("SHIP", GUID, s, FSMSOrOpenship, ref FSMSOrOpenshipAfter);
            if (requestCancel)
                return new ShipmentReply() { Error = true };
            reply.FSMSTransacation = (string)FSMSOrOpenshipAfter;
            // Service is taken from confirmData rather than from the reply.
            retObject.Service = confirmData.Service;
            retObject.TransactionPlatform = "FSMS";
            retObject.Messages = messages;
            if (!retObject.Error)
            {
                retObject.Status = ShipmentStatus.Confirmed;
            }
            AfterTransactionConvertedToObject("SHIP", GUID, s, FSMSOrOpenship, reply.FSMSTransacation, retObject);
            return retObject;
        }

        /// <summary>
        /// The public Ship overload calls this after an open shipment when
        /// ConfirmShipmentAfterProcess is set and reads only Error and Charges from its result. It
        /// builds a confirm-only flag set for the shipment and returns a reply carrying s.Service
        /// and the platform string.
        /// </summary>
        ShipmentReply ConfirmPackage(List<string> TrackingNumber, string ID, ref SocketServer server, Shipment s)
        {
            ShipmentReply retObject = new ShipmentReply();
            FSMSTransaction req = new FSMSTransaction();
            FSMSTransaction reply = new FSMSTransaction();
            OpenShippingFlags flags = new OpenShippingFlags();
            flags.Confirm = true;
            req.TransacationType = TransacationTypes.ShipRequest;
            req.FSMSTransacation = ConvertBusinessLayer.CreateOpenShipmentTransaction(s, flags);
            retObject.Service = s.Service;
            retObject.TransactionPlatform = "FSMS";
            return retObject;
        }
        /// <summary>
        /// Adds package PackageNumber of s to the open shipment ShipmentID and returns the parsed
        /// reply for that package. All four hooks run under a GUID of its own, each given
        /// PackageNumber, with the before-send hook named "ADD PACKAGE". A failed send or any
        /// cancel returns a new Error reply, which Ship treats as a failed package.
        /// </summary>
        public ShipmentReply AddPackage(Shipment s, ref SocketServer server, string ShipmentID, int PackageNumber)
        {
            ShipmentReply retObject = new ShipmentReply();
            FSMSTransaction req = new FSMSTransaction();
            FSMSTransaction reply = new FSMSTransaction();
            req.TransacationType = TransacationTypes.ShipRequest;

            // Non-return shipments use an add, route and rate flag set with create and every edit,
            // delete and confirm flag off; returns pass null flags.
            OpenShippingFlags flags = null;
            if (!s.Returns.IsEnabled)
            {
                flags = new OpenShippingFlags();
                flags.Create = false;
                flags.Route = true;
                flags.Rate = true;
                flags.Add = true;
                flags.EditPiece = false;
                flags.EditShipment = false;
                flags.DeletePiece = false;
                flags.DeleteShipment = false;
                flags.Confirm = false;
            }

            String GUID = Guid.NewGuid().ToString();
            bool requestCancel = false;
            requestCancel = BeforeTransactionCreated("SHIP", GUID, s, PackageNumber);
            if (requestCancel)
                return new ShipmentReply() { Error = true };

            // PackageNumber selects which package of s the builder puts into the transaction.
            req.FSMSTransacation = ConvertBusinessLayer.CreateOpenShipmentTransaction(s, flags, PackageNumber);
            string FSMSOrOpenship = req.FSMSTransacation;
            AddPackageTransacationEventArgs FSMSPkgFltrArgs = new AddPackageTransacationEventArgs(ref s, true, FSMSOrOpenship, PackageNumber);

            object DynamicFSMSOrOpenship = req.FSMSTransacation;
            requestCancel = BeforeSendTransaction("ADD PACKAGE", GUID, s, ref DynamicFSMSOrOpenship, PackageNumber);
            if (requestCancel)
                return new ShipmentReply() { Error = true };
            req.FSMSTransacation = (string)DynamicFSMSOrOpenship;
            if (!server.SendTransaction(req, ref reply))
            {
                ShipmentReply InnerReply = new ShipmentReply();
                InnerReply.Error = true;
                InnerReply.Messages.Add(new Message(MessageType.Error, "Failed to communicate with the FSMS", "", 1));
                return InnerReply;
            }
            object FSMSOrOpenshipAfter = reply.FSMSTransacation;
            requestCancel = AfterSendTransaction("SHIP", GUID, s, DynamicFSMSOrOpenship, ref FSMSOrOpenshipAfter, PackageNumber);
            if (requestCancel)
                return new ShipmentReply() { Error = true };
            reply.FSMSTransacation = (string)FSMSOrOpenshipAfter;

            retObject = ConvertShipReply.ParseShipment(reply);
            // When the reply lists no packages, one PackageReply is made from the first shipment
            // package, or failing that the first return package, regardless of PackageNumber; its
            // ID is copied from that package.
            if (retObject.Packages.Count == 0)
            {
                try
                {
                    if (s.Packages.Count > 0)
                    {
                        PackageReply x = new PackageReply(retObject, s.Packages[0]);
                        x.ID = s.Packages[0].PackageID;
                        retObject.Packages.Add(x);
                    }
                    else if (s.Returns.Packages.Count > 0)
                    {
                        PackageReply x = new PackageReply(retObject, s.Returns.Packages[0]);
                        x.ID = s.Returns.Packages[0].PackageID;
                        retObject.Packages.Add(x);
                    }

                }
                catch (Exception ex)
                {
                    string errorMessage = "";
                    errorMessage = ex.Message;
                    Debug.Print("Add Package: " + ex.Message);
                }
            }
            // Same SmartPost service mapping as the first-package path in Ship, so each added
            // package reports the same service as the shipment.
            switch (s.SmartPost.ServiceType)
            {
                case SmartPostServiceTypes.SmartPostParcelPost:
                    retObject.Service = ServiceType.SmartPostParcelPost;
                    break;
                case SmartPostServiceTypes.SmartPostParcelSelect:
                    retObject.Service = ServiceType.SmartPostParcelSelect;
                    break;
                case SmartPostServiceTypes.SmartPostBoundPrintedMatter:
                    retObject.Service = ServiceType.SmartPostBoundPrintedMatter;
                    break;
                case SmartPostServiceTypes.SmartPostMedia:
                    retObject.Service = ServiceType.SmartPostMedia;
                    break;
                case SmartPostServiceTypes.SmartPostReturns:
                    retObject.Service = ServiceType.SmartPostReturns;
                    break;
                default:
                    retObject.Service = s.Service;
                    break;
            }
            // ShipmentID comes from the caller, which keeps every package reply tied to the open
            // shipment being extended.
            retObject.ShipmentID = ShipmentID;
            retObject.TransactionPlatform = "FSMS";
            AfterTransactionConvertedToObject("SHIP", GUID, s, DynamicFSMSOrOpenship, reply.FSMSTransacation, retObject, PackageNumber);
            return retObject;
        }
        /// <summary>
        /// Deletes a whole shipment or a single piece, with Shipment choosing the delete flag and
        /// Confirmed choosing the transaction type. The delete request type is used for confirmed
        /// shipments and the ship request type for open ones. Status becomes Deleted when the
        /// parsed reply has no error.
        /// </summary>
        public DeleteReply Delete(DeleteShipment deleteShipment, bool Shipment, bool Confirmed, ref SocketServer server)
        {
            String GUID = Guid.NewGuid().ToString();
            bool requestCancel = false;
            requestCancel = BeforeTransactionCreated("SHIP", GUID, deleteShipment);
            if (requestCancel)
                return new DeleteReply() { Error = true };
            OpenShippingFlags flags = new OpenShippingFlags();
            FSMSTransaction req = new FSMSTransaction();
            FSMSTransaction reply = new FSMSTransaction();
            DeleteReply retObject = new DeleteReply();
            List<FSMSField> lstFSMSFields = new List<FSMSField>();
            if (Shipment)
            {
                flags.DeleteShipment = true;
            }
            else
            {
                flags.DeletePiece = true;
            }
            if (Confirmed)
            {
                req.TransacationType = TransacationTypes.DeleteRequest;
            }
            else
            {
                req.TransacationType = TransacationTypes.ShipRequest;
            }
            // Both operands are bool, so & is a logical and here: the master tracking number is
            // sent only for a confirmed whole-shipment delete.
            if (Confirmed & Shipment)
            {
                addField(ref lstFSMSFields, 1123, deleteShipment.MasterTrackingNumber);
            }
            addField(ref lstFSMSFields, 1, "Delelete");
            addField(ref lstFSMSFields, 541, flags.OpenShipFlags);
            addField(ref lstFSMSFields, 542, deleteShipment.OpenShipID);
            // For these three SmartPost services the open ship ID is also sent as field 1355, and
            // an unconfirmed delete adds the master tracking number when it is not empty.
            if (deleteShipment.Service == ServiceType.SmartPostParcelSelect || deleteShipment.Service == ServiceType.SmartPostBoundPrintedMatter
                || deleteShipment.Service == ServiceType.SmartPostMedia)
            {
                addField(ref lstFSMSFields, 1355, deleteShipment.OpenShipID);
                if (!Confirmed && deleteShipment.MasterTrackingNumber != "")
                {
                    addField(ref lstFSMSFields, 1123, deleteShipment.MasterTrackingNumber);
                }
            }
            // The service code comes from a lookup table keyed by the service, so a service
            // missing from the table throws.
            addField(ref lstFSMSFields, 1274, ConvertBusinessLayer.ServiceType[deleteShipment.Service]);
            addField(ref lstFSMSFields, 29, deleteShipment.TrackingNumber);
            // Takes the first two characters of CountryCode's string form; a form shorter than two
            // characters throws.
            addField(ref lstFSMSFields, 50, deleteShipment.CountryCode.ToString().Substring(0, 2));
            addField(ref lstFSMSFields, 10, deleteShipment.AccountNumber);
            req.Fields = lstFSMSFields;
            object FSMSOrOpenship = req.FSMSTransacation;
            requestCancel = BeforeSendTransaction("SHIP", GUID, deleteShipment, ref FSMSOrOpenship);
            if (requestCancel)
                return new DeleteReply() { Error = true };
            req.FSMSTransacation = (string)FSMSOrOpenship;
            if (!server.SendTransaction(req, ref reply))
            {
                DeleteReply replyObject = new DeleteReply();
                replyObject.Error = true;
                replyObject.Messages.Add(new Message(MessageType.Error, "Failed to communicate with the FSMS", "", 1));
                return replyObject;
            }
            object FSMSOrReply = reply.FSMSTransacation;
            requestCancel = AfterSendTransaction("SHIP", GUID, deleteShipment, FSMSOrOpenship, ref FSMSOrReply);
            if (requestCancel)
                return new DeleteReply() { Error = true };
            reply.FSMSTransacation = (string)FSMSOrReply;
            retObject = ConvertDeleteReply.ParseShipment(reply);
            retObject.TransactionPlatform = "FSMS";
            if (!retObject.Error)
            {
                retObject.Status = ShipmentStatus.Deleted;
            }
            AfterTransactionConvertedToObject("SHIP", GUID, deleteShipment, FSMSOrOpenship, reply.FSMSTransacation, retObject);
            return retObject;
        }
        /// <summary>
        /// Main entry point for shipping. A non-empty IPD facility code goes to ShipIPD and an
        /// enabled LTL goes to ShipLTL. Otherwise a null previousShipment starts a new open
        /// shipment through the private Ship, while a non-null one appends s's packages to the
        /// existing open shipment. Afterwards a missing master tracking number is taken from the
        /// first package, and an open shipment may be confirmed straight away.
        /// </summary>
        public ShipmentReply Ship(Shipment s, ref SocketServer server, ShipmentReply previousShipment)
        {
            ShipmentReply retObject = new ShipmentReply();
            String GUID = Guid.NewGuid().ToString();
            if (s.International != null && s.International.IPDIORFacilityCode != "")
            {
                // The IPD and LTL paths return directly and skip the master tracking number
                // fallback and the confirm step below.
                retObject = ShipIPD(s, ref server);
                retObject.ShipDate = s.ShipDate;
                retObject.TransactionPlatform = "FSMS";
                return retObject;
            }
            else
            if (s.LTL.IsEnabled)
            {
                // LTL is only checked when no IPD facility code is set, so a shipment with both
                // goes through ShipIPD.
                retObject = ShipLTL(s, ref server);
                retObject.ShipDate = s.ShipDate;
                retObject.TransactionPlatform = "FSMS";
                return retObject;
            }
            if (s.SpecialService.COD.IsEnabled)
            {
                int numOfThings = (from p in s.Packages select p).Count();
            }
            // The private Ship sends every package itself, so startingPackageNumber is only read
            // in the continuation branch, where it is still 0.
            int startingPackageNumber = 0;
            if (previousShipment == null)
            {
                retObject = Ship(s, ref server);
                startingPackageNumber = 1;
            }
            else
            {

                // Previous packages are copied into a new list first, so the appended packages
                // follow them and the previous reply's own list is left unchanged.
                List<PackageReply> packages = new List<PackageReply>();
                string myShipmentID = previousShipment.ShipmentID;

                if (previousShipment != null)
                {
                    foreach (PackageReply pkg in previousShipment.Packages)
                    {
                        packages.Add(pkg);
                    }
                }

                ShipmentReply tmpReply = new ShipmentReply();
                try
                {
                    // The charge baseline is parsed from the last previous package's stored
                    // transaction, or from the shipment's own when no packages exist. If parsing
                    // throws, tmpReply stays a new ShipmentReply and its charges become the
                    // baseline.
                    if (packages.Count > 0)
                    {
                        string trans = packages[packages.Count - 1].Transacation;
                        tmpReply = ConvertShipReply.ParseShipment(new FSMSTransaction(trans));
                    }
                    else
                    {
                        string trans = previousShipment.Transacation;
                        tmpReply = ConvertShipReply.ParseShipment(new FSMSTransaction(trans));
                    }
                }
                catch (Exception ex)
                {
                    string errorMessage = "";
                    errorMessage = ex.Message;
                    Debug.Print("Ship: " + ex.Message);
                }
                Charges lastCharges = tmpReply.Charges;
                // Every package of s, from index 0, is added to the existing shipment; errors from
                // AddPackage are not checked and each package is appended regardless.
                for (int i = startingPackageNumber; i < s.Packages.Count; i++)
                {
                    ShipmentReply r = new ShipmentReply();
                    r = AddPackage(s, ref server, myShipmentID, i);
                    // The undiffed charges are cloned before parseCharges changes the reply, since
                    // the next package's difference must be taken against this running total.
                    // Example: baseline net 30, this reply 45, so the package shows 15 and the
                    // next baseline is 45.
                    Charges currentCharges = r.Charges.CloneObject();
                    r.Charges = parseCharges(lastCharges, r.Charges);
                    packages.Add(new PackageReply(r, s.Packages[i]));
                    tmpReply = r;
                    lastCharges = currentCharges;
                }

                // The last AddPackage reply becomes the result, carrying the combined previous and
                // new package list.
                tmpReply.Packages = packages;
                retObject = tmpReply;
            }
            // When the reply has no master tracking number, the first package's tracking number
            // and form ID are used, provided a package with a tracking number exists.
            if (retObject.MasterTrackingNumber.Number == "")
            {
                if (retObject.Packages.Count > 0)
                {
                    if (retObject.Packages[0].TrackingNumber != null)
                    {
                        retObject.MasterTrackingNumber.Number = retObject.Packages[0].TrackingNumber.Number;
                        retObject.MasterTrackingNumber.FormID = retObject.Packages[0].TrackingNumber.FormID;
                    }
                }
            }
            if (!retObject.Error)
            {
                // Confirmation runs only for error-free open shipments that ask for it and are not
                // returns.
                if (retObject.Status == ShipmentStatus.Open && s.ConfirmShipmentAfterProcess && !s.Returns.IsEnabled)
                {
                    List<string> tmpSomething = new List<string>();

                    ShipmentReply confirmReply = ConfirmPackage(tmpSomething, retObject.ID, ref server, s);
                    if (confirmReply.Error)
                    {
                    }
                    else
                    {
                        retObject.Status = ShipmentStatus.Confirmed;

                        // The confirm reply's charges replace the shipment's only when either its
                        // net or list net charge is non-zero, so a confirm that returns no charges
                        // keeps the rated totals.
                        if (confirmReply.Charges.NetCharge.NetCharge != 0 || confirmReply.Charges.ListCharge.NetCharge != 0)
                            retObject.Charges = confirmReply.Charges;
                        foreach (PackageReply pkg in retObject.Packages)
                        {
                            pkg.Status = ShipmentStatus.Confirmed;
                        }
                    }
                }
            }
            retObject.TransactionPlatform = "FSMS";
            retObject.ShipDate = s.ShipDate;
            return retObject;
        }

        /// <summary>
        /// Adds a field only when its trimmed value is non-empty, storing the trimmed text, and
        /// reports whether it added one. value must not be null, since Trim is called on it.
        /// </summary>
        bool addField(ref List<FSMSField> f, int field, string value, int reccurance = 0)
        {
            bool hasField = false;
            if (value.Trim() != "")
            {
                f.Add(new FSMSField(field, reccurance, value.Trim()));
                hasField = true;
            }
            return hasField;
        }
        /// <summary>
        /// Sends one LTL bill-of-lading request for the whole shipment and, on success, reports a
        /// single package built from s.Packages[0] with status Confirmed. Exceptions are caught and
        /// turned into an error message, and the service and platform are set on every path that
        /// reaches the end.
        /// </summary>
        ShipmentReply ShipLTL(Shipment s, ref SocketServer server)
        {
            ShipmentReply retObject = new ShipmentReply();
            List<PackageReply> retPackages = new List<PackageReply>();

            try
            {
                String GUID = Guid.NewGuid().ToString();
                bool requestCancel = false;
                requestCancel = BeforeTransactionCreated("SHIP", GUID, s);
                if (requestCancel)
                    return  new ShipmentReply() { Error = true };
                // Changes the caller's Shipment so the BOL printer both prints and saves before
                // the transaction is built from it.
                s.PrinterSettings.BOLPrinter.PrintOrSaveType = PrintSaveType.Both;



                TrackingNumbers retTrackingNumber = new TrackingNumbers();
                List<Message> messages = new List<Message>();
                bool hasError = false;
                FSMSTransaction req = new FSMSTransaction();
                FSMSTransaction reply = new FSMSTransaction();

                req.TransacationType = TransacationTypes.LTLCreateBOLRequest;
                req.FSMSTransacation = ConvertBusinessLayer.CreateLTLTransaction(s);


                object FSMSOrOpenship = req.FSMSTransacation;
                requestCancel = BeforeSendTransaction("SHIP", GUID, s, ref FSMSOrOpenship);
                if (requestCancel)
                    return  new ShipmentReply() { Error = true };
                req.FSMSTransacation = (string)FSMSOrOpenship;

                if (!server.SendTransaction(req, ref reply))
                {
                    ShipmentReply replyObject = new ShipmentReply();
                    replyObject.Error = true;
                    replyObject.Messages.Add(new Message(MessageType.Error, "Failed to communicate with the FSMS", "", 1));
                    return replyObject;
                }
                object FSMSOrOpenshipReply = reply.FSMSTransacation;
                requestCancel = AfterSendTransaction("SHIP", GUID, s, FSMSOrOpenship, ref FSMSOrOpenshipReply);
                // A cancel after sending marks the reply as an error but still falls through to
                // set the platform and service, unlike the other cancel points, which return a new
                // reply.
                if (requestCancel)
                {
                    retObject.Error = true;
                }
                else
                {
                    reply.FSMSTransacation = (string)FSMSOrOpenshipReply;

                    retObject = ConvertShipReply.ParseShipment(reply);
                    // An empty TrackingNumbers entry is appended after whatever tracking numbers
                    // were parsed.
                    TrackingNumbers retTracking = new TrackingNumbers();
                    retObject.TrackingNumber.Add(retTracking);
                    if (retObject.Error)
                    {
                        foreach (Message m in retObject.Messages)
                        {
                            messages.Add(m);
                        }

                        hasError = true;
                    }
                    else
                    {
                        retPackages.Add(new PackageReply(retObject, s.Packages[0]));
                        retObject.Status = ShipmentStatus.Confirmed;
                        retObject.Packages = retPackages;
                        retObject.PackageCount = retPackages.Count;
                    }

                    // The conversion hook runs on both the error and the success paths.
                    AfterTransactionConvertedToObject("SHIP", GUID, s, FSMSOrOpenship, reply.FSMSTransacation, retObject);
                }
            }
            catch (Exception ex)
            {
                retObject.Error = true;
                retObject.Messages.Add(new Message(MessageType.Error, ex.Message.ToString(), "", -42));
                Debug.Print("ShipID: " + ex.Message);
            }
            retObject.TransactionPlatform = "FSMS";
            retObject.Service = s.Service;
            return retObject;
        }

        /// <summary>
        /// Ships an IPD consolidation by sending one add, rate and route transaction per package,
        /// all under one GUID, with the IPD facility code as shipment ID. The reply of package 0
        /// becomes the returned object, failed packages contribute only their messages, and
        /// shipment charges are rebuilt from the successful packages at the end.
        /// </summary>
        ShipmentReply ShipIPD(Shipment s, ref SocketServer server)
        {
            ShipmentReply retObject = new ShipmentReply();

            try
            {
                String GUID = Guid.NewGuid().ToString();
                bool requestCancel = false;
                requestCancel = BeforeTransactionCreated("SHIP", GUID, s);
                if (requestCancel)
                    return new ShipmentReply() { Error = true };




                List<ShipmentReply> replyList = new List<ShipmentReply>();
                List<TrackingNumbers> retTrackingNumbers = new List<TrackingNumbers>();
                List<PackageReply> packages = new List<PackageReply>();
                List<Message> messages = new List<Message>();
                bool hasError = false;
                // A single flag object is shared by all iterations; its flags are set again on
                // each pass, so every package is sent with the same flags.
                OpenShippingFlags flags = new OpenShippingFlags();
                for (int i = 0; i < s.Packages.Count; i++)
                {
                    ShipmentReply tmpReply = new ShipmentReply();
                    FSMSTransaction req = new FSMSTransaction();
                    FSMSTransaction reply = new FSMSTransaction();
                    flags.Add = true;
                    flags.Rate = true;
                    flags.Route = true;
                    req.TransacationType = TransacationTypes.ShipRequest;
                    req.FSMSTransacation = ConvertBusinessLayer.CreateOpenShipmentTransaction(s, flags, i);
                    // Field 113 carries the commercial invoice yes/no value on package 0 only and
                    // "N" on every later package.
                    if (i > 0)
                    {
                        req.Fields.Add(new FSMSField(113, "N"));
                    }
                    else
                    {
                        FSMSField commInv = new FSMSField(113, ConvertBusinessLayer.yesNo[s.International.CommercialInvoice.IsEnabled]);
                        req.Fields.Add(commInv);
                    }

                    object FSMSOrOpenship = req.FSMSTransacation;
                    requestCancel = BeforeSendTransaction("SHIP", GUID, s, ref FSMSOrOpenship);
                    // A before-send cancel or failed send on any package ends the whole method,
                    // discarding packages already processed.
                    if (requestCancel)
                        return new ShipmentReply() { Error = true };
                    req.FSMSTransacation = (string)FSMSOrOpenship;
                    if (!server.SendTransaction(req, ref reply))
                    {
                        ShipmentReply replyObject = new ShipmentReply();
                        replyObject.Error = true;
                        replyObject.Messages.Add(new Message(MessageType.Error, "Failed to communicate with the FSMS", "", 1));
                        return replyObject;
                    }
                    object FSMSOrOpenshipReply = reply.FSMSTransacation;
                    requestCancel = AfterSendTransaction("SHIP", GUID, s, FSMSOrOpenship, ref FSMSOrOpenshipReply);
                    // An after-send cancel affects only this package: it gets no PackageReply and
                    // no tracking number, and hasError is not set by it.
                    if (requestCancel)
                    {
                        tmpReply = new ShipmentReply() { Error = true };
                    }
                    else
                    {
                        reply.FSMSTransacation = (string)FSMSOrOpenshipReply;

                        tmpReply = ConvertShipReply.ParseShipment(reply);
                        TrackingNumbers retTracking = new TrackingNumbers();
                        tmpReply.TrackingNumber.Add(retTracking);
                        tmpReply.ID = s.International.IPDIORFacilityCode;
                        // Package 0's reply becomes the returned object even when it reports an
                        // error, so its Packages, TrackingNumber and Messages lists are replaced
                        // below.
                        if (i == 0)
                        {
                            retObject = tmpReply;
                        }
                        if (tmpReply.Error)
                        {
                            foreach (Message m in tmpReply.Messages)
                            {
                                // Each error message is tagged with the package index before being
                                // gathered, so the combined list shows which package failed.
                                m.PackageNumber = i;
                                messages.Add(m);
                            }
                            hasError = true;
                        }
                        else
                        {
                            tmpReply.ID = s.International.IPDIORFacilityCode;
                            tmpReply.ShipmentID = s.International.IPDIORFacilityCode;
                            packages.Add(new PackageReply(tmpReply, s.Packages[i]));
                            // TrackingNumber[0] is the first parsed tracking number, or the empty
                            // entry appended above when the reply parsed none.
                            retTrackingNumbers.Add(tmpReply.TrackingNumber[0]);
                        }
                        AfterTransactionConvertedToObject("SHIP", GUID, s, FSMSOrOpenship, reply.FSMSTransacation, retObject);
                    }
                }
                // Error is true when any package reported one, and the gathered lists replace
                // those of package 0's reply.
                retObject.Error = hasError;
                retObject.Messages = messages;
                retObject.TrackingNumber = retTrackingNumbers;
                retObject.Packages = packages;
                retObject.ShipmentID = s.International.IPDIORFacilityCode;
                retObject.ID = s.International.IPDIORFacilityCode;
                retObject.TransactionPlatform = "FSMS";
                // Totals the successful packages' charges into the shipment charges.
                SumCharges(ref retObject);
            }
            catch (Exception ex)
            {
                retObject.Error = true;
                retObject.Messages.Add(new Message(MessageType.Error, ex.Message.ToString(), "", -42));
                Debug.Print("ShipID: " + ex.Message);
            }
            retObject.Service = s.Service;
            return retObject;
        }
        /// <summary>
        /// Creates or confirms an IPD shipment and writes the returned tracking numbers into the
        /// caller's ipd, which is passed by ref and also attached to the reply. Confirm uses
        /// confirm plus edit-shipment flags; every other action uses the create flag.
        /// </summary>
        public IPDReply CreateOrConfirmIPDShipment(ref IPD ipd, ref SocketServer server)
        {
            IPDReply retObject = new IPDReply();
            FSMSTransaction request = new FSMSTransaction();
            FSMSTransaction reply = new FSMSTransaction();
            String GUID = Guid.NewGuid().ToString();
            bool requestCancel = false;
            requestCancel = BeforeTransactionCreated("SHIP", GUID, ipd);
            if (requestCancel)
                return new IPDReply() { Error = true };

            request.TransacationType = TransacationTypes.ShipRequest;
            List<FSMSField> fields = new List<FSMSField>();
            addField(ref fields, 1, "Create IPD Shipment");
            OpenShippingFlags flags = new OpenShippingFlags();
            if (ipd.RequestedAction == IPDRequestType.Confirm)
            {
                flags.Confirm = true;
                flags.EditShipment = true;
            }
            else
            {
                flags.Create = true;
            }
            addField(ref fields, 541, flags.OpenShipFlags);
            addField(ref fields, 1349, "S");
            // The description, flag and field 1349 entries are added to the request's field list,
            // and the request string is then set from the IPD builder with the same flags.
            request.Fields.AddRange(fields);
            request.FSMSTransacation = ConvertBusinessLayer.CreateOpenShipmentTransaction(ipd, flags);

            object FSMSOrOpenship = request.FSMSTransacation;
            requestCancel = BeforeSendTransaction("SHIP", GUID, ipd, ref FSMSOrOpenship);
            if (requestCancel)
                return new IPDReply() { Error = true };
            request.FSMSTransacation = (string)FSMSOrOpenship;
            if (!server.SendTransaction(request, ref reply))
            {
                IPDReply replyObject = new IPDReply();
                replyObject.Error = true;
                replyObject.Messages.Add(new Message(MessageType.Error, "Failed to communicate with the FSMS", "", 1));
                return replyObject;
            }
            object FSMSOrReply = reply.FSMSTransacation;
            requestCancel = AfterSendTransaction("SHIP", GUID, ipd, FSMSOrOpenship, ref FSMSOrReply);
            if (requestCancel)
                return new IPDReply() { Error = true };
            reply.FSMSTransacation = (string)FSMSOrReply;

            // For each field 2, an error message is added whose code is that field's value and
            // whose text is the first field 3. Fields 29 and 2408 fill the IPD's tracking number
            // and document tracking number.
            foreach (FSMSField f in reply.Fields)
            {
                switch (f.FieldNumber)
                {
                    case 2:
                        Message m = new Message();
                        m.Type = MessageType.Error;
                        m.Code = f.Value;
                        m.Text = reply.getField(3, 0).Value;
                        retObject.Messages.Add(m);
                        retObject.Error = true;
                        break;
                    case 29:
                        ipd.TrackingNumber = f.Value;
                        break;
                    case 2408:
                        ipd.IPDDocumentTrackingNumber = f.Value;
                        break;
                }
            }
            retObject.IPD = ipd;
            AfterTransactionConvertedToObject("SHIP", GUID, ipd, FSMSOrOpenship, reply.FSMSTransacation, retObject);
            return retObject;
        }
        /// <summary>
        /// Deletes an IPD shipment by its formatted IOR code, sent both as field 1355 and as the
        /// open ship ID. Any exception, including a failed service lookup, becomes an error message
        /// on the reply.
        /// </summary>
        public IPDReply DeleteIPDShipment(IPD ipd, ref SocketServer server)
        {
            IPDReply retObject = new IPDReply();
            String GUID = Guid.NewGuid().ToString();
            bool requestCancel = false;
            requestCancel = BeforeTransactionCreated("SHIP", GUID, ipd);
            if (requestCancel)
                return new IPDReply() { Error = true };
            OpenShippingFlags flags = new OpenShippingFlags();
            flags.DeleteShipment = true;
            FSMSTransaction req = new FSMSTransaction();
            FSMSTransaction reply = new FSMSTransaction();
            List<FSMSField> lstFSMSFields = new List<FSMSField>();
            try
            {
                req.TransacationType = TransacationTypes.ShipRequest;
                addField(ref lstFSMSFields, 1, "DeleleteIPDShipment " + ipd.IORFacilityCode);
                addField(ref lstFSMSFields, 541, flags.OpenShipFlags);
                addField(ref lstFSMSFields, 1355, ipd.FormattedIORCode);
                addField(ref lstFSMSFields, 542, ipd.FormattedIORCode);
                addField(ref lstFSMSFields, 1274, ConvertBusinessLayer.ServiceType[ipd.ServiceType]);
                addField(ref lstFSMSFields, 29, ipd.TrackingNumber);
                addField(ref lstFSMSFields, 50, ipd.Country);
                addField(ref lstFSMSFields, 10, ipd.ShippingAccountNumber);
                req.Fields = lstFSMSFields;
                object FSMSOrOpenship = req.FSMSTransacation;
                requestCancel = BeforeSendTransaction("SHIP", GUID, ipd, ref FSMSOrOpenship);
                if (requestCancel)
                    return new IPDReply() { Error = true };
                req.FSMSTransacation = (string)FSMSOrOpenship;
                if (!server.SendTransaction(req, ref reply))
                {
                    IPDReply replyObject = new IPDReply();
                    replyObject.Error = true;
                    replyObject.Messages.Add(new Message(MessageType.Error, "Failed to communicate with the FSMS", "", 1));
                    return replyObject;
                }
                object FSMSOrOpenshipReply = reply.FSMSTransacation;
                requestCancel = AfterSendTransaction("SHIP", GUID, ipd, FSMSOrOpenship, ref FSMSOrOpenshipReply);
                if (requestCancel)
                    return new IPDReply() { Error = true };
                reply.FSMSTransacation = (string)FSMSOrOpenshipReply;
                // A non-empty first field 3 marks the delete as failed, and both the message's
                // Code and Text are taken from that field.
                string sDiag = reply.getField(3, 0).Value;
                if (sDiag != "")
                {
                    string code = reply.getField(3, 0).Value;
                    Message m = new Message();
                    m.Type = MessageType.Error;
                    m.Code = code;
                    m.Text = sDiag;
                    retObject.Messages.Add(m);
                    retObject.Error = true;
                }
                AfterTransactionConvertedToObject("SHIP", GUID, ipd, FSMSOrOpenship, reply.FSMSTransacation, retObject);
            }
            catch (Exception ex)
            {
                Message m = new Message();
                m.Text = ex.Message.ToString();
                retObject.Messages.Add(m);
                retObject.Error = true;
                Debug.Print("DeleteIPDShipment: " + ex.Message);
            }
            return retObject;
        }
        /// <summary>
        /// Asks the host to reprint the label of trackingNumber to the label printer in printers,
        /// running all four hooks with the tracking number string as their input object. The reply
        /// is parsed by the label reprint converter.
        /// </summary>
        public LabelReprintReply LabelReprintRequest(string trackingNumber, string accountNumber, Printer printers, ref SocketServer server)
        {
            String GUID = Guid.NewGuid().ToString();
            bool requestCancel = false;
            requestCancel = BeforeTransactionCreated("SHIP", GUID, trackingNumber);
            if (requestCancel)
                return new LabelReprintReply() { Error = true };

            FSMSTransaction req = new FSMSTransaction();
            FSMSTransaction reply = new FSMSTransaction();
            LabelReprintReply retObject = new LabelReprintReply();
            List<FSMSField> lstFSMSFields = new List<FSMSField>();
            req.TransacationType = TransacationTypes.LabelReprintRequest;
            addField(ref lstFSMSFields, 1, "LabelReprint");
            addField(ref lstFSMSFields, 29, trackingNumber);
            addField(ref lstFSMSFields, 10, accountNumber);
            addField(ref lstFSMSFields, 187, EnumAttributeMethods.GetFSMSEnumValue(printers.LabelPrinter.LabelType));
            // Only the printer UNC is sent here as the destination, with no file-printing branch
            // as in ConfirmShipment.
            addField(ref lstFSMSFields, 537, printers.LabelPrinter.PrinterUNC);
            addField(ref lstFSMSFields, 1282, EnumAttributeMethods.GetFSMSEnumValue(printers.LabelPrinter.PrinterType));
            req.Fields = lstFSMSFields;

            object FSMSOrOpenship = req.FSMSTransacation;
            requestCancel = BeforeSendTransaction("SHIP", GUID, trackingNumber, ref FSMSOrOpenship);
            if (requestCancel)
                return new LabelReprintReply() { Error = true };
            req.FSMSTransacation = (string)FSMSOrOpenship;
            if (!server.SendTransaction(req, ref reply))
            {
                LabelReprintReply replyObject = new LabelReprintReply();
                replyObject.Error = true;
                replyObject.Messages.Add(new Message(MessageType.Error, "Failed to communicate with the FSMS", "", 1));
                return replyObject;
            }
            object FSMSOrOpenshipReply = reply.FSMSTransacation;
            requestCancel = AfterSendTransaction("SHIP", GUID, trackingNumber, FSMSOrOpenship, ref FSMSOrOpenshipReply);
            if (requestCancel)
                return new LabelReprintReply() { Error = true };
            reply.FSMSTransacation = (string)FSMSOrOpenshipReply;

            retObject = ConvertLabelReprintReply.ParseShipment(reply);
            retObject.TransactionPlatform = "FSMS";
            AfterTransactionConvertedToObject("SHIP", GUID, trackingNumber, FSMSOrOpenship, reply.FSMSTransacation, retObject);
            return retObject;
        }
    }
}
