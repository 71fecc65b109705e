/*
 * Entity stored in the ReportingServiceUpload table through AllEntities; each row holds a count of
 * a service for an account, module and source on a transaction date. Length and required
 * attributes bound the stored text, and the constructor starts strings at empty and
 * TransactionDate at the default DateTime.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace PriraVik.Reporting.Service
{
    public class ReportingServiceUpload
    {
        [Key, Required]
        public int ID { get; set; }
        [Required, MaxLength(50)]
        public string UniqueID { get; set; }
        [Required, MaxLength(70)]
        public string AccountNumber { get; set; }
        [Required, MaxLength(40), MinLength(3)]
        public string ModuleName { get; set; }
        [Required, MaxLength(15)]
        public string Source { get; set; }
        [MaxLength(15)]
        public string Meter { get; set; }
        [MaxLength(50)]
        public string Service { get; set; }
        public int Count { get; set; }
        
        public bool ReturnLabel { get; set; }
        public bool RalriNia { get; set; }
        public DateTime TransactionDate { get; set; }
        [MaxLength(15)]
        public string ProcessingType { get; set; }

        public int? InjectionIndex { get; set; }
        /// <summary>
        /// True only when InjectionIndex has a value of zero or more; null or a negative value such
        /// as -1 gives false.
        /// </summary>
        public bool Encrypt {  get
            {
                if (this.InjectionIndex.HasValue && this.InjectionIndex.Value > -1)
                    return true;
                else
                    return false;
            }
        }

        public ReportingServiceUpload()
        {
            Service = "";
            AccountNumber = "";
            Count = 0;
            ModuleName = "";
            Source = "";
            Meter = "";
            ReturnLabel = false;
            RalriNia = false;
            TransactionDate = new DateTime();
            ProcessingType = "";
        }
    }
}
