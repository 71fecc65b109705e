/*
 * Row that records one applied seed: its name, the table it targets and when it was applied.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace PriraVik.Data.SQLProvider
{
    public class SeedItem
    {      
        [Key, Required]
        public int ID { get; set; }

        [Required]
        public DateTime UpdateDate { get; set; }

        [Required]
        [MaxLength(120)]
        public string SeedName { get; set; }

        [Required]
        [MaxLength(120)]
        public string TableName { get; set; }
                

        /// <summary>
        /// Defaults are the local current time and empty names. The Required checks reject empty
        /// strings, so callers must set both names before saving.
        /// </summary>
        public SeedItem()
        {
            this.UpdateDate = System.DateTime.Now;
            this.SeedName = "";
            this.TableName = "";
           
        }

    }
}
