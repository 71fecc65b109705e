/*
 * Database row for one SmartPost hub, keyed by ID, with the hub number stored as text of at most
 * eight characters.
 */
using System.ComponentModel.DataAnnotations;

namespace PriraVik.Data.SQLProvider
{
    public class SmartPostHub
    {
        #region Properties

        [Key, Required]
        public int ID { get; set; }

        [Required, MaxLength(100)]
        public string HubName { get; set; }

        [Required, MaxLength(8)]
        public string HubID { get; set; }
        #endregion


    }
}
