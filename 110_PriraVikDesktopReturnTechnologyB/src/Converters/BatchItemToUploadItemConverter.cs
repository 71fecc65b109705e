using System.Collections.Generic;
using PriraVik.BusinessObjects.ReturnsTechnology.Models;

namespace PriraVik.Desktop.ReturnTechnology.Batch.Converters
{
    /// <summary>
    /// Turns a flat batch record into the upload item: the product fields as they are, the
    /// numbered variant columns into variants and the numbered case columns into case details
    /// (each only when its key or case type is given).
    /// </summary>
    public static class BatchItemToUploadItemConverter
    {
        public static ReturnsTechnologyUploadItem Convert(BatchItem b)
        {
            var p = ((ReturnsTechnologyProduct)b).CloneObject();
            p.returnItemInfo = b.returnItemInfo;
            p.variants = new List<Variant>();
            AddVariant(p, b.VariantKey1, b.VariantValue1);
            AddVariant(p, b.VariantKey2, b.VariantValue2);
            AddVariant(p, b.VariantKey3, b.VariantValue3);
            p.caseDetails = new List<CaseDetail>();
            AddCase(p, b.CaseType1, b.CaseBarCode1, b.CaseLength1, b.CaseWidth1, b.CaseHeight1, b.CaseWeight1, b.CaseNumberOfUnits1);
            AddCase(p, b.CaseType2, b.CaseBarCode2, b.CaseLength2, b.CaseWidth2, b.CaseHeight2, b.CaseWeight2, b.CaseNumberOfUnits2);
            AddCase(p, b.CaseType3, b.CaseBarCode3, b.CaseLength3, b.CaseWidth3, b.CaseHeight3, b.CaseWeight3, b.CaseNumberOfUnits3);
            var item = new ReturnsTechnologyUploadItem();
            item.item = p;
            return item;
        }

        static void AddVariant(ReturnsTechnologyProduct p, string key, string value)
        {
            if (!string.IsNullOrWhiteSpace(key)) p.variants.Add(new Variant(key, value ?? ""));
        }

        static void AddCase(ReturnsTechnologyProduct p, string type, string barCode, double l, double w, double h, double weight, int units)
        {
            if (string.IsNullOrWhiteSpace(type)) return;
            p.caseDetails.Add(new CaseDetail { caseType = type, barCode = barCode ?? "", length = l, width = w, height = h, weight = weight, numberOfUnits = units });
        }
    }
}
