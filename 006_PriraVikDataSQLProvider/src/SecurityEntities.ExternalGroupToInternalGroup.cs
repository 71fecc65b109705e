/*
 * Maps an outside group name of up to 150 characters to one internal Group through
 * InternalGroupID, and that key loads the Group navigation property.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PriraVik.Data.SQLProvider
{
    public class ExternalGroupToInternalGroup
    {
        [Key]
        public int										ID							{ get; set; }

        [MaxLength(150)]
        public string									ExternalGroupName			{ get; set; }

        public int                                      InternalGroupID             { get; set; }


        [ForeignKey("InternalGroupID")]
        public virtual Group                               Group                       { get; set; }

    }

}
