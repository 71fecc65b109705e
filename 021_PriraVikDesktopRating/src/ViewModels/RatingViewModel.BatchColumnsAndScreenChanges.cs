/*
 * Builds the batch results grid's columns and a matching list of export fields from a batch reply,
 * and reacts to property changes on the rating screen. LoadColumnsAfter clears and refills
 * BatchInfo.Columns and BatchInfo.ImportValuesToExportOrPrint side by side. It picks a
 * per-service, transit-time or single-charge layout from the integration mapping type, uses
 * DetermineIfServiceVisible to filter services, and calls AddCreateColumn or
 * AddCreateHyperlinkColumn to create bound columns. Clicking a rate hyperlink cell runs
 * HyperlinkColumn_OnClick, which opens a rate popup through the event aggregator. Screen property
 * change notices go through an async handler into a switch on the upper-cased property name that
 * updates lookups, tabs, visibility and the shipment type list. Exceptions in both event handlers
 * are shown as a message and logged, not rethrown.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using Unity;

namespace PriraVik.Desktop.Rating.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Documents;
    using DataHelper.ImportTemplate;
    using PriraVik.BusinessObjects.ShipProcess;
    using Interaction.Wizard.RatingInteraction.Views;
    using PriraVik.Desktop.Rating.Views;
    using PriraVik.Rating.BusinessObjects;
    using PriraVik.Rating.BusinessObjects.Converters;
    using PriraVik.Rating.BusinessObjects.Enums;
    using PriraVik.Rating.BusinessObjects.Models;
    using PriraVik.Rating.BusinessObjects.Profiles;
    using PriraVik.Rating.BusinessObjects.Services;
    using PriraVik.Rating.BusinessObjects.Utilities;
    using Client.Infrastructure;
    using Client.Infrastructure.Events.PopupEvents;
    using Interaction.Wizard.RatingInteraction.ViewModels;
    using Microsoft.Practices.Prism.Events;
    using BusinessObjects.UserProfile;
    using Models;
    using Batches;
    using PriraVik.Client.Infrastructure.Integration;
    using Message = PriraVik.Client.Infrastructure.Message;

    public partial class RatingViewModel : ViewModelBase, IRatingViewModel
    {
        /// <summary>
        /// Rebuilds the grid columns and the export field list for one batch: Status first, then
        /// one column per import value, then the charge columns the mapping type and the batch's
        /// display flags call for, then Message last. Grid columns and export fields are added in
        /// pairs, so each export field can be matched to the grid column added beside it.
        /// SelectedBatch, reply.ImportValues, batch.BatchDisplayedCharges and
        /// BatchInfo.ImportValuesToExportOrPrint must be non-null, because this method reads each
        /// of them without a check.
        /// </summary>
        private void LoadColumnsAfter(BatchReply reply, BatchInputLite batch)
        {
            // The column collection is created on first use so the Clear and Add calls below
            // always have a target.
            if (BatchInfo.Columns == null)
            {
                BatchInfo.Columns = new ObservableCollection<DataGridColumn>();
            }
            // Both lists are cleared before anything is added, so running this again for another
            // batch replaces the old columns instead of adding to them.
            BatchInfo.Columns.Clear();
            BatchInfo.ImportValuesToExportOrPrint.Clear();
            // Status is added before the loop, which keeps it as the first column and the first
            // export field in every layout.
            AddCreateColumn("Status", "Status");

            BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField()
                { Description = "Status", FieldPath = "Status" });

            // Each import value gets its own column, bound by position: for i = 2 the binding path
            // is "ImportValues[2].Value", so every row's third import value shows there. The
            // headers come from this reply, so rows are expected to list their import values in
            // the same order.
            for (var i = 0; i < reply.ImportValues.Count; i++)
            {
                var descriptionHeader = reply.ImportValues[i].Description;

                // A description that contains the arrow is cut down to the text after its first
                // separator. For example "Shipment⇒Weight" becomes "Shipment.Weight", Split gives
                // ["Shipment", "Weight"] and the header is "Weight". A dot already in the text
                // counts as a separator too, so "A.B⇒C" gives "B".
                if (descriptionHeader.Contains("⇒"))
                {
                    descriptionHeader = descriptionHeader.Replace("⇒", ".");
                    descriptionHeader = descriptionHeader.Split(Convert.ToChar("."))[1];
                }

                AddCreateColumn(descriptionHeader, "ImportValues[" + i.ToString() + "].Value");

                // The export field keeps the full, unshortened description after the
                // "ImportValuesToExportOrPrint->" prefix, while only the grid header uses the
                // shortened text.
                BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField()
                    { Description = descriptionHeader, FieldPath = "ImportValuesToExportOrPrint->" + reply.ImportValues[i].Description });
            }

            // The mapping type comes from a fresh integration instance for the selected batch's
            // parent. The BatchRunEventArgs object only holds the WizardMappings long enough for
            // its ImportMappingTypeGUID to be read.
            var mappingTypeGuid = new BatchRunEventArgs()
            {
                WizardMappings = this._Container.Resolve<IIntegrationWizardEngine>()
                    .GetNewIntegrationInstance(this.SelectedBatch.ParentID)
            }.WizardMappings.ImportMappingTypeGUID;

            // Three mapping types give one column group per visible service. The transit-time type
            // gives a smaller per-service group. Any other value, null included, falls to default
            // and gets the single-charge layout.
            switch (mappingTypeGuid)
            {
                case "BatchRate_All_ID_20151104":
                case "BatchRate_PkgLTL_ID_20170329":
                case "BatchRating_ID_20190328":
                    var batchReplyType = typeof(BatchReply);
                    var mappableFields = new List<Field>();
                    ObjectsToFields.GetFields(batchReplyType, "", ref mappableFields, "", true);

                    // Each BatchReply property of type CustomChargeModel is a candidate service
                    // column group. Columns follow the order reflection returns the properties in,
                    // and the runtime does not promise a fixed order.
                    foreach (var prop in batchReplyType.GetProperties().Where(c => c.PropertyType == typeof(CustomChargeModel)))
                    {
                        var headerText = prop.Name;
                        // The header starts as the property name. A DescriptionAttribute on the
                        // property replaces it with the attribute's text.
                        foreach (var attr in prop.GetCustomAttributes(false))
                        {
                            attr?.ToString().ToUpper();

                            if (attr is DescriptionAttribute)
                            {
                                headerText = ((DescriptionAttribute)attr).Description;
                            }
                        }

                        // The trailing space joins the service header to each suffix, so "Ground"
                        // with "List Rate" becomes "Ground List Rate".
                        headerText += " ";

                        // Any property whose name contains "SingleCharge" is left out here,
                        // because the default layout handles it. A service is shown only when
                        // DetermineIfServiceVisible maps its property name to a display flag that
                        // is set.
                        if (!prop.Name.Contains("SingleCharge")
                            && this.DetermineIfServiceVisible(prop.Name, batch.BatchDisplayedServiceTypes))
                        {
                            var propPath = prop.Name;
                            // Each display flag adds one column and one export field in a fixed
                            // order: list, net, one rate, multiweight, billed weight, dim
                            // indicator, rate zone, transit time. A cleared flag leaves out only
                            // its own group.
                            if (batch.BatchDisplayedCharges.ListChargeVisible)
                            {
                                // Monetary totals use hyperlink columns, so clicking the amount
                                // opens the rate popup for that row. The grid binds under ".Rates"
                                // while the export field uses its own path name.
                                AddCreateHyperlinkColumn(headerText + "List Rate", propPath
                                                                                   + ".Rates.ListCharge.TotalNetChargeWithHandling");
                                BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField()
                                    { Description = headerText + "List Rate", FieldPath = propPath + ".ListCharge.NetCharge" });
                                // The upper-case substring test finds the two freight services
                                // whatever the casing of the property name. Only they get a quote
                                // number column next to their rate.
                                if (prop.Name.ToUpper().Contains("FREIGHTECONOMY") || prop.Name.ToUpper().Contains("FREIGHTPRIORITY"))
                                {
                                    AddCreateColumn(headerText + "List Quote Number", propPath
                                                                                      + ".Rates.ListCharge.QuoteNumber");
                                    BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField()
                                        { Description = headerText + "List Quote Number", FieldPath = propPath + ".ListQuoteNumber" });
                                }
                            }

                            if (batch.BatchDisplayedCharges.NetChargeVisible)
                            {
                                AddCreateHyperlinkColumn(headerText + "Net Rate", propPath
                                                                                  + ".Rates.NetCharge.TotalNetChargeWithHandling");
                                BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField()
                                    { Description = headerText + "Net Rate", FieldPath = propPath + ".NetCharge.NetCharge" });
                                if (prop.Name.ToUpper().Contains("FREIGHTECONOMY") || prop.Name.ToUpper().Contains("FREIGHTPRIORITY"))
                                {
                                    AddCreateColumn(headerText + "Net Quote Number", propPath
                                                                                     + ".Rates.NetCharge.QuoteNumber");
                                    BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField()
                                        { Description = headerText + "Net Quote Number", FieldPath = propPath + ".NetQuoteNumber" });
                                }
                            }

                            if (batch.BatchDisplayedCharges.OneRateChargeVisible)
                            {
                                AddCreateHyperlinkColumn(headerText + "One Rate", propPath
                                                                                  + ".Rates.OneRateCharge.TotalNetChargeWithHandling");
                                BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField()
                                    { Description = headerText + "One Rate", FieldPath = propPath + ".OneRateCharge.NetCharge" });
                            }

                            if (batch.BatchDisplayedCharges.MultiWeightChargeVisible)
                            {
                                AddCreateHyperlinkColumn(headerText + "MultiWeight", propPath
                                                                                     + ".Rates.MultiWeightCharge.TotalNetChargeWithHandling");
                                BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField()
                                    { Description = headerText + "MultiWeight", FieldPath = propPath + ".MultiWeightCharge.NetCharge" });
                            }

                            if (batch.BatchDisplayedCharges.BilledWeightVisible)
                            {
                                // Billed weight, dim indicator, rate zone and transit time are
                                // plain text columns with no hyperlink or currency formatting.
                                AddCreateColumn(headerText + "Billed Weight", propPath + ".Rates.BilledWeight");
                                BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField()
                                    { Description = headerText + "Billed Weight", FieldPath = propPath + ".BilledWeight" });
                            }

                            if (batch.BatchDisplayedCharges.DimIndicatorVisible)
                            {
                                AddCreateColumn(headerText + "Dim Indicator", propPath + ".Rates.DimWeightUsed");
                                BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField()
                                    { Description = headerText + "Dim Indicator", FieldPath = propPath + ".DimWeightUsed" });
                            }

                            if (batch.BatchDisplayedCharges.RateZoneVisible)
                            {
                                AddCreateColumn(headerText + "Rate Zone", propPath + ".Rates.RateZone");
                                BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField()
                                    { Description = headerText + "Rate Zone", FieldPath = propPath + ".RateZone" });
                            }

                            if (batch.BatchDisplayedCharges.TransitTimeVisible)
                            {
                                // The grid shows the TransitTimePretty value, while the export
                                // reads TimeInTransit.FormattedTransitTime for the same service.
                                AddCreateColumn(headerText + "Transit Time", propPath + ".TransitTimePretty");
                                BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField()
                                    { Description = headerText + "Transit Time", FieldPath = propPath + ".TimeInTransit.FormattedTransitTime" });
                            }
                        }
                    }
                    break;
                default:
                    // The single-charge layout binds everything under SingleCharge. The list group
                    // adds the list rate and the list quote number, and in this layout also the
                    // fuel, delivery area, residential, signature and insured value surcharges.
                    if (batch.BatchDisplayedCharges.ListChargeVisible)
                    {
                        AddCreateHyperlinkColumn("List Rate", "SingleCharge.Rates.ListCharge.TotalNetChargeWithHandling");
                        BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField()
                            { Description = "List Rate", FieldPath = "SingleCharge.ListCharge.NetCharge" });
                        // Quote numbers in the default layout are shown for the two freight
                        // services only.
                        if (batch.Shipment.ServiceType == PriraVik.BusinessObjects.Shipping.ServiceType.PriraVikFreightPriority
                            || batch.Shipment.ServiceType == PriraVik.BusinessObjects.Shipping.ServiceType.PriraVikFreightEconomy)
                        {
                            AddCreateColumn("List Quote Number", "SingleCharge.Rates.ListCharge.QuoteNumber");
                            BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField()
                                { Description = "List Quote Number", FieldPath = "SingleCharge.ListQuoteNumber" });
                        }

                        // The surcharge columns follow the list rate whenever list charges are
                        // visible, whatever the service type.
                        AddCreateColumn("List Fuel Surcharge", "SingleCharge.Rates.ListCharge.Surcharge_Fuel");
                        BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField()
                            { Description = "List Fuel Surcharge", FieldPath = "SingleCharge.ListFuel" });

                        AddCreateColumn("List DAS Surcharge", "SingleCharge.Rates.ListCharge.Surcharge_DeliveryArea");
                        BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField()
                            { Description = "List DAS Surcharge", FieldPath = "SingleCharge.ListDAS" });

                        AddCreateColumn("List Residential Surcharge", "SingleCharge.Rates.ListCharge.Surcharge_Residential");
                        BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField()
                            { Description = "List Residential Surcharge", FieldPath = "SingleCharge.ListResidential" });

                        AddCreateColumn("List Signature Option Surcharge", "SingleCharge.Rates.ListCharge.Surcharge_SignatureDelivery");
                        BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField() { Description = "List Signature Option Surcharge", FieldPath = "SingleCharge.ListSignatureOption" });

                        AddCreateColumn("List Insured Value Surcharge", "SingleCharge.Rates.ListCharge.Surcharge_INSURED_VALUE");
                        BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField() { Description = "List Insured Value Surcharge", FieldPath = "SingleCharge.ListInsuredValue" });
                    }

                    // The net group matches the list group, but also adds a volume discount column
                    // read from the net charge's TotalDiscountAmount.
                    if (batch.BatchDisplayedCharges.NetChargeVisible)
                    {
                        AddCreateHyperlinkColumn("Net Rate", "SingleCharge.Rates.NetCharge.TotalNetChargeWithHandling");
                        BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField()
                            { Description = "Net Rate", FieldPath = "SingleCharge.NetCharge.NetCharge" });
                        if (batch.Shipment.ServiceType == PriraVik.BusinessObjects.Shipping.ServiceType.PriraVikFreightPriority
                            || batch.Shipment.ServiceType == PriraVik.BusinessObjects.Shipping.ServiceType.PriraVikFreightEconomy)
                        {
                            AddCreateColumn("Net Quote Number", "SingleCharge.Rates.NetCharge.QuoteNumber");
                            BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField()
                                { Description = "Net Quote Number", FieldPath = "SingleCharge.NetQuoteNumber" });
                        }

                        AddCreateColumn("Net Volume Discount", "SingleCharge.Rates.NetCharge.TotalDiscountAmount");
                        BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField()
                            { Description = "Net Volume Discount", FieldPath = "SingleCharge.NetVolumeDiscount" });

                        AddCreateColumn("Net Fuel Surcharge", "SingleCharge.Rates.NetCharge.Surcharge_Fuel");
                        BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField()
                            { Description = "Net Fuel Surcharge", FieldPath = "SingleCharge.NetFuel" });

                        AddCreateColumn("Net DAS Surcharge", "SingleCharge.Rates.NetCharge.Surcharge_DeliveryArea");
                        BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField()
                            { Description = "Net DAS Surcharge", FieldPath = "SingleCharge.NetDAS" });

                        AddCreateColumn("Net Residential Surcharge", "SingleCharge.Rates.NetCharge.Surcharge_Residential");
                        BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField() { Description = "Net Residential Surcharge", FieldPath = "SingleCharge.NetResidential" });

                        AddCreateColumn("Net Signature Option Surcharge", "SingleCharge.Rates.NetCharge.Surcharge_SignatureDelivery");
                        BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField() { Description = "Net Signature Option Surcharge", FieldPath = "SingleCharge.NetSignatureOption" });

                        AddCreateColumn("Net Insured Value Surcharge", "SingleCharge.Rates.NetCharge.Surcharge_INSURED_VALUE");
                        BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField() { Description = "Net Insured Value Surcharge", FieldPath = "SingleCharge.NetInsuredValue" });
                    }

                    // One rate and multiweight totals are hyperlink columns, so they open the same
                    // popup as the list and net totals.
                    if (batch.BatchDisplayedCharges.OneRateChargeVisible)
                    {
                        AddCreateHyperlinkColumn("One Rate", "SingleCharge.Rates.OneRateCharge.TotalNetChargeWithHandling");
                        BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField()
                            { Description = "One Rate", FieldPath = "SingleCharge.OneRateCharge.NetCharge" });
                    }

                    if (batch.BatchDisplayedCharges.MultiWeightChargeVisible)
                    {
                        AddCreateHyperlinkColumn("MultiWeight", "SingleCharge.Rates.MultiWeightCharge.TotalNetChargeWithHandling");
                        BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField()
                            { Description = "MultiWeight Rate", FieldPath = "SingleCharge.MultiWeightCharge.NetCharge" });
                    }

                    if (batch.BatchDisplayedCharges.BilledWeightVisible)
                    {
                        AddCreateColumn("Billed Weight", "SingleCharge.Rates.BilledWeight");
                        BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField()
                            { Description = "Billed Weight", FieldPath = "SingleCharge.BilledWeight" });
                    }

                    if (batch.BatchDisplayedCharges.DimIndicatorVisible)
                    {
                        AddCreateColumn("Dim Indicator", "SingleCharge.Rates.DimWeightUsed");
                        BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField()
                            { Description = "Dim Indicator", FieldPath = "SingleCharge.DimWeightUsed" });
                    }

                    if (batch.BatchDisplayedCharges.RateZoneVisible)
                    {
                        AddCreateColumn("Rate Zone", "SingleCharge.Rates.RateZone");
                        BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField()
                            { Description = "Rate Zone", FieldPath = "SingleCharge.RateZone" });
                    }

                    if (batch.BatchDisplayedCharges.TransitTimeVisible)
                    {
                        AddCreateColumn("Transit Time", "SingleCharge.TransitTimePretty");
                        BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField() { Description = "Transit Time", FieldPath = "SingleCharge.TimeInTransit.FormattedTransitTime" });
                    }

                    // Service Type is added in the single-charge layout no matter which display
                    // flags are set.
                    AddCreateColumn("Service Type", "SingleCharge.SvcTypeAttribute");
                    BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField() { Description = "Service Type", FieldPath = "SingleCharge.ServiceTypeAttribute" });
                    break;

                // In the transit-time layout, every visible service always gets a transit time
                // column, and a rate zone column only when rate zones are visible. No charge
                // columns are added.
                case "BatchTransitTimes_ID_20151104":
                    var batchReplyTransitTimeType = typeof(BatchReply);
                    var mappableTransitTimeFields = new List<Field>();
                    ObjectsToFields.GetFields(batchReplyTransitTimeType, "", ref mappableTransitTimeFields, "", true);

                    foreach (var prop in batchReplyTransitTimeType.GetProperties()
                                                                  .Where(c => c.PropertyType == typeof(CustomChargeModel)))
                    {
                        var headerText = prop.Name;
                        foreach (var attr in prop.GetCustomAttributes(false))
                        {
                            attr?.ToString().ToUpper();

                            if (attr is DescriptionAttribute)
                            {
                                headerText = ((DescriptionAttribute)attr).Description;
                            }
                        }

                        headerText += " ";

                        // The same exclusion and visibility test as the rating layout, so both
                        // layouts show the same set of services.
                        if (!prop.Name.Contains("SingleCharge")
                            && this.DetermineIfServiceVisible(prop.Name, batch.BatchDisplayedServiceTypes))
                        {
                            var propPath = prop.Name;
                            AddCreateColumn(headerText + "Transit Time", propPath + ".TransitTimePretty");
                            BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField() { Description = headerText + "Transit Time", FieldPath = propPath + ".TimeInTransit.FormattedTransitTime" });

                            if (batch.BatchDisplayedCharges.RateZoneVisible)
                            {
                                AddCreateColumn(headerText + "Rate Zone", propPath + ".Rates.RateZone");
                                BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField()
                                    { Description = headerText + "Rate Zone", FieldPath = propPath + ".RateZone" });
                            }
                        }
                    }
                    break;
            }

            // Message is appended after whichever layout ran, so it is always the last column and
            // the last export field.
            AddCreateColumn("Message", "Message");
            BatchInfo.ImportValuesToExportOrPrint.Add(new AdditionalExportField()
                { Description = "Message", FieldPath = "Message" });
        }

        /// <summary>
        /// Maps a CustomChargeModel property name to the display flag for its service group. For
        /// example "TwoDayAM" reads DomesticExpressVisible and "SmartPost" reads SmartPostVisible.
        /// Any name not listed returns false, so its columns are never shown. In that case
        /// serviceTypes is not read at all.
        /// </summary>
        private bool DetermineIfServiceVisible(string serviceTypeName, BatchDisplayedServiceTypes serviceTypes)
        {
            bool returnValue = false;
            switch (serviceTypeName)
            {
                case "FirstOvernight":
                case "PriorityOvernight":
                case "StandardOvernight":
                case "TwoDayAM":
                case "TwoDay":
                case "ExpressSaver":
                    returnValue = serviceTypes.DomesticExpressVisible;
                    break;

                case "Ground":
                    returnValue = serviceTypes.GroundVisible;
                    break;

                case "HomeDelivery":
                    returnValue = serviceTypes.HomeDeliveryVisible;
                    break;

                case "SmartPost":
                    returnValue = serviceTypes.SmartPostVisible;
                    break;

                case "OneDayFreight":
                case "TwoDayFreight":
                case "ThreeDayFreight":
                case "FirstOvernightFreight":
                    returnValue = serviceTypes.DomesticExpressFreightVisible;
                    break;

                case "PriraVikFreightEconomy":
                case "PriraVikFreightPriority":
                    returnValue = serviceTypes.LTLFreightVisible;
                    break;

                case "InternationalPriority":
                case "InternationalEconomy":
                case "InternationalEuropeFirst":
                case "InternationalFirst":
                case "PriraVikInternationalConnectPlus":
                case "InternationalPriorityExpress":
                case "PriraVikInternationalPriorityPlus":
                    returnValue = serviceTypes.InternationalExpressVisible;
                    break;

                case "InternationalPriorityFreight":
                case "InternationalEconomyFreight":
                    returnValue = serviceTypes.InternationalExpressFreightVisible;
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Adds a plain text column whose binding path is relative to each row's data item. A
        /// leading dot is removed first, so ".Rates.RateZone" binds as "Rates.RateZone".
        /// BatchInfo.Columns must already exist, which LoadColumnsAfter makes sure of before
        /// calling this.
        /// </summary>
        private void AddCreateColumn(string header, string path)
        {
            var dataGridTextColumn = new DataGridTextColumn();
            dataGridTextColumn.Header = header;
            var dataGridPathModified = path;
            if (dataGridPathModified.StartsWith("."))
            {
                dataGridPathModified = dataGridPathModified.Substring(1);
            }
            dataGridTextColumn.Binding = new Binding(dataGridPathModified);
            BatchInfo.Columns.Add(dataGridTextColumn);
        }

        /// <summary>
        /// Adds a hyperlink column whose displayed text is the bound value passed through
        /// DecimalToCurrencyStringConverter. The path is trimmed of a leading dot as in
        /// AddCreateColumn.
        /// </summary>
        private void AddCreateHyperlinkColumn(string header, string path)
        {
            // A new TextBlock style is built for each column. Its EventSetter catches the
            // Hyperlink Click event as it bubbles up to the cell's TextBlock and sends it to
            // HyperlinkColumn_OnClick.
            var style = new Style(typeof(TextBlock));
            style.Setters.Add(new EventSetter(Hyperlink.ClickEvent, new RoutedEventHandler(HyperlinkColumn_OnClick)));

            var dataGridHyperlinkColumn = new DataGridHyperlinkColumn();
            dataGridHyperlinkColumn.Header = header;
            var dataGridPathModified = path;
            if (dataGridPathModified.StartsWith("."))
            {
                dataGridPathModified = dataGridPathModified.Substring(1);
            }
            dataGridHyperlinkColumn.ContentBinding = new Binding(dataGridPathModified) { Converter = new DecimalToCurrencyStringConverter() };
            dataGridHyperlinkColumn.ElementStyle = style;
            BatchInfo.Columns.Add(dataGridHyperlinkColumn);
        }

        /// <summary>
        /// Opens the rate popup for the clicked row. The clicked Hyperlink's DataContext is the row
        /// item, which is read as a BatchReply, and its InputObject is cast to BatchInputLite for
        /// the shipment. The popup view model is resolved from the container, flagged as a batch
        /// reply that is not a transit time view, and published through OpenPopupWindow.
        /// </summary>
        private void HyperlinkColumn_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // If the row item is not a BatchReply, batchItem is null and the next lines throw.
                // The catch below then shows the error as a message instead of letting it escape
                // the click.
                var batchItem = ((Hyperlink)e.OriginalSource).DataContext as BatchReply;
                var viewModel = _Container.Resolve<RateAllPopupViewModel>();
                viewModel.IsNotTransitTime = true;
                viewModel.IsBatchReply = true;
                viewModel.Shipment = ((BatchInputLite)batchItem.InputObject).Shipment;
                viewModel.Rates = batchItem.Reply;
                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(viewModel);
            }
            catch (Exception ex)
            {
                // Errors are reported two ways: as a DisplayMessageEvent whose title names the
                // failing method, and as a full exception text in the log.
                Message message = new Message { Title = "Error-" + MethodBase.GetCurrentMethod().Name, MessageContents = ex.Message };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                _Logger.Log(ex.ToString(), "Rates", Priority.High, 0, TraceEventType.Information);
            }
        }

        /// <summary>
        /// This handler is async void, so an exception that escaped it could not be caught by
        /// whoever raised the event. The try block catches everything from the awaited work and
        /// reports it as a message and a log entry.
        /// </summary>
        private async void _ScreenInformation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // The property name is upper-cased to match the case labels, so
                // "SelectedRecipientCountry" becomes "SELECTEDRECIPIENTCOUNTRY". A null
                // PropertyName throws here and ends up in the catch.
                await this.OnscreeninformationPropertychanged(e.PropertyName.ToUpper());
            }
            catch (Exception ex)
            {
                Message message = new Message { Title = "Error-" + MethodBase.GetCurrentMethod().Name, MessageContents = ex.Message };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                _Logger.Log(ex.ToString(), "Rates", Priority.High, 0, TraceEventType.Information);
            }
        }

        /// <summary>
        /// Runs the screen reactions for one changed property, given in upper case. Names with no
        /// case do nothing. The method is public and returns a Task, so a caller can await it
        /// directly instead of raising PropertyChanged.
        /// </summary>
        public async Task OnscreeninformationPropertychanged(string propertyname)
        {
            switch (propertyname)
            {
                // A recipient country change first resets the allowed service types, then handles
                // the city lookup, then rebuilds the shipment type list, and last updates the
                // customs and commodities state.
                case "SELECTEDRECIPIENTCOUNTRY":
                    SetAllowedServiceTypes();

                    // An empty or blank country code skips both the city lookup and the change to
                    // city visibility.
                    if (!(string.IsNullOrWhiteSpace(this.ScreenInformation.SelectedRecipientCountry.Code)))
                    {
                        // For any country other than US, CA, MX or BR the recipient city names are
                        // looked up, passing false for the recipient side. For those four
                        // countries the international recipient city field is hidden.
                        if (!(this.ScreenInformation.SelectedRecipientCountry.Code == "US"
                              || this.ScreenInformation.SelectedRecipientCountry.Code == "CA"
                              || this.ScreenInformation.SelectedRecipientCountry.Code == "MX"
                              || this.ScreenInformation.SelectedRecipientCountry.Code == "BR"))
                        {
                            await this.LookupCityNames(this.ScreenInformation.SelectedRecipientCountry.Code, false);
                        }
                        else
                        {
                            this.IntlRecipientCityVisible = false;
                        }
                    }

                    // The shipment type list depends on both countries, so it is rebuilt on either
                    // country change.
                    this.RebuildShipmentTypeCollection();

                    // While the FSQ tab is selected, custom value visibility and the commodities
                    // tab are left as they are.
                    if (!this.TabFSQSelected)
                    {
                        this.SetCustomValueVisibility();

                        // The commodities tab is enabled when either country is not US, and
                        // disabled only when both are US.
                        if (ScreenInformation.SelectedRecipientCountry.Code != "US"
                            || ScreenInformation.SelectedSenderCountry.Code != "US")
                        {
                            TabCommoditiesEnabled = true;
                        }
                        else
                        {
                            TabCommoditiesEnabled = false;
                        }
                    }
                    break;
                // Mirrors the recipient case for the sender country, passing true so the city
                // lookup fills the sender side.
                case "SELECTEDSENDERCOUNTRY":
                    SetAllowedServiceTypes();

                    if (!(string.IsNullOrWhiteSpace(this.ScreenInformation.SelectedSenderCountry.Code)))
                    {
                        if (!(this.ScreenInformation.SelectedSenderCountry.Code == "US"
                              || this.ScreenInformation.SelectedSenderCountry.Code == "CA"
                              || this.ScreenInformation.SelectedSenderCountry.Code == "MX"
                              || this.ScreenInformation.SelectedSenderCountry.Code == "BR"))
                        {
                            await this.LookupCityNames(this.ScreenInformation.SelectedSenderCountry.Code, true);
                        }
                        else
                        {
                            this.IntlSenderCityVisible = false;
                        }
                    }

                    this.RebuildShipmentTypeCollection();

                    if (!this.TabFSQSelected)
                    {
                        this.SetCustomValueVisibility();
                        if (this.ScreenInformation.SelectedSenderCountry.Code != "US"
                            || this.ScreenInformation.SelectedRecipientCountry.Code != "US")
                        {
                            this.TabCommoditiesEnabled = true;
                        }
                        else
                        {
                            this.TabCommoditiesEnabled = false;
                        }
                    }
                    break;
                // A new service type and a new ship date both go through the same ServiceChanged
                // handling.
                case "SELECTEDSERVICETYPE":
                case "SELECTEDSHIPDATE":
                    this.ServiceChanged();
                    break;
                // A sender postal code change looks up city and state. It uses the FSQ sender
                // country when the FSQ tab is selected and the normal sender country otherwise.
                // Both the country code and the postal code must be non-blank.
                case "SENDERZIP":
                    if (this.TabFSQSelected)
                    {
                        if (!string.IsNullOrWhiteSpace(this.ScreenInformation.SelectedFSQSenderCountry.Code)
                            && !string.IsNullOrWhiteSpace(this.ScreenInformation.SenderZip))
                        {
                            // The postal code is trimmed before the lookup. Passing true marks the
                            // sender side.
                            this.LookupCityState(this.ScreenInformation.SelectedFSQSenderCountry.Code,
                                this.ScreenInformation.SenderZip.Trim(), true);
                            // The address book or integration city and state text for the sender
                            // is cleared once the lookup has been called.
                            this.AddressBookORIntegrationCityState_Sender = string.Empty;
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrWhiteSpace(this.ScreenInformation.SelectedSenderCountry.Code)
                            && !string.IsNullOrWhiteSpace(this.ScreenInformation.SenderZip))
                        {
                            this.LookupCityState(this.ScreenInformation.SelectedSenderCountry.Code, this.ScreenInformation.SenderZip.Trim(), true);
                            this.AddressBookORIntegrationCityState_Sender = string.Empty;
                        }
                    }

                    break;
                // The recipient postal code follows the same rules as the sender case, passing
                // false for the recipient side and clearing the recipient's address book or
                // integration city and state text.
                case "RECIPIENTZIP":
                    if (this.TabFSQSelected)
                    {
                        if (!string.IsNullOrWhiteSpace(this.ScreenInformation.SelectedFSQRecipientCountry.Code)
                            && !string.IsNullOrWhiteSpace(this.ScreenInformation.RecipientZip))
                        {
                            this.LookupCityState(this.ScreenInformation.SelectedFSQRecipientCountry.Code,
                                this.ScreenInformation.RecipientZip.Trim(), false);
                            this.AddressBookORIntegrationCityState = string.Empty;
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrWhiteSpace(this.ScreenInformation.SelectedRecipientCountry.Code)
                            && !string.IsNullOrWhiteSpace(this.ScreenInformation.RecipientZip))
                        {
                            this.LookupCityState(this.ScreenInformation.SelectedRecipientCountry.Code,
                                this.ScreenInformation.RecipientZip.Trim(), false);
                            this.AddressBookORIntegrationCityState = string.Empty;
                        }
                    }

                    break;
                // Rating type, shipment type and freight payor role changes each pass to their own
                // handler.
                case "SELECTEDRATINGTYPE":
                    this.RatingTypeChanged();
                    break;
                case "SELECTEDSHIPMENTTYPE":
                    this.ShipmentTypeChanged();
                    break;
                case "SELECTEDFREIGHTPAYORROLETYPE":
                    this.FreightPayorRoleTypeChanged();
                    break;
                // A package type change only recalculates whether the box dimension fields are
                // visible.
                case "SELECTEDPACKAGETYPE":
                    this.SetBoxDimsVisibility();
                    break;
            }
        }

        /// <summary>
        /// Keeps the shipment type choices in step with the lane. A null ShipmentTypes collection
        /// means nothing is changed.
        /// </summary>
        private void RebuildShipmentTypeCollection()
        {
            if (this.ScreenCollections.ShipmentTypes != null)
            {
                // A lane where either country is outside US, CA, MX and BR gets a list of only
                // None and Unknown.
                if (!(this.ScreenInformation.SelectedRecipientCountry.Code == "US"
                      || this.ScreenInformation.SelectedRecipientCountry.Code == "CA"
                      || this.ScreenInformation.SelectedRecipientCountry.Code == "MX"
                      || this.ScreenInformation.SelectedRecipientCountry.Code == "BR")
                    || !(this.ScreenInformation.SelectedSenderCountry.Code == "US"
                         || this.ScreenInformation.SelectedSenderCountry.Code == "CA"
                         || this.ScreenInformation.SelectedSenderCountry.Code == "MX"
                         || this.ScreenInformation.SelectedSenderCountry.Code == "BR"))
                {
                    // Clearing before adding leaves exactly those two entries, in that order.
                    this.ScreenCollections.ShipmentTypes.Clear();
                    this.ScreenCollections.ShipmentTypes.Add(PriraVik.Rating.BusinessObjects.Enums.ShipmentType.None);
                    this.ScreenCollections.ShipmentTypes.Add(PriraVik.Rating.BusinessObjects.Enums.ShipmentType.Unknown);
                    // Index 0 is None, so a lane outside those countries always ends with None
                    // selected.
                    this.ScreenInformation.SelectedShipmentType = this.ScreenCollections.ShipmentTypes[0];
                }
                else
                {
                    // The list the profile allows is restored only when the lane above cut it
                    // down to None and Unknown; otherwise the list and the current selection
                    // are left unchanged.
                    if (this.ScreenCollections.ShipmentTypes.All(t => t == PriraVik.Rating.BusinessObjects.Enums.ShipmentType.None || t == PriraVik.Rating.BusinessObjects.Enums.ShipmentType.Unknown))
                    {
                        // The profile handler is set up with the current shipment, screen state,
                        // profile items and collections, and then fills the shipment types the
                        // profile allows. All returns true on an empty list, so an empty
                        // collection is refilled here as well.
                        this._ProfileSettings.InitializeHandler(this.Shipment, this.ScreenInformation, this._RatingProfileItems, this.ScreenCollections);
                        this._ProfileSettings.ApplyShipmentTypeVisibility();
                        // After the list is refilled, selection goes back to its first entry.
                        if (this.ScreenCollections.ShipmentTypes.Count > 0)
                            this.ScreenInformation.SelectedShipmentType = this.ScreenCollections.ShipmentTypes[0];
                    }
                    // When the profile gives a default shipment type, it is selected.
                    if (this._Parser.ProfileItemEnabled(this._RatingProfileItems, "General-SelectedShipmentType-20150924"))
                    {
                        // None is only a starting value for the out parameter. The selection
                        // changes only if the parse below succeeds.
                        PriraVik.Rating.BusinessObjects.Enums.ShipmentType shipmentType = PriraVik.Rating.BusinessObjects.Enums.ShipmentType.None;
                        // The profile string is a description. GetEnumValueFromDescription turns
                        // it into a ShipmentType, and its name is parsed back into the enum. When
                        // TryParse fails, the current selection stays. Because this runs after the
                        // refill, a profile default replaces the first-entry selection made above.
                        if (Enum.TryParse(GetEnumValue.GetEnumValueFromDescription<PriraVik.Rating.BusinessObjects.Enums.ShipmentType>(this._Parser.ProfileGetString(this._RatingProfileItems, "General-SelectedShipmentType-20150924")).ToString(), out shipmentType))
                        {
                            this.ScreenInformation.SelectedShipmentType = shipmentType;
                        }
                    }
                }
            }
        }
    }
}
