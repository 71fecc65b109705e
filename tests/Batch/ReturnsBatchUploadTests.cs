using PriraVik.BusinessObjects.ReturnsTechnology.Models;
using PriraVik.Desktop.ReturnTechnology.Batch.Converters;
using PriraVik.Desktop.ReturnTechnology.Batch.Models;
using Xunit;

namespace Tests.Batch
{
    public class ReturnsBatchUploadTests
    {
        static BatchItem Filled()
        {
            return new BatchItem
            {
                dscription = "Lamp", sku = "S1", upc = "U1", name = "Lamp", categoryId = 3, weight = 2, itemCost = 5, retailPrice = 9,
                CaseType1 = "BOX", CaseBarCode1 = "B1", CaseLength1 = 1, CaseWidth1 = 1, CaseHeight1 = 1, CaseWeight1 = 1, CaseNumberOfUnits1 = 4,
                VariantKey1 = "Color", VariantValue1 = "Red"
            };
        }

        [Fact]
        public void RequiredFields_ReportMissingAndPassWhenFilled()
        {
            var empty = ValidateReturnItem.CheckRequiredFields(new BatchItem());
            Assert.Contains("SKU", empty);
            Assert.Contains("Case Details - Bar Code 1", empty);
            Assert.Equal("", ValidateReturnItem.CheckRequiredFields(Filled()));
        }

        [Fact]
        public void LongFields_AreReportedAndTruncated_ThenConvertedToUploadItem()
        {
            var item = Filled();
            item.longDescription = new string('x', ValidateReturnItem.MaxFieldLength + 5);
            Assert.Contains("Long Description", ValidateReturnItem.ValidateFieldLengths(item));
            item = ValidateReturnItem.TruncateFields(item);
            Assert.Equal("", ValidateReturnItem.ValidateFieldLengths(item));

            var upload = BatchItemToUploadItemConverter.Convert(item);
            Assert.Equal("S1", upload.item.sku);
            Assert.Single(upload.item.variants);
            Assert.Equal(4, Assert.Single(upload.item.caseDetails).numberOfUnits);
        }
    }
}
