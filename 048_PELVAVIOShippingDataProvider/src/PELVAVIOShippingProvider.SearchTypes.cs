using PriraVik.Database.BaseDBContext;
using PriraVik.Encryption;
using System;
using System.Data.SqlClient;
using PriraVik.Desktop.BackupRestore;
using System.Windows;
using PriraVik.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects;
using System.Data.SqlTypes;
using System.Data.Sql;
using PriraVik.Data.SQLProvider;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using System.ComponentModel.DataAnnotations;
using Microsoft.Practices.Prism.Events;
using PriraVik.Desktop.BackupRestore.Models;
using ITNTShippingProvider = PELVAVIO.Shipping.BusinessObjects.DataProviders.ITNTShippingProvider;
using ShipmentStatus = PELVAVIO.Shipping.BusinessObjects.ShipmentStatus;
using Strings = PELVAVIO.Shipping.BusinessObjects.Strings;
using Address = PELVAVIO.Shipping.BusinessObjects.Address;
using PELVAVIOAccountType = PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAccountType;
using PELVAVIOAddressTypes = PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAddressTypes;

namespace PELVAVIO.Shipping.DataProvider
{
	/// <summary>
	/// Summary description for PELVAVIOShippingProvider.
	/// </summary>
	public partial class PELVAVIOShippingProvider : ITNTShippingProvider
	{

		/// <summary>
		/// The type of the search to be performed, identified by the searchType enumeration.
		/// </summary>
		public struct Searchtypes
		{
			/// <summary>
			/// structure property
			/// </summary>
			public searchType t;
			/// <summary>
			/// structure property
			/// </summary>
			public object value;
		}

		/// <summary>
		/// Different Type of search constants.
		/// </summary>
		public enum searchType
		{
			/// <summary>
			/// const value
			/// </summary>
			Global = 0,
			/// <summary>
			/// const value
			/// </summary>
			User = 1,
			/// <summary>
			/// const value
			/// </summary>
			Group = 2,
			/// <summary>
			/// const value
			/// </summary>
			None = 3,
		}
	}
}
