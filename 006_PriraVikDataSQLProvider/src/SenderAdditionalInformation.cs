/*
 * Name-value preference row attached to one sender, using the same InjectionIndex rule to mark it
 * as encrypted.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PriraVik.Data.SQLProvider
{
    public class SenderAdditionalInformation
    {
        [Key]
        public int ID
        { get; set; }

        public Nullable<int> InjectionIndex { get; set; }


        /// <summary>
        /// Foreign key behind SenderRelation; it is non-nullable, so each row belongs to exactly
        /// one sender.
        /// </summary>
        public int SenderID
        { get; set; }


        [MaxLength(90)]
        [Required]
        public string PreferenceType
        { get; set; }


        [MaxLength(500)]
        [Required]
        public string Value
        { get; set; }

        /// <summary>
        /// Same test as Sender.Encrypt: true for an InjectionIndex of 0 or above, false for null or
        /// a negative value.
        /// </summary>
        public bool Encrypt
        {
            get
            {
                if (this.InjectionIndex.HasValue && InjectionIndex > -1)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Virtual so that Entity Framework can load the sender lazily when proxies are enabled.
        /// </summary>
        [ForeignKey("SenderID")]
        public virtual Sender SenderRelation { get; set; }

        #region "constructors"
        public SenderAdditionalInformation()
        {

        }
        #endregion
    }
}
