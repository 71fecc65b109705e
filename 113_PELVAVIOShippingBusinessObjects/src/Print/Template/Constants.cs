/*
 * String names grouped by prefix for template elements, their attributes, offsets, copies and
 * extended fields: XMLTYPE constants name elements, XATTRIBUTE constants name attributes, and
 * EXTENDEDFIELD constants are keys. All are const, so their values are compiled into every caller,
 * and a changed value only takes effect once those callers are rebuilt.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
    public static class Constants
    {
        
        /// <summary>
        /// The ElementType, ActionType and RotationType attribute names repeat the names of enums
        /// in this namespace.
        /// </summary>
        public const string TEMPLATEELEMENT_XMLTYPE = "Element";
        public const string TEMPLATEELEMENT_PRINTREVERSED_XATTRIBUTE = "PrintReversed";
				public const string TEMPLATEELEMENT_ELEMENTTYPE_XATTRIBUTE = "ElementType";
				public const string TEMPLATEELEMENT_FONT_XATTRIBUTE = "Font";
				public const string TEMPLATEELEMENT_NAME_XATTRIBUTE = "Name";
				public const string TEMPLATEELEMENT_ACTIONTYPE_XATTRIBUTE = "ActionType";
				public const string TEMPLATEELEMENT_REGIONNAME_XATTRIBUTE = "RegionName";
				public const string TEMPLATEELEMENT_ROTATIONTYPE_XATTRIBUTE = "RotationType";

        public const string TEMPLATERECTANGLE_XMLTYPE ="Rectangle";        
        public const string TEMPLATERECTANGLE_STARTINGPOSITIONX_XATTRIBUTE = "StartX";
        public const string TEMPLATERECTANGLE_STARTINGPOSITIONY_XATTRIBUTE = "StartY";
        public const string TEMPLATERECTANGLE_ENDINGPOSITIONX_XATTRIBUTE = "EndX";
        public const string TEMPLATERECTANGLE_ENDINGPOSITIONY_XATTRIBUTE = "EndY";        
        /// <summary>
        /// These are the same strings as DIMENSION_WIDTH and DIMENSION_HEIGHT below, so either
        /// constant reads the same attribute.
        /// </summary>
        public const string TEMPLATERECTANGLE_WIDTH_XATTRIBUTE = "Width";
        public const string TEMPLATERECTANGLE_HEIGHT_XATTRIBUTE = "Height";

        public const string TEMPLATETEXTVALUE_XMLTYPE = "TextValue";
        public const string TEMPLATETEXTVALUE_TEXTTYPE_XATTRIBUTE = "TextType";
        public const string TEMPLATETEXTVALUE_DATESTRINGFORMAT_XATTRIBUTE = "DateStringFormat";

        /// <summary>
        /// OffsetType here repeats the OffsetType enum name; the X and Y offsets are separate
        /// attributes.
        /// </summary>
        public const string OFFSET_OFFSETY_XATTRIBUTE = "YOffset";
        public const string OFFSET_OFFSETX_XATTRIBUTE = "XOffset";
        public const string OFFSET_OFFSETTYPE_XATTRIBUTE = "OffsetType";

        public const string DIMENSION_HEIGHT_XATTRIBUTE = "Height";
        public const string DIMENSION_WIDTH_XATTRIBUTE = "Width";
        
        /// <summary>
        /// TemplateType and DocumentType repeat enum names; BaseDocumentType sits beside
        /// DocumentType as a second attribute.
        /// </summary>
        public const string DOCUMENTTYPES_TEMPLATETYPE_XATTRIBUTE = "TemplateType";        
        public const string DOCUMENTTYPES_DOCUMENTTYPE_XATTRIBUTE = "DocumentType";
        public const string DOCUMENTTYPES_BASEDOCUMENTTYPE_XATTRIBUTE = "BaseDocumentType";
        
        public const string REGIONTYPE_REGIONTYPE_XATTRIBUTE = "RegionType";

        public const string HEADERFOOTERTYPE_HEADERFOOTERTYPE_XATTRIBUTE = "HeaderFooterType";

        /// <summary>
        /// Copies is an element name with a NumberOfCopies attribute; Index below is the attribute
        /// for a single copy.
        /// </summary>
        public const string COPYDIFFERENCES_XMLTYPE = "Copies";
        public const string COPYDIFFERENCES_NUMBEROFCOPIES_XATTRIBUTE = "NumberOfCopies";

        public const string COPY_INDEX_XATTRIBUTE = "Index";

        /// <summary>
        /// Extended field keys carry no XATTRIBUTE suffix, though MaxLength among them does.
        /// </summary>
        public const string EXTENDEDFIELD_USECOLLECTIONFORCI = "UseCollectionForCI";
        public const string EXTENDEDFIELD_MANIFESTID = "ManifestID";
        public const string EXTENDEDFIELD_TOOLBOXINFO = "ToolboxInfo";
        public const string EXTENDEDFIELD_LMFINFO = "LMFInfo";
        public const string EXTENDEDFIELD_HARMONIZEDCODE = "HarmonizedCode";
        public const string EXTENDEDFIELD_RECEIVERACCOUNT = "ReceiverAccount";
        public const string EXTENDEDFIELD_PAYER = "Payer";
        public const string EXTENDEDFIELD_DANGEROUSGOODS = "DangerousGoods";
        public const string TEMPLATEELEMENT_MAXLENGTH_XATTRIBUTE = "MaxLength";
        public const string EXTENDEDFIELD_PRINTDATE = "PrintDate";
        public const string EXTENDEDFIELD_PRINTTIME = "PrintTime";

				public const string EXTENDEDFIELD_MARKETTYPE = "MarketType";
				/// <summary>
				/// The ConnoteCopyType key repeats the ConnoteCopyType enum name.
				/// </summary>
				public const string EXTENDEDFIELD_CONNOTECOPYTYPE = "ConnoteCopyType";
				public const string EXTENDEDFIELD_TOTALPACKAGES = "TotalPackages";


        /// <summary>
        /// Point coordinates use single-letter X and Y, unlike the Start and End names used for
        /// rectangles.
        /// </summary>
        public const string POINT_X_XATTRIBUTE = "X";
        public const string POINT_Y_XATTRIBUTE = "Y";
    }
}
