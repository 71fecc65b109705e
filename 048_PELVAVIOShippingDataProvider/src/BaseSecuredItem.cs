using System.ComponentModel.DataAnnotations.Schema;
using PriraVik.Data.SQLProvider;

namespace PELVAVIO.Shipping.DataProvider
{
    /// <summary>
    /// Base for records owned by a user, a group, both or neither. Both keys are nullable, and the
    /// relations resolve only when the matching ID is set.
    /// </summary>
    public abstract class BaseSecuredItem
    {
        ///<summary>
        ///User this record belongs to
        ///</summary>
        public int? UserID { get; set; }
        ///<summary>
        ///Group this record belongs to
        ///</summary>
        public int? GroupID { get; set; }


        ///<summary>
        ///Relation to the USer Entity
        ///</summary>
        [ForeignKey("UserID")]
        public virtual User UserRelation { get; set; }

        ///<summary>
        ///Relation to the Group Entity
        ///</summary>
        [ForeignKey("GroupID")]
        public virtual Group GroupRelation { get; set; }

        ///<summary>
        ///Constructor to set defaults
        ///</summary>
        public BaseSecuredItem()
        {
            // Null means no owning user or group. The foreign key relations then load nothing.
            UserID = null;
            GroupID = null;
        }
    }
}
