/*
 * Data for items that may be stored encrypted: a flag plus a short NaCl string limited to 15
 * characters.
 */
using System.ComponentModel.DataAnnotations;

namespace PriraVik.Data.SQLProvider.Entities
{
    public class EncryptedItem
    {
        public bool IsEncrypted { get; set; }

        [MaxLength(15)]
        public string NaCl { get; set; }

        public EncryptedItem()
        {
            IsEncrypted = false;
            NaCl = "";
        }
    }
}
