/*
 * Entity Framework entity mapping an external group name of up to 150 characters to one internal
 * Group through InternalGroupID.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;


namespace PriraVik.Pickups.Data.SQLProvider
{
    public class ExternalGroupToInternalGroup
    {
        [Key]
        public int ID { get; set; }

        [MaxLength(150)]
        public string ExternalGroupName { get; set; }

        public int InternalGroupID { get; set; }

        /// <summary>
        /// Binds this navigation to InternalGroupID rather than to a convention-named key column.
        /// </summary>
        [ForeignKey("InternalGroupID")]
        public virtual Group Group { get; set; }
        
    }
}
