namespace PriraVik.Desktop.Import.ODBCDatabase.Data
{
    using PriraVik.Data.SQLProvider;
    using System.ComponentModel.DataAnnotations.Schema;
    /// <summary>
    /// Base item for items that utilize the security system.
    /// </summary>
    public abstract class BaseSecuredItem
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public BaseSecuredItem()
        {
            // Both start null, so a new item is tied to no user and no group until one is
            // assigned.
            UserID = null;
            GroupID = null;
        }

        /// <summary>
        /// The user id if the task is private.
        /// </summary>
        public int? UserID { get; set; }

        /// <summary>
        /// The group id
        /// </summary>
        public int? GroupID { get; set; }

        /// <summary>
        /// Relation to user.
        /// </summary>
        [ForeignKey("UserID")]
        public virtual User UserRelation { get; set; }

        /// <summary>
        /// Relation to group
        /// </summary>
        [ForeignKey("GroupID")]
        public virtual Group GroupRelation { get; set; }
    }
}
