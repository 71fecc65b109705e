/*
 * Holds one named setting for a role: a required KeyName and Disabled flag, an optional
 * DefaultValue of up to 200 characters, DeniedItems text and an IsDefaultSet flag, tied to its
 * Role through RoleID.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PriraVik.Data.SQLProvider
{
	public class RolesSecuredItem
	{
		[Key]
		public int										ID								{ get; set; }

		[Required]
		[MaxLength(200)]
		public string									KeyName							{ get; set; }

		[MaxLength(200)]
		public string									DefaultValue					{ get; set; }

		[Required]
		public bool										Disabled						{ get; set; }

		/// <summary>
		/// No MaxLength is set here, unlike the other text columns.
		/// </summary>
		public string									DeniedItems						{ get; set; }

		[Required]
		public bool										IsDefaultSet					{ get; set; }

		public int										RoleID							{ get; set; }


        [ForeignKey("RoleID")]
        public virtual Role                                Role                            { get; set; }

	}



}
