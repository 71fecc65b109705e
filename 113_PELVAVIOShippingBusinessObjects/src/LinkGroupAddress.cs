/*
 * Extends Address with a ServiceCode that raises change notifications; GetAddress returns
 * Address.CloneObject, a plain Address whose copy leaves the ServiceCode behind.
 */
using PriraVik.BusinessObjects;

namespace PELVAVIO.Shipping.BusinessObjects
{
	public class LinkGroupAddress : Address
	{
		#region Fields
		string _ServiceCode;
		#endregion
		#region Properties
		public string ServiceCode
		{
			get {return _ServiceCode;}
			set { _ServiceCode = value; OnPropertyChanged("ServiceCode");}
		}
		#endregion

		#region Constructors
		public LinkGroupAddress()
			:base()
		{
			
		}
		#endregion

		#region Methods
		/// <summary>
		/// Returns an instance of Address
		/// </summary>
		/// <returns>an address instance.</returns>
		public Address GetAddress()
		{
			return base.CloneObject(); 
		}
		#endregion
	}
}
