/*
 * Entity Framework context exposing a set of shipping batch errors, and the entity for one error
 * row. Each row holds the batch and ship date, the recipient's address fields limited to their
 * column lengths, the shipment text and the error message.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using System.Data.Entity;

namespace PELVAVIO.Shipping.DataProvider.Entities
{
	public class PELVAVIOBatchErrorsEntities : PriraVik.Database.BaseDBContext.BaseContext<PELVAVIOBatchErrorsEntities>
	{
		public DbSet<PELVAVIOShippingBatchError> ShippingBatchErrors { get; set; }
		public PELVAVIOBatchErrorsEntities(DbConnection con) : base(con, true)
		{

		}
	}
	public class PELVAVIOShippingBatchError: BaseSecuredItem
	{
		[Key]
		[Required]
		public int ID { get; set; }

		[Required]
		public System.DateTime InsertDate { get; set; }
		[MaxLength(40)]
		public string BatchID { get; set; }
		[MaxLength(40)]
		public string BatchTypeID { get; set; }
		[Required]
		public System.DateTime ShipDate { get; set; }
		[MaxLength(12)]
		public string OpenShipmentID { get; set; }
		[MaxLength(40)]

		public string Company { get; set; }
		[MaxLength(40)]
		public string Contact { get; set; }
		[MaxLength(40)]
		public string Address1 { get; set; }
		[MaxLength(30)]
		public string City { get; set; }
		[MaxLength(2)]
		public string State { get; set; }
		[MaxLength(10)]
		public string Zip { get; set; }
		[MaxLength(2)]
		public string Country { get; set; }
		/// <summary>
		/// MaxLength without a length maps Shipment to the provider's maximum string size.
		/// </summary>
		[MaxLength]
		public string Shipment { get; set; }
		[MaxLength(256)]
		public string Error { get; set; }

		public int RecordIndex { get; set; } 

		[MaxLength(40)]
		public string Reference { get; set; }
		/// <summary>
		/// New rows default InsertDate to local time, Error and Reference to empty strings, and
		/// RecordIndex to -1.
		/// </summary>
		public PELVAVIOShippingBatchError():base()
		{
			InsertDate = DateTime.Now;
			Error = "";
			RecordIndex = -1;
			Reference = "";
		}
	}
}
