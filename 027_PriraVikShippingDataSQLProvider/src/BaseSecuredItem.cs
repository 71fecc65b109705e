/*
 * Base for entities that can belong to a user and a group. The nullable IDs are foreign keys for
 * the two navigation properties, and both start null, so a new item is tied to neither.
 */
using PriraVik.BusinessObjects.Shipping;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PriraVik.Shipping.Data.SQLProvider
{
    public abstract class BaseSecuredItem
    {
        public int? UserID { get; set; }
        public int? GroupID { get; set; }
        [ForeignKey("UserID")]
        public virtual User UserRelation { get;set; }
        [ForeignKey("GroupID")]
        public virtual Group GroupRelation { get; set; }
        public BaseSecuredItem()
        {
            UserID = null;
            GroupID = null;
        }
    }
}
