/*
 * Stores a list of business-object product codes in an encrypted file in the new-install settings
 * folder through EncryptionHelper. Save writes this whole object, and Load reads it back and takes
 * the list only when the read returns an object.
 */
using System;
using System.Collections.Generic;
using PriraVik.BusinessObjects;
using PriraVik.Encryption;

namespace PELVAVIO.NewInstall.GUI.Models
{
    public class SavedProductCodes
    {
        private string path
        {
            get { return Path.NewInstallSettingsFolder + "\\PELVAVIOProductCodes.cfg"; }
        }

        public List<PriraVik.BusinessObjects.ProductCodes> ProductCodes { get; set; }

        public SavedProductCodes()
        {
            ProductCodes = new List<PriraVik.BusinessObjects.ProductCodes>();
        }


        public void Save()
        {
            EncryptionHelper.WriteObject(path, this);
        }


        /// <summary>
        /// Any read error is swallowed, so a missing or unreadable file leaves the current list
        /// unchanged, which is empty for a new instance.
        /// </summary>
        public void Load()
        {
            try
            {
                SavedProductCodes products = EncryptionHelper.ReadObject<SavedProductCodes>(path);

                if (products != null)
                {
                    this.ProductCodes = products.ProductCodes;
                }
            }
            catch (Exception)
            {
            
            }
        }
    }
}
