/*
 * Stores one record of an agreement being accepted on a machine, as an Entity Framework entity
 * whose annotations set the key, required columns and string length limits. The constructor sets
 * every string to empty so a new instance has no null text.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

namespace PriraVik.EULA.SQLProvider.Entities
{
    public class EULAAcceptance
    {
        #region Public Properties
        [Key]
        public int ID { get; set; }
        [Required]
        [MaxLength(50)]
        public string EULAID { get; set; }
        [Required]
        [MaxLength(50)]
        public string EULAGroupID { get; set; }
        [Required]
        [MaxLength(50)]
        public string Title { get; set; }
        [Required]
        [MaxLength(150)]
        public string MachineName { get; set; }
        [Required]
        [MaxLength(15)]
        public string Version { get; set; }
        [Required]
        public DateTime AcceptDate { get; set; }
        #endregion

        public EULAAcceptance()
        {
            EULAID = "";
            EULAGroupID = "";
            Title = "";
            MachineName = "";
            Version = "";
            // Defaults to the local clock at construction, so the value reflects object creation
            // unless the caller overwrites it.
            AcceptDate = DateTime.Now;
        }
    }
}
