/*
 * Page orientation for a template; unlike the other enums nearby, it is not Serializable.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
		public enum PageOrientationType
		{		    
            None,
			Landscape,
			Portrait
		}
}
