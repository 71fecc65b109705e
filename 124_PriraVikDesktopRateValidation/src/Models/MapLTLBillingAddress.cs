/*
 * Builds the billing address used for LTL rating from the current sender. When the sender has no
 * additional accounts, the sender's own LTL account number and address fields are copied
 * unchanged. Otherwise only the first additional account is used, and each field comes from its
 * billing address, falling back to its shipping address, with whitespace trimmed. The container
 * overload only resolves the current sender and delegates, so both entry points yield the same
 * result.
 */
using System;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Services;
using Unity;
using LTL = PriraVik.Rating.BusinessObjects.Models;

namespace PriraVik.Desktop.RateValidation.Models
{
    public static class MapLTLBillingAddress
    {
        public static LTL.LTLBillingAddressLite LTLBillingAddress(ICurrentSender senderz)
        {
            // A null argument throws a plain Exception rather than ArgumentNullException, so
            // callers that catch by type must catch Exception.
            if (senderz == null)
                throw new Exception("NULL sender in LTLBillingAddress");

            LTL.LTLBillingAddressLite la = new LTL.LTLBillingAddressLite();
            Sender s = senderz.CurrentSender;

            if (s.AdditionalAccounts == null || s.AdditionalAccounts.Count < 1)
            {
                la.AccountNumber = s.LTLAccountNumber;
                la.CompanyName = s.Company;
                la.Address1 = s.Address1;
                la.City = s.City;
                la.State = s.State;
                la.Zip = s.PostalCode;
                la.Country = s.Country;
            }
            else
            {
                // Any accounts after index 0 are ignored.
                AdditionalAccount aa = s.AdditionalAccounts[0];
                la.AccountNumber = aa.AccountNumber;

                //Prefer the BillingAddress object, backup with the ShippingAddress if we have to
                if (aa.BillingAddress != null && !string.IsNullOrEmpty(aa.BillingAddress.Company))
                    la.CompanyName = aa.BillingAddress.Company.Trim();
                else if (aa.ShippingAddress != null && !string.IsNullOrEmpty(aa.ShippingAddress.Company))
                    la.CompanyName = aa.ShippingAddress.Company.Trim();

                // Each field is chosen independently, so the result can mix billing and shipping
                // values. For example, the city can come from billing and the postal code from
                // shipping when billing has no postal code. A field that is empty in both is left
                // at LTLBillingAddressLite's initial value.
                if (aa.BillingAddress != null && !string.IsNullOrEmpty(aa.BillingAddress.Address1))
                    la.Address1 = aa.BillingAddress.Address1.Trim();
                else if (aa.ShippingAddress != null && !string.IsNullOrEmpty(aa.ShippingAddress.Address1))
                    la.Address1 = aa.ShippingAddress.Address1.Trim();

                if (aa.BillingAddress != null && !string.IsNullOrEmpty(aa.BillingAddress.City))
                    la.City = aa.BillingAddress.City.Trim();
                else if (aa.ShippingAddress != null && !string.IsNullOrEmpty(aa.ShippingAddress.City))
                    la.City = aa.ShippingAddress.City.Trim();

                // State and country are also upper-cased, so " tx " becomes "TX"; the
                // no-additional-account branch does no such normalization.
                if (aa.BillingAddress != null && !string.IsNullOrEmpty(aa.BillingAddress.State))
                    la.State = aa.BillingAddress.State.Trim().ToUpper();
                else if (aa.ShippingAddress != null && !string.IsNullOrEmpty(aa.ShippingAddress.State))
                    la.State = aa.ShippingAddress.State.Trim().ToUpper();

                if (aa.BillingAddress != null && !string.IsNullOrEmpty(aa.BillingAddress.PostalCode))
                    la.Zip = aa.BillingAddress.PostalCode.Trim();
                else if (aa.ShippingAddress != null && !string.IsNullOrEmpty(aa.ShippingAddress.PostalCode))
                    la.Zip = aa.ShippingAddress.PostalCode.Trim();

                if (aa.BillingAddress != null && !string.IsNullOrEmpty(aa.BillingAddress.Country))
                    la.Country = aa.BillingAddress.Country.Trim().ToUpper();
                else if (aa.ShippingAddress != null && !string.IsNullOrEmpty(aa.ShippingAddress.Country))
                    la.Country = aa.ShippingAddress.Country.Trim().ToUpper();
            }
            return la;
        }

        public static LTL.LTLBillingAddressLite LTLBillingAddress(Unity.IUnityContainer container)
        {
            if (container == null)
                throw new Exception("NULL container in LTLBillingAddress");

            ICurrentSender convert = container.Resolve<ICurrentSender>();

            return LTLBillingAddress(convert);
        }
    }

}
