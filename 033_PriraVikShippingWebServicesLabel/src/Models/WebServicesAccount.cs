/*
 * Holds account credentials and a test-account flag; the constructor sets every string to empty
 * and the flag to false, so nothing starts null.
 */
namespace PriraVik.Shipping.WebServices.Labels.Models{	public  class WebServicesAccount	{		public WebServicesAccount()		{			AccountNumber = "";			MeterNumber = "";			Key = "";			Password = "";			L6TestAccount = false;		}		public string AccountNumber
		{
			get; set;
		}

		public string MeterNumber
		{
			get; set;
		}

		public string Key
		{
			get; set;
		}

		public string Password
		{
			get; set;
		}

		public bool L6TestAccount
		{
			get; set;
		}	} }
