/*
 * Maps one PACKAGE element of a consignment: reference, item count, goods description, five
 * measurements as UnitsElement values, index fields and the repeated ARTICLE children. Counts and
 * indexes stay strings, and nothing checks them against each other.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Response
{
	[System.Serializable]
	public class Package : BaseModel
	{
		#region Member Variables
		private string _Reference;
		private string _Items;
		private string _GoodsDescription;
		/// <summary>
		/// Each measurement keeps its own units attribute, so length, height and width can arrive
		/// in different units. Compare their Units values before combining them, for example into a
		/// volume.
		/// </summary>
		private UnitsElement _Length;
		private UnitsElement _Height;
		private UnitsElement _Width;
		private UnitsElement _Weight;
		private UnitsElement _Volume;
		/// <summary>
		/// PackageIndex, PackageMax and PreviousPackageItemCount are plain text. Any arithmetic on
		/// them needs parsing first, and an empty or absent element gives an empty string or null.
		/// </summary>
		private string _PackageIndex;
		private string _PackageMax;
		private string _PreviousPackageItemCount;
		private List<Article> _Articles;
		

		#endregion

		#region Constructors
		public Package()
		{
		}

		#endregion

		#region Properties
		[XmlElement("REFERENCE")]
		public string Reference { get { return _Reference; } set { _Reference = value; OnPropertyChanged("Reference"); } }

		[XmlElement("ITEMS")]
		public string Items { get { return _Items; } set { _Items = value; OnPropertyChanged("Items"); } }

		[XmlElement("GOODSDESC")]
		public string GoodsDescription { get { return _GoodsDescription; } set { _GoodsDescription = value; OnPropertyChanged("GoodsDescription"); } }

		[XmlElement("LENGTH")]
		public UnitsElement Length { get { return _Length; } set { _Length = value; OnPropertyChanged("Length"); } }

		[XmlElement("HEIGHT")]
		public UnitsElement Height { get { return _Height; } set { _Height = value; OnPropertyChanged("Height"); } }

		[XmlElement("WIDTH")]
		public UnitsElement Width { get { return _Width; } set { _Width = value; OnPropertyChanged("Width"); } }

		[XmlElement("WEIGHT")]
		public UnitsElement Weight { get { return _Weight; } set { _Weight = value; OnPropertyChanged("Weight"); } }

		[XmlElement("VOLUME")]
		public UnitsElement Volume { get { return _Volume; } set { _Volume = value; OnPropertyChanged("Volume"); } }

		[XmlElement("PACKAGEINDEX")]
		public string PackageIndex { get { return _PackageIndex; } set { _PackageIndex = value; OnPropertyChanged("PackageIndex"); } }

		[XmlElement("PACKAGEMAX")]
		public string PackageMax { get { return _PackageMax; } set { _PackageMax = value; OnPropertyChanged("PackageMax"); } }

		[XmlElement("PREVIOUSPACKAGEITEMCOUNT")]
		public string PreviousPackageItemCount { get { return _PreviousPackageItemCount; } set { _PreviousPackageItemCount = value; OnPropertyChanged("PreviousPackageItemCount"); } }

		/// <summary>
		/// Each ARTICLE child becomes one list entry in document order, with no wrapping element.
		/// </summary>
		[XmlElement("ARTICLE")]
		public List<Article> Articles { get { return _Articles; } set { _Articles = value; OnPropertyChanged("Articles"); } }

		#endregion
        
        /// <summary>
        /// Passes straight to the base implementation, so equality is whatever BaseModel or object
        /// defines; this override compares no property values.
        /// </summary>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }
	}
}
