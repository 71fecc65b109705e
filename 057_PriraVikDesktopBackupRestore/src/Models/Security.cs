/*
 * Describes the menu permission for the backup and restore screen as a secured key with a key
 * string and a display name.
 */
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.BackupRestore.Models
{
	public class Security
	{
		public const string GUID = "98554853-5623-4232-8e31-0b0601a25fd7";

		public static SecuredKeyDescription Menu
		{
			get
			{
				// Each get builds a new instance, so a caller that changes the returned item does
				// not affect later reads.
				SecuredKeyDescription Item = new SecuredKeyDescription();
				Item.Key = "PriraVik.Desktop.GUI.BackupRestore_8a4b78e4-f1e6-42cc-ade5-3c376dc0d4ce";
				Item.Name = "PriraVik.Desktop.GUI.BackupRestore";
				return Item;
			}
		}
	}
}
