using PriraVik.BusinessObjects.Shipping;
namespace PriraVik.Desktop.Shipping.Models
{
    /// <summary>A batch the shipping screen offers, shown and chosen by its description.</summary>
    public class BatchItem : BaseModel
    {
        private string _Description = "";

        public string Description { get { return _Description; } set { _Description = value; OnPropertyChanged("Description"); } }
    }
}
