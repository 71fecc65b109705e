/*
 * Holds the module's GUID and the secured menu key and name that module security registration
 * reads.
 */
using System;
using PriraVik.Client.Infrastructure.Security;

namespace ToolboxCoreDatabase.Models
{
	public class Security
	{
		/// <summary>
		/// Guid to register module on
		/// </summary>
		public const string GUID = "c520ae85-ae2e-4af3-8934-b4b2fba39be6";

		/// <summary>
		/// Builds a new description on every get, so callers never share one instance.
		/// </summary>
		public static SecuredKeyDescription Menu
		{
			get { return new SecuredKeyDescription() { Key = "ToolboxCoreDatabase_88c84f66-a125-4384-9d8b-6aba2067c2d3", Name = "ToolboxCoreDatabase" }; }
		}
	}
}
