/*
 * Holds the string names of XML element types and attributes found in print templates, along with
 * the keys of extended fields. Each is a const string, so changing a value changes the name at
 * every place the constant is referenced.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
    public static class Constants
    {
        /// <summary>
        /// The element attributes ElementType, ActionType and RotationType have the same names as
        /// enums in this namespace.
        /// </summary>
        public const string TEMPLATEELEMENT_XMLTYPE = "Element";
        public const string TEMPLATEELEMENT_PRINTREVERSED_XATTRIBUTE = "PrintReversed";
        public const string TEMPLATEELEMENT_ELEMENTTYPE_XATTRIBUTE = "ElementType";
        public const string TEMPLATEELEMENT_FONT_XATTRIBUTE = "Font";
        public const string TEMPLATEELEMENT_NAME_XATTRIBUTE = "Name";
        public const string TEMPLATEELEMENT_ACTIONTYPE_XATTRIBUTE = "ActionType";
        public const string TEMPLATEELEMENT_REGIONNAME_XATTRIBUTE = "RegionName";
        public const string TEMPLATEELEMENT_ROTATIONTYPE_XATTRIBUTE = "RotationType";

        public const string TEMPLATERECTANGLE_XMLTYPE = "Rectangle";
        public const string TEMPLATERECTANGLE_STARTINGPOSITIONX_XATTRIBUTE = "StartX";
        public const string TEMPLATERECTANGLE_STARTINGPOSITIONY_XATTRIBUTE = "StartY";
        public const string TEMPLATERECTANGLE_ENDINGPOSITIONX_XATTRIBUTE = "EndX";
        public const string TEMPLATERECTANGLE_ENDINGPOSITIONY_XATTRIBUTE = "EndY";
        /// <summary>
        /// These Width and Height values equal DIMENSION_WIDTH_XATTRIBUTE and
        /// DIMENSION_HEIGHT_XATTRIBUTE below, so both groups name the same attribute text.
        /// </summary>
        public const string TEMPLATERECTANGLE_WIDTH_XATTRIBUTE = "Width";
        public const string TEMPLATERECTANGLE_HEIGHT_XATTRIBUTE = "Height";

        public const string TEMPLATETEXTVALUE_XMLTYPE = "TextValue";
        public const string TEMPLATETEXTVALUE_TEXTTYPE_XATTRIBUTE = "TextType";
        public const string TEMPLATETEXTVALUE_DATESTRINGFORMAT_XATTRIBUTE = "DateStringFormat";

        /// <summary>
        /// The OffsetType attribute name matches the OffsetType enum in this namespace, whose
        /// values are None, Label and Extended.
        /// </summary>
        public const string OFFSET_OFFSETY_XATTRIBUTE = "YOffset";
        public const string OFFSET_OFFSETX_XATTRIBUTE = "XOffset";
        public const string OFFSET_OFFSETTYPE_XATTRIBUTE = "OffsetType";

        public const string DIMENSION_HEIGHT_XATTRIBUTE = "Height";
        public const string DIMENSION_WIDTH_XATTRIBUTE = "Width";

        /// <summary>
        /// TemplateType matches the enum in this namespace, and DocumentType matches the enum in
        /// the parent Print namespace.
        /// </summary>
        public const string DOCUMENTTYPES_TEMPLATETYPE_XATTRIBUTE = "TemplateType";
        public const string DOCUMENTTYPES_DOCUMENTTYPE_XATTRIBUTE = "DocumentType";
        public const string DOCUMENTTYPES_BASEDOCUMENTTYPE_XATTRIBUTE = "BaseDocumentType";

        public const string REGIONTYPE_REGIONTYPE_XATTRIBUTE = "RegionType";
        public const string HEADERFOOTERTYPE_HEADERFOOTERTYPE_XATTRIBUTE = "HeaderFooterType";

        /// <summary>
        /// These names cover copies: the Copies element type, its NumberOfCopies attribute and an
        /// Index attribute.
        /// </summary>
        public const string COPYDIFFERENCES_XMLTYPE = "Copies";
        public const string COPYDIFFERENCES_NUMBEROFCOPIES_XATTRIBUTE = "NumberOfCopies";
        public const string COPY_INDEX_XATTRIBUTE = "Index";

        /// <summary>
        /// EXTENDEDFIELD keys carry no XATTRIBUTE or XMLTYPE suffix. Each value is the constant's
        /// suffix in mixed case; for example, EXTENDEDFIELD_MANIFESTID is "ManifestID".
        /// </summary>
        public const string EXTENDEDFIELD_USECOLLECTIONFORCI = "UseCollectionForCI";
        public const string EXTENDEDFIELD_MANIFESTID = "ManifestID";
        public const string EXTENDEDFIELD_TOOLBOXINFO = "ToolboxInfo";
        public const string EXTENDEDFIELD_LMFINFO = "LMFInfo";
        public const string EXTENDEDFIELD_HARMONIZEDCODE = "HarmonizedCode";
        public const string EXTENDEDFIELD_RECEIVERACCOUNT = "ReceiverAccount";
        public const string EXTENDEDFIELD_PAYER = "Payer";
        public const string EXTENDEDFIELD_DANGEROUSGOODS = "DangerousGoods";

        /// <summary>
        /// MaxLength shares the TEMPLATEELEMENT prefix with the element attributes at the top,
        /// although it is declared among the extended fields.
        /// </summary>
        public const string TEMPLATEELEMENT_MAXLENGTH_XATTRIBUTE = "MaxLength";

        public const string EXTENDEDFIELD_PRINTDATE = "PrintDate";
        public const string EXTENDEDFIELD_PRINTTIME = "PrintTime";

        public const string EXTENDEDFIELD_MARKETTYPE = "MarketType";

        /// <summary>
        /// The ConnoteCopyType key matches the name of the ConnoteCopyType enum in this namespace.
        /// </summary>
        public const string EXTENDEDFIELD_CONNOTECOPYTYPE = "ConnoteCopyType";

        public const string EXTENDEDFIELD_TOTALPACKAGES = "TotalPackages";

        /// <summary>
        /// X and Y are single-letter attribute names for a point. They are distinct from the
        /// StartX/EndX rectangle names and the XOffset/YOffset names.
        /// </summary>
        public const string POINT_X_XATTRIBUTE = "X";
        public const string POINT_Y_XATTRIBUTE = "Y";
    }
}
