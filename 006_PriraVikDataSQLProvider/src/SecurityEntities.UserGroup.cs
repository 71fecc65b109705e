/*
 * Records that one User belongs to one Group. Both keys are non-nullable ints, so every row names
 * a user and a group, and these keys load the navigation properties.
 */
namespace PriraVik.Data.SQLProvider
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;


    public class UserGroup 
    {
        [Key]
        public int										ID							{ get; set; }


        [ForeignKey("GroupID")]
        public virtual Group                               Group                       { get; set; }

        public int										GroupID						{ get; set; }

        [ForeignKey("UserID")]
        public virtual User                                User                        { get; set; }

        public int										UserID						{ get; set; }

    }


}
