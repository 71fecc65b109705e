using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PriraVik.Data.SQLProvider
{
	/// <summary>
	/// Stores the details of what items a user or group is alloewd to edit / view
	/// </summary>
	public class SecuredDatabaseItem
	{
		/// <summary>
		/// Surrogate key; ItemTypeID together with ItemID identifies the restricted record.
		/// </summary>
		[Key]
		[Required]
		public int						ID					{ get; set; }

		/// <summary>
		/// GroupID and UserID are both nullable; the provider fills exactly one of them per row.
		/// </summary>
		public int?                     GroupID             { get; set; }

		public int?                     UserID              { get; set; }

		/// <summary>
		/// Holds a SecuredTables name as text, so enum member names must stay within 40 characters.
		/// </summary>
		[Required]
		[MaxLength(40)]
		public string					ItemTypeID			{ get; set; }

		[Required]
		public int						ItemID				{ get; set; }


		[ForeignKey("GroupID")]
		public virtual Group            Group               { get; set; }

		[ForeignKey("UserID")]
		public virtual User             User                { get; set; }
	}
}
