/*
 * Builds a box record whose BoxItem starts filled with neutral defaults, so code that stores it,
 * such as Databases.Dimensions, which hands BoxItem to the box provider, finds no null money or
 * weight objects.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;

namespace PriraVik.MIBEVIO.BusinessObjects.Models
{
    public class Box : BaseModel
    {
        private BoxItem _BoxItem;

        public Box()
        {
            // DeclaredValue and Weight are new objects here, so their members can be set at once;
            // sizes start at zero inches and weight at zero imperial.
            BoxItem = new BoxItem();
            BoxItem.DatabaseID = null;
            BoxItem.ID = string.Empty;
            BoxItem.DeclaredValue = new Money();
            BoxItem.DeclaredValue.Amount = 0;
            BoxItem.DeclaredValue.Currency = CurrencyOptions.None;
            BoxItem.Units = DimensionMeasurementType.IN;
            BoxItem.Length = 0;
            BoxItem.Width = 0;
            BoxItem.Height = 0;
            BoxItem.Weight = new Weights();
            BoxItem.Weight.Units = WeightType.Imperial;
            BoxItem.Weight.Weight = 0;
        }

        public BoxItem BoxItem
        {
            get { return _BoxItem; }
            set { _BoxItem = value; }
        }
    }
}
