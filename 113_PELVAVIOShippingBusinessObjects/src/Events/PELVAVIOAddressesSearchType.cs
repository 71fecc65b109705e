using System.Windows;
using System.Windows.Controls;

namespace PELVAVIO.Shipping.BusinessObjects.Events
{
		/// <summary>
		/// No member is 0, so default(PELVAVIOAddressesSearchType) matches no named value.
		/// </summary>
		public enum PELVAVIOAddressesSearchType
		{
			Equals = 10,
			Like = 20,
			NotEqual = 30,
			StartsWith = 40,
			EndsWith = 50
		}
}
