/*
 * Join entity that gives a role directly to a user, with an ImplementationOrder value stored on
 * the link.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace PriraVik.Pickups.Data.SQLProvider
{
    public class UsersRole
    {
        public UsersRole()
        {
            // A new link starts at -1 unless a caller sets an order, while GroupsRole has no such
            // default and starts at 0.
            ImplementationOrder = -1;
        }

        [Key]
        public int ID { get; set; }

        public int ImplementationOrder { get; set; }

        public int UserID { get; set; }

        public int RoleID { get; set; }

        [ForeignKey("RoleID")]
        public virtual Role Role { get; set; }

        [ForeignKey("UserID")]
        public virtual User User { get; set; }
    }
}
