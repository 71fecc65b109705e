namespace PriraVik.Shipping.WebServices.Labels.Models{	public static class SettingsName	{		public const string Name = "Web Services Shipping";	} }
