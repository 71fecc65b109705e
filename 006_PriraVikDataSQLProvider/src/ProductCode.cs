using System;
using System.ComponentModel.DataAnnotations;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// One entered product code; the lengths are those ProductCodesProvider.ValidateFieldLength
    /// allows.
    /// </summary>
    public class ProductCode
    {
        [Key]
        public int ID { get; set; }

        [Required, MaxLength(25)]
        public string Code { get; set; }

        [MaxLength(10)]
        public string AccountNumber { get; set; }

        [MaxLength(10)]
        public string EmployeeID { get; set; }

        [MaxLength(100)]
        public string ModuleID { get; set; }

        [MaxLength(100)]
        public string ModuleName { get; set; }

        public DateTime InsertDate { get; set; }
    }
}
