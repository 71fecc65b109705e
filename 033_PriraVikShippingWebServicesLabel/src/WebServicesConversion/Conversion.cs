/*
 * Builds the per-request header objects for the Ship, Upload and Close web service proxies from a
 * WebServicesAccount and the current locale. Each service has its own generated ClientDetail,
 * TransactionDetail, Localization and authentication types, so the same mapping is repeated once
 * per namespace. Transaction builders resolve ILocaleService from the injected Unity container on
 * every call, so a container must be set before any of them is used. Authentication builders pair
 * the account's user credential with a parent credential taken from WebServiceKeys.
 */
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Shipping.WebServices.Labels.WebClose;
using PriraVik.Shipping.WebServices.Labels.WebShip;
using PriraVik.Shipping.WebServices.Labels.WebUpload;
using Unity;
using System;

namespace PriraVik.Shipping.WebServices.Labels.WebServicesConversion
{
    public class Conversion
    {
        /// <summary>
        /// Supplies ILocaleService; if it is null, every locale-dependent builder throws when it
        /// calls Resolve.
        /// </summary>
        private IUnityContainer _container;

        /// <summary>
        /// Only the Ship namespace gets a ClientDetail; it copies the account and meter numbers and
        /// applies the same locale defaulting as the transaction builders.
        /// </summary>
        public WebShip.ClientDetail ClientDetail(WebServicesAccount Account)
        {
            WebShip.ClientDetail clientDetail = new WebShip.ClientDetail();

            clientDetail.AccountNumber = Account.AccountNumber;
            clientDetail.MeterNumber = Account.Meter;
            ILocaleService locale = _container.Resolve<ILocaleService>();
            clientDetail.Localization = new WebShip.Localization();
            clientDetail.Localization.LanguageCode = locale.LanguageCode;
            clientDetail.Localization.LocaleCode = locale.LocaleCode;
            // The match is exact and case-sensitive: "EN" with an empty locale code becomes "US",
            // but "en", or a null locale code, is passed through unchanged.
            if (locale.LanguageCode == "EN" && locale.LocaleCode == "")
            {
                clientDetail.Localization.LocaleCode = "US";
            }
            return clientDetail;
        }
        /// <summary>
        /// Because the locale service is resolved per call, replacing the container here takes
        /// effect on the next builder call.
        /// </summary>
        public IUnityContainer Container
        {
            get { return _container; }
            set { _container = value; }
        }
        public Conversion(IUnityContainer container)
        {
            _container = container;
        }
        public WebShip.TransactionDetail TransactionDetailShip(string openShipID)
        {
            WebShip.TransactionDetail transactionDetail = new WebShip.TransactionDetail();
            // The ID is the caller's ID, an underscore, then local time as month-day-year, 12-hour
            // clock time and seven fractional-second digits; for example "S12" yields "S12_"
            // followed by that timestamp.
            transactionDetail.CustomerTransactionId = openShipID + "_" + DateTime.Now.ToString("MMddyyyy_hhmmss_fffffff");
            ILocaleService locale = _container.Resolve<ILocaleService>();
            transactionDetail.Localization = new WebShip.Localization();
            transactionDetail.Localization.LanguageCode = locale.LanguageCode;
            transactionDetail.Localization.LocaleCode = locale.LocaleCode;
            if (locale.LanguageCode == "EN" && locale.LocaleCode == "")
            {
                transactionDetail.Localization.LocaleCode = "US";
            }
            return transactionDetail;
        }
        /// <summary>
        /// Same steps as TransactionDetailShip, but it must build the Upload namespace's own types
        /// because the proxy classes are not interchangeable.
        /// </summary>
        public WebUpload.TransactionDetail TransactionDetailUpload(string uploadID)
        {
            WebUpload.TransactionDetail transactionDetail = new WebUpload.TransactionDetail();
            transactionDetail.CustomerTransactionId = uploadID + "_" + DateTime.Now.ToString("MMddyyyy_hhmmss_fffffff");
            ILocaleService locale = _container.Resolve<ILocaleService>();
            transactionDetail.Localization = new WebUpload.Localization();
            transactionDetail.Localization.LanguageCode = locale.LanguageCode;
            transactionDetail.Localization.LocaleCode = locale.LocaleCode;
            if (locale.LanguageCode == "EN" && locale.LocaleCode == "")
            {
                transactionDetail.Localization.LocaleCode = "US";
            }
            return transactionDetail;
        }
        public WebClose.TransactionDetail TransactionDetailClose()
        {
            WebClose.TransactionDetail transactionDetail = new WebClose.TransactionDetail();
            // Close has no caller ID, so the transaction ID is the timestamp alone.
            transactionDetail.CustomerTransactionId = DateTime.Now.ToString("MMddyyyy_hhmmss_fffffff");
            ILocaleService locale = _container.Resolve<ILocaleService>();
            transactionDetail.Localization = new WebClose.Localization();
            transactionDetail.Localization.LanguageCode = locale.LanguageCode;
            transactionDetail.Localization.LocaleCode = locale.LocaleCode;
            if (locale.LanguageCode == "EN" && locale.LocaleCode == "")
            {
                transactionDetail.Localization.LocaleCode = "US";
            }
            return transactionDetail;
        }
        /// <summary>
        /// The user credential comes from the account, while the parent credential is the same
        /// WebServiceKeys pair for every account.
        /// </summary>
        public WebShip.WebAuthenticationDetail AuthenticationDetailShip(WebServicesAccount Account)
        {
            WebShip.WebAuthenticationDetail authenticationDetail = new WebShip.WebAuthenticationDetail();
            authenticationDetail.UserCredential = new WebShip.WebAuthenticationCredential();
            authenticationDetail.UserCredential.Key = Account.UserKey;
            authenticationDetail.UserCredential.Password = Account.UserPassword;
            authenticationDetail.ParentCredential = new WebShip.WebAuthenticationCredential();
            authenticationDetail.ParentCredential.Key = WebServiceKeys.Key;
            authenticationDetail.ParentCredential.Password = WebServiceKeys.Password;
            return authenticationDetail;
        }
        /// <summary>
        /// Same credential pairing as AuthenticationDetailShip, built from the Close namespace's
        /// types.
        /// </summary>
        public WebClose.WebAuthenticationDetail AuthenticationDetailClose(WebServicesAccount Account)
        {
            WebClose.WebAuthenticationDetail authenticationDetail = new WebClose.WebAuthenticationDetail();
            authenticationDetail.UserCredential = new WebClose.WebAuthenticationCredential();
            authenticationDetail.UserCredential.Key = Account.UserKey;
            authenticationDetail.UserCredential.Password = Account.UserPassword;
            authenticationDetail.ParentCredential = new WebClose.WebAuthenticationCredential();
            authenticationDetail.ParentCredential.Key = WebServiceKeys.Key;
            authenticationDetail.ParentCredential.Password = WebServiceKeys.Password;
            return authenticationDetail;
        }
        /// <summary>
        /// Same credential pairing again, built from the Upload namespace's types.
        /// </summary>
        public WebUpload.WebAuthenticationDetail AuthenticationDetailUpload(WebServicesAccount Account)
        {
            WebUpload.WebAuthenticationDetail authenticationDetail = new WebUpload.WebAuthenticationDetail();
            authenticationDetail.UserCredential = new WebUpload.WebAuthenticationCredential();
            authenticationDetail.UserCredential.Key = Account.UserKey;
            authenticationDetail.UserCredential.Password = Account.UserPassword;
            authenticationDetail.ParentCredential = new WebUpload.WebAuthenticationCredential();
            authenticationDetail.ParentCredential.Key = WebServiceKeys.Key;
            authenticationDetail.ParentCredential.Password = WebServiceKeys.Password;
            return authenticationDetail;
        }
    }
}
