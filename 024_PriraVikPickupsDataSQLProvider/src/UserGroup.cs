/*
 * Join entity in which each row links one User to one Group, with GroupID and UserID as the
 * foreign keys behind the two navigations.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace PriraVik.Pickups.Data.SQLProvider
{
    public class UserGroup
    {
        [Key]
        public int ID { get; set; }

        [ForeignKey("GroupID")]
        public virtual Group Group { get; set; }

        public int GroupID { get; set; }

        [ForeignKey("UserID")]
        public virtual User User { get; set; }

        public int UserID { get; set; }
    }
}
