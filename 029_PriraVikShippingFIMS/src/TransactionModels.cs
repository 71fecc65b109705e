using System;
using System.Linq;
using PriraVik.Shipping.FIMS;
using System.ComponentModel;

namespace PriraVik.Shipping.FIMS
{
    public interface ITransactionHelper
    {
        labelResponseType GetLabel(labelRequestType request);
    }

    public interface IlabelRequestType
    {
        string airWaybill { get; set; }
        labelRequestTypeCommodity[] commodities { get; set; }
        labelRequestTypeConsignee consignee { get; set; }
        string custCode { get; set; }
        labelRequestTypeDeclaration declaration { get; set; }

        [Description("Assigned to Compatibles, customers, used to tell where transactions originated from.")]
        string labelSource { get; set; }

        labelRequestLabelSize labelSize { get; set; }
        labelRequestTypeLabelType labelType { get; set; }
        string parcelId { get; set; }
        string pkgHeight { get; set; }
        string pkgLength { get; set; }
        string pkgWeight { get; set; }
        string pkgWidth { get; set; }
        labelRequestTypeResponseFormat responseFormat { get; set; }
        string serviceId { get; set; }
        labelRequestTypeShipper shipper { get; set; }
        string shipperReference { get; set; }
        void AddCommodity(labelRequestTypeCommodity commodity);
    }


    public interface IlabelRequestTypeCommodity
    {
        string currency { get; set; }
        string description { get; set; }
        string originCountry { get; set; }
        string tariffNo { get; set; }
        string value { get; set; }
        string weight { get; set; }
    }

    public interface IlabelRequestTypeConsignee
    {
        string address1 { get; set; }
        string address2 { get; set; }
        string city { get; set; }
        string company { get; set; }
        string country { get; set; }
        string email { get; set; }
        string name { get; set; }
        string phone { get; set; }
        string preCode { get; set; }
        string state { get; set; }
        string zipCode { get; set; }
    }

    public interface IlabelRequestTypeShipper
    {
        string address1 { get; set; }
        string address2 { get; set; }
        string city { get; set; }
        string company { get; set; }
        string country { get; set; }
        string email { get; set; }
        string name { get; set; }
        string phone { get; set; }
        string state { get; set; }
        string zipCode { get; set; }
        string taxNo { get; set; }
    }

    public interface IlabelResponseType
    {
        byte[] attached_label { get; set; }
        byte[] decoded_byteLabel { get; }
        string decodedlabel { get; }
        string[] errors { get; set; }
        string parcelId { get; set; }
        string responseCode { get; set; }
        labelResponseTypeResponseFormat responseFormat { get; set; }
        string GetErrors();
        string trackingNo { get; set; }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.cargomanager.com/pkgPriravik/schemas/")]
    [Description("Declaration SixInch=6 inch Label, Eightinch=8 inch Label")]
    public enum labelRequestLabelSize
    {
        [System.Xml.Serialization.XmlEnumAttribute("6")]
        SixInch,
        [System.Xml.Serialization.XmlEnumAttribute("8")]
        EightInch
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.cargomanager.com/pkgPriravik/schemas/")]
    [Description("Declaration G= Gift, D = Documents, S = Samples, X = Other")]
    public enum labelRequestTypeDeclaration
    {
        [Description("Gift")]
        [System.Xml.Serialization.XmlEnumAttribute("G")]
        Gift,
        [Description("Documents")]
        [System.Xml.Serialization.XmlEnumAttribute("D")]
        Documents,
        [System.Xml.Serialization.XmlEnumAttribute("S")]
        [Description("Samples")]
        Samples,
        [System.Xml.Serialization.XmlEnumAttribute("X")]
        [Description("Other")]
        Other
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.cargomanager.com/pkgPriravik/schemas/")]
    [Description("FIMS/MailView Service type.")]
    public enum labelRequestTypeLabelType
    {
        [System.Xml.Serialization.XmlEnumAttribute("21")]
        [Description("FIMS Less than or equal to  2Kg. Premium")]
        FIMSPremium2KgOrLess,
        [Description("FIMS Greater than 2Kg. Premium")]
        [System.Xml.Serialization.XmlEnumAttribute("22")]
        FIMSPremiumAbove2Kg,
        [System.Xml.Serialization.XmlEnumAttribute("31")]
        [Description("FIMS Standard")]
        FIMS_Standard,
        [Description("MailView Less than or equal 2Kg. Premium")]
        [System.Xml.Serialization.XmlEnumAttribute("41")]
        MailView2KgOrLess,
        [System.Xml.Serialization.XmlEnumAttribute("42")]
        [Description("MailView Greater than 2Kg. Premium")]
        MailViewAbove2Kg,
        [System.Xml.Serialization.XmlEnumAttribute("51")]
        [Description("MailView Lite")]
        MailViewLite
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.cargomanager.com/pkgPriravik/schemas/")]
    [Description("Values for the Response Format.  P = PDF, I = PNG, Z = ZPL")]
    public enum labelRequestTypeResponseFormat
    {
        [System.Xml.Serialization.XmlEnumAttribute("P")]
        [Description("PDF")]
        PDF,
        [Description("PNG")]
        [System.Xml.Serialization.XmlEnumAttribute("I")]
        PNG,
        [System.Xml.Serialization.XmlEnumAttribute("Z")]
        [Description("ZPL")]
        ZPL
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.cargomanager.com/pkgPriravik/schemas/")]
    [Description("P =PDF, I =PNG, Z = ZPL")]
    public enum labelResponseTypeResponseFormat
    {
        [System.Xml.Serialization.XmlEnumAttribute("P")]
        [Description("PDF")]
        PDF,
        [Description("PNG")]
        [System.Xml.Serialization.XmlEnumAttribute("I")]
        PNG,
        [System.Xml.Serialization.XmlEnumAttribute("Z")]
        [Description("ZPL")]
        ZPL
    }
}
