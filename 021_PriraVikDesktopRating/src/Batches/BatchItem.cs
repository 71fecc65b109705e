namespace PriraVik.Desktop.Rating.Batches
{
    /// <summary>
    /// Reference to a stored batch record, grouped by TypeGUID and optionally nested under a
    /// parent.
    /// </summary>
    public class BatchItem
    {
        public BatchItem()
        {
            // -1 marks an item that has no parent.
            ParentID = -1;
            // -1 until the item is tied to a database row.
            DatabaseID = -1;
            Description = string.Empty;
            // Empty until a grouping identifier from BatchConstants is assigned.
            TypeGUID = string.Empty;
        }

        /// <summary>
        /// The Parent of this Ref
        /// If the parent == -1 then the Item has no Parent
        /// Else the ParentID is the Row ID value of the Parent BatchItem
        /// </summary>
        public int ParentID { get; set; }

        /// <summary>
        /// The ID for the Item and should be the row id from the respective database
        /// </summary>
        public int DatabaseID { get; set; }

        /// <summary>
        /// The display description
        /// Help with searching, organized storage of the Ref
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The Guid of this type of Ref or the guid for grouping of this Ref:
        /// </summary>
        public string TypeGUID { get; set; }
    }
}
