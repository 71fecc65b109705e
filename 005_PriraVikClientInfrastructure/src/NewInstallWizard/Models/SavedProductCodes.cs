/*
 * Holds a list of product codes and stores it encrypted in ProductCodes.cfg in the new-install
 * settings folder. Save writes the whole object, and Load copies the stored list back into this
 * instance.
 */
using System;
using System.Collections.Generic;
using PriraVik.BusinessObjects;

namespace PriraVik.Desktop.NewInstallWizard.Models
{
	public class SavedProductCodes
	{
		public SavedProductCodes()
		{
			this.ProductCodes = new List<ProductCodes>();			
		}

		public List<ProductCodes> ProductCodes { get; set; }

		private string path
		{
			get
			{
				return Path.NewInstallSettingsFolder + @"\ProductCodes.cfg";
			}
		}

		public void Save()
		{			
			EncryptionHelper.WriteObject(path, this);
		}

		public void Load()
		{
			try
			{
				SavedProductCodes loaded = EncryptionHelper.ReadObject<SavedProductCodes>(path);
				// A null result, or any exception from the read, leaves the current list
				// untouched.
				if (loaded != null)
				{
					this.ProductCodes = loaded.ProductCodes;
				}
			}
			catch (Exception)
			{
			}
		}
		
	}
}
