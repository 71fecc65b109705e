/*
 * Links one User to one Role through UserID and RoleID and carries an ImplementationOrder number
 * for the link.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PriraVik.Data.SQLProvider
{
    public class UsersRole
    {

        public UsersRole()
        {
            // A new link starts with an order of -1 rather than the int default of 0, so a row
            // saved without an explicit order keeps -1.
            ImplementationOrder  = -1;
        }


        [Key]
        public int										ID								{ get; set; }

        public int										ImplementationOrder				{ get; set; }

        public int										UserID							{ get; set; }

        public int										RoleID							{ get; set; }


        [ForeignKey("RoleID")]
        public virtual Role                                Role                            { get; set; }

        [ForeignKey("UserID")]
        public virtual User                                User                            { get; set; }



    }


}
