namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models
{
    /// <summary>
    /// A saved shipping batch: the wizard batch profile (ParentID) and its mapping (DatabaseID).
    /// </summary>
    public class BatchItem
    {
        public int ParentID { get; set; }
        public int DatabaseID { get; set; }
        public string Description { get; set; }
    }
}
