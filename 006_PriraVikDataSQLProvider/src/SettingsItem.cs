/*
 * One stored setting row: a key and value tagged with a module and a description. Its
 * implementation level is kept as text in SettingsType, and for non-global levels the machine or
 * user ID is kept in AssociatedID.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Settings;
using System;
using System.ComponentModel.DataAnnotations;

namespace PriraVik.Data.SQLProvider
{
    public class SettingsItem
    {
        [MaxLength(200)]
        public string AssociatedID { get; set; }

        [Required]
        [MaxLength(20)]
        public string SettingsType { get; set; }

        public SettingsImplementationLevel ImplementationLevel 
        { 
            get 
            {
                SettingsImplementationLevel l = SettingsImplementationLevel.Global;
                // When parsing fails, TryParse writes the enum's default value into l, replacing
                // the Global start value.
                Enum.TryParse<SettingsImplementationLevel>(SettingsType, out l);
                return l;
            }  
        }

        public void SetImplementationLevel(SettingsImplementationLevel value)
        {
            this.SettingsType = value.MemberName();
        }


        [Key]
        public int ID { get; set; } 

        [MaxLength(50)]
        [Required]
        public string Key { get; set; }

        [MaxLength(150)]
        [Required]
        public string ModuleName { get; set; }

        [MaxLength(150)]
        [Required]
        public string Description { get; set; }

        public string Value { get; set; }

        

    }
}
