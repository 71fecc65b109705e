/*
 * Flattens a product into fixed columns for batch entry: three variant key and value pairs, three
 * case detail sets and three packing SKUs, each with its own Description label. On the product,
 * the variant and case lists carry the label NOTIMPORTABLE, and so does the packing SKU list in
 * its return info, so these columns are the labelled slots for that data. Clone is inherited from
 * the product and builds a plain product, so none of the columns declared here reach the copy.
 */
using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.ReturnsTechnology.Models
{
    [Serializable]
    public class ReturnBatchRequest : ReturnsTechnologyProduct
    {
        /// <summary>
        /// Key n pairs with value n; the constructor gives empty defaults only to slots 1 and 2, so
        /// key 3 and value 3 start null.
        /// </summary>
        [Description("Variant Attribute Key 1")]
        public string VariantKey1 { get; set; }
        [Description("Variant Attribute Key 2")]
        public string VariantKey2 { get; set; }
        [Description("Variant Attribute Key 3")]
        public string VariantKey3 { get; set; }
        [Description("Variant Attribute Value 1")]
        public string VariantValue1 { get; set; }
        [Description("Variant Attribute Value 2")]
        public string VariantValue2 { get; set; }
        [Description("Variant Attribute Value 3")]
        public string VariantValue3 { get; set; }
        /// <summary>
        /// Set 1 is the only case set marked RequiredField. Sets 2 and 3 are optional and keep
        /// their empty strings and zeros when unused.
        /// </summary>
        [RequiredField]
        [Description("Case Details - Case Type 1")]
        public string CaseType1 { get; set; }
        [RequiredField]
        [Description("Case Details - Bar Code 1")]
        public string CaseBarCode1 { get; set; }
        [RequiredField]
        [Description("Case Details - Length 1")]
        public double CaseLength1 { get; set; }
        [RequiredField]
        [Description("Case Details - Width 1")]
        public double CaseWidth1 { get; set; }
        [RequiredField]
        [Description("Case Details - Height 1")]
        public double CaseHeight1 { get; set; }
        [RequiredField]
        [Description("Case Details - Weight 1")]
        public double CaseWeight1 { get; set; }
        [RequiredField]
        [Description("Case Details - Number of Units 1")]
        public int CaseNumberOfUnits1 { get; set; }

        [Description("Case Details - Case Type 2")]
        public string CaseType2 { get; set; }
        [Description("Case Details - Bar Code 2")]
        public string CaseBarCode2 { get; set; }
        [Description("Case Details - Length 2")]
        public double CaseLength2 { get; set; }
        [Description("Case Details - Width 2")]
        public double CaseWidth2 { get; set; }
        [Description("Case Details - Height 2")]
        public double CaseHeight2 { get; set; }
        [Description("Case Details - Weight 2")]
        public double CaseWeight2 { get; set; }
        [Description("Case Details - Number of Units 2")]
        public int CaseNumberOfUnits2 { get; set; }

        /// <summary>
        /// Third and last case slot; together with sets 1 and 2 it caps a row at three cases.
        /// </summary>
        [Description("Case Details - Case Type 3")]
        public string CaseType3 { get; set; }
        [Description("Case Details - Bar Code 3")]
        public string CaseBarCode3 { get; set; }
        [Description("Case Details - Length 3")]
        public double CaseLength3 { get; set; }
        [Description("Case Details - Width 3")]
        public double CaseWidth3 { get; set; }
        [Description("Case Details - Height 3")]
        public double CaseHeight3 { get; set; }
        [Description("Case Details - Weight 3")]
        public double CaseWeight3 { get; set; }
        [Description("Case Details - Number of Units 3")]
        public int CaseNumberOfUnits3 { get; set; }

        /// <summary>
        /// The constructor does not set the packing SKU columns, so they start null, unlike the
        /// other strings here.
        /// </summary>
        [Description("Packing SKU 1")]
        public string CASPackingSku1 { get; set; }
        [Description("Packing SKU 2")]
        public string CASPackingSku2 { get; set; }
        [Description("Packing SKU 3")]
        public string CASPackingSku3 { get; set; }

        /// <summary>
        /// The product constructor runs first and fills the inherited members; this body then sets
        /// the flat columns, strings to empty and numbers to zero.
        /// </summary>
        public ReturnBatchRequest()
        {
            VariantKey1 = "";
            VariantKey2 = "";
            VariantValue1 = "";
            VariantValue2 = "";
            CaseType1 = "";
            CaseBarCode1 = "";
            CaseLength1 = 0d;
            CaseWidth1 = 0d;
            CaseHeight1 = 0d;
            CaseWeight1 = 0d;
            CaseNumberOfUnits1 = 0;
            CaseType2 = "";
            CaseBarCode2 = "";
            CaseLength2 = 0d;
            CaseWidth2 = 0d;
            CaseHeight2 = 0d;
            CaseWeight2 = 0d;
            CaseNumberOfUnits2 = 0;
            CaseType3 = "";
            CaseBarCode3 = "";
            CaseLength3 = 0d;
            CaseWidth3 = 0d;
            CaseHeight3 = 0d;
            CaseWeight3 = 0d;
            CaseNumberOfUnits3 = 0;
        }
    }
}
