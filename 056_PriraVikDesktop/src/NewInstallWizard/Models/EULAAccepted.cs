/*
 * Tracks EULA acceptance, install progress and feature choices for the new-install wizard. The
 * EULA acceptance and the installer status are each stored as an encrypted object in their own
 * .cfg file in the new-install settings folder, through EncryptionHelper. An acceptance counts
 * only while its file exists and its date is within the last 100 days. InstallerStatus is saved
 * and loaded as a whole, and Load copies the stored values into the existing instance.
 */
using System;
using System.IO;
using PriraVik.Client.Infrastructure;
using PriraVik.EULA.BusinessObjects;

namespace PriraVik.Desktop.NewInstallWizard.Models
{
	public static class EULAAccepted
	{
		public static bool IsAccepted
		{
			get
			{
				AcceptedEULA eula = AcceptedEULA;
				if (eula == null) return false;
				// Acceptances expire. One dated 101 days ago is earlier than now minus 100 days,
				// so IsAccepted returns false.
				if (eula.AcceptedDate < DateTime.Now.AddDays(-100)) return false;
				return true;
			}
		}

		public static AcceptedEULA AcceptedEULA
		{
			get
			{
				if (!File.Exists(AcceptedEULAPath)) return null;
				return (AcceptedEULA)EncryptionHelper.ReadObject<AcceptedEULA>(AcceptedEULAPath);
			}
		}

		static string AcceptedEULAPath
		{
			get
			{
				return Path.NewInstallSettingsFolder + @"\EULAAcceptance.cfg";
			}
		}

		public static void AcceptEULA(PriraVik.Client.Infrastructure.ModuleRepository.EulaItem EULA)
		{
			AcceptedEULA eula = new AcceptedEULA()
			{
				AcceptedDate = DateTime.Now,
				EULAGroupID = EULA.EULAGroupID,
				EULAID = EULA.UniqueEULAID,
				MachineName = Environment.MachineName,
				Title = EULA.Title,
				Version = EULA.Version,

			};
			// Each new acceptance replaces the previous record, so only the latest EULA and its
			// date are kept.
			if (File.Exists(AcceptedEULAPath)) File.Delete(AcceptedEULAPath);
			EncryptionHelper.WriteObject(AcceptedEULAPath, eula);
		}
	}

	public class FeaturesSelected
	{
		public bool Rating { get; set; }
		public bool Locator { get; set; }
		public bool Tracking { get; set; }
		public bool AddressChecker { get; set; }
	}

	public class InstallerStatus
	{
		public InstallerStatus()
		{
			this.Welcome = false;
			this.EULA = false;
			this.ProductCodes = false;
			this.Databases = false;
			this.Accounts = false;
			this.Updates = false;
		}

		public bool Welcome { get; set; }
		public bool EULA { get; set; }
		public bool ProductCodes { get; set; }
		public bool Updates { get; set; }
		public bool Databases { get; set; }
		public bool Accounts { get; set; }
		public bool Printers { get; set; }
		public string ShippingEngine { get; set; }

		private static string path
		{
			get
			{
				return Path.NewInstallSettingsFolder + @"\InstallState.cfg";
			}
		}

		public void Save()
		{
			EncryptionHelper.WriteObject<InstallerStatus>(path, this);
		}

		public void Load()
		{
			InstallerStatus loaded = EncryptionHelper.ReadObject<InstallerStatus>(path);
			// If nothing is stored, the instance keeps its current values.
			if (loaded == null) return;
			this.Welcome = loaded.Welcome;
			this.EULA = loaded.EULA;
			this.ProductCodes = loaded.ProductCodes;
			this.Databases = loaded.Databases;
			this.Accounts = loaded.Accounts;
			this.Updates = loaded.Updates;
			this.Printers = loaded.Printers;
			this.ShippingEngine = loaded.ShippingEngine;

		}

	}

}
