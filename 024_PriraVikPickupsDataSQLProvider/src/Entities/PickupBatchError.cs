using System;
using System.ComponentModel.DataAnnotations;

namespace PriraVik.Pickups.Data.SQLProvider.Entities
{
    /// <summary>
    /// One failed row of a pickup batch import: its address, the error and the pickup as XML.
    /// </summary>
    public class PickupBatchError : BaseSecuredItem
    {
        [Key]
        public int ID { get; set; }
        [Required]
        public DateTime InsertDate { get; set; }
        [MaxLength(40)]
        public string BatchID { get; set; }
        [MaxLength(40)]
        public string BatchTypeID { get; set; }
        public int RecordIndex { get; set; }
        [MaxLength(256)]
        public string Error { get; set; }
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
        [MaxLength(20)]
        public string PickupDate { get; set; }
        [MaxLength(20)]
        public string PickupTime { get; set; }
        public string Pickup { get; set; }
    }
}
