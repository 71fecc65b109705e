using System;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Rating.BusinessObjects.Models;
using Unity;

namespace PriraVik.Desktop.Rating.Models
{
	/// <summary>
	/// This class maps the sender information to the ltl billing address.
	/// </summary>
	public static class MapLTLBillingAddress
	{
		/// <summary>
		/// Maps according to the sender info.
		/// </summary>
		/// <param name="senderz">The senderz.</param>
		/// <returns></returns>
		public static LTLBillingAddressLite LTLBillingAddress(ICurrentSender senderz)
		{
			//look for null
			if (senderz == null) throw new Exception("NULL sender in LTLBillingAddress");

			// Fields that no source fills stay at the defaults of a new LTLBillingAddressLite.
			LTLBillingAddressLite ba = new LTLBillingAddressLite();

			// A null CurrentSender throws a NullReferenceException below, not the message above.
			Sender s = senderz.CurrentSender;

			//use the default if these do not exist
			if ((s.AdditionalAccounts == null) || (s.AdditionalAccounts.Count < 1))
			{
				ba.AccountNumber = s.LTLAccountNumber;
				ba.CompanyName = s.Company;
				ba.Address1 = s.Address1;
				ba.City = s.City;
				ba.State = s.State;
				ba.Zip = s.PostalCode;
				ba.Country = s.Country;
			}
			else
			{
				//this will work for all users with surcharges
				AdditionalAccount aa = s.AdditionalAccounts[0];

				//account number is easy - it exists with surcharges

				ba.AccountNumber = aa.AccountNumber;

				//the billing address is where we will go for the data, but we will need to verify that the values
				//exist in the object before we use that object (otherwise we will receive a null exception error).

				//company name should be found in the billing address customers

				if ((aa.BillingAddress != null) && (!String.IsNullOrEmpty(aa.BillingAddress.Company)))
				{
					ba.CompanyName = aa.BillingAddress.Company.Trim();
				}
				else
				{
					//if no company name in billing address, use the company in the shipping address
					if ((aa.ShippingAddress != null) && (!String.IsNullOrEmpty(aa.ShippingAddress.Company)))
					{
						ba.CompanyName = aa.ShippingAddress.Company.Trim();
					}
				}

				if ((aa.BillingAddress != null) && (!String.IsNullOrEmpty(aa.BillingAddress.Address1)))
				{
					ba.Address1 = aa.BillingAddress.Address1.Trim();
				}
				else
				{
					if ((aa.ShippingAddress != null) && (!String.IsNullOrEmpty(aa.ShippingAddress.Address1)))
					{
						ba.Address1 = aa.ShippingAddress.Address1.Trim();
					}
				}

				if ((aa.BillingAddress != null) && (!String.IsNullOrEmpty(aa.BillingAddress.City)))
				{
					ba.City = aa.BillingAddress.City.Trim();
				}
				else
				{
					if ((aa.ShippingAddress != null) && (!String.IsNullOrEmpty(aa.ShippingAddress.City)))
					{
						ba.City = aa.ShippingAddress.City.Trim();
					}
				}

				if ((aa.BillingAddress != null) && (!String.IsNullOrEmpty(aa.BillingAddress.State)))
				{
					// State and country are trimmed and upper-cased; the other fields are only
					// trimmed.
					ba.State = aa.BillingAddress.State.Trim().ToUpper();
				}
				else
				{
					if ((aa.ShippingAddress != null) && (!String.IsNullOrEmpty(aa.ShippingAddress.State)))
					{
						ba.State = aa.ShippingAddress.State.Trim().ToUpper();
					}
				}
				
				if ((aa.BillingAddress != null) && (!String.IsNullOrEmpty(aa.BillingAddress.PostalCode)))
				{
					ba.Zip = aa.BillingAddress.PostalCode.Trim();
				}
				else
				{
					if ((aa.ShippingAddress != null) && (!String.IsNullOrEmpty(aa.ShippingAddress.PostalCode)))
					{
						ba.Zip = aa.ShippingAddress.PostalCode.Trim();
					}
				}

				if ((aa.BillingAddress != null) && (!String.IsNullOrEmpty(aa.BillingAddress.Country)))
				{
					ba.Country = aa.BillingAddress.Country.Trim().ToUpper();
				}
				else
				{
					if ((aa.ShippingAddress != null) && (!String.IsNullOrEmpty(aa.ShippingAddress.Country)))
					{
						ba.Country = aa.ShippingAddress.Country.Trim().ToUpper();
					}
				}
			}

			return ba;
		}

		/// <summary>
		/// Maps according to the sender info.
		/// </summary>
		/// <param name="container">The container.</param>
		/// <returns></returns>
		public static LTLBillingAddressLite LTLBillingAddress(IUnityContainer container)
		{
			//null check
			if (container == null) throw new Exception("NULL container in LTLBillingAddress");

			//resolve the current user
			ICurrentSender senderz = container.Resolve<ICurrentSender>();

			// The container overload only resolves the current sender and applies the same
			// mapping.
			return LTLBillingAddress(senderz);
		}

	}
}
