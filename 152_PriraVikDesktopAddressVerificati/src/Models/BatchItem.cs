namespace PriraVik.Desktop.AddressVerification.Batch.Models
{
    /// <summary>
    /// A saved address-check batch: the wizard batch (ParentID), its mapping and the mapping's type.
    /// </summary>
    public class BatchItem
    {
        public int ParentID { get; set; }
        public int DatabaseID { get; set; }
        public string Description { get; set; }
        public string TypeGUID { get; set; }
    }
}
