/*
 * Joins one Group to one Role by their IDs and stores an ImplementationOrder number on the link.
 * The GroupID and RoleID keys load the Group and Role navigation properties.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PriraVik.Data.SQLProvider
{

    public class GroupsRole
    {
        [Key]
        public int										ID								{ get; set; }

        public int										ImplementationOrder				{ get; set; }


        [ForeignKey("GroupID")]
        public virtual Group                               Group                           { get; set; }

        public int										GroupID							{ get; set; }

        [ForeignKey("RoleID")]
        public virtual Role                                Role                            { get; set; }

        public int										RoleID							{ get; set; }

    }



}
