namespace PriraVik.Shipping.WebServices.Labels.Models{	public class ModuleName	{		public const string Name = "Web Services Shipping";	} }
