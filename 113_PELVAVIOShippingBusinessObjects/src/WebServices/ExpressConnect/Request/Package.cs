/*
 * Describes one entry of Details.Packages: a count written as ITEMS, a description, length,
 * height, width and weight, and its articles. Unlike Details, the measurements are Double values,
 * so XmlSerializer converts them to invariant-culture text itself. Articles become repeated
 * ARTICLE elements directly inside the PACKAGE element. Each setter stores its field and then
 * calls OnPropertyChanged with the property name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;

namespace PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressConnect.Request
{
    [Serializable]
    public class Package : BaseModel
    {
        /// <summary>
        /// TotalNumberOfPackages is serialized as ITEMS and kept as a string, so the count is not
        /// checked to be a number or positive.
        /// </summary>
        private String _TotalNumberOfPackages;

        private String _Description;

        /// <summary>
        /// Doubles have no null state: an unset dimension is still written, as 0, so LENGTH,
        /// HEIGHT, WIDTH and WEIGHT are always present.
        /// </summary>
        private Double _LengthInMeters;

        private Double _HeightInMeters;

        private Double _WidthInMeters;

        private Double _WeightInKg;

        /// <summary>
        /// Articles starts null; each entry becomes its own ARTICLE element, and a null or empty
        /// list writes none.
        /// </summary>
        private List<Article> _Articles;

        public Package()
        {
            
        }

        [XmlElement("ITEMS")]
        public String TotalNumberOfPackages
        {
            [DebuggerStepThrough]
            get
            {
                return this._TotalNumberOfPackages;
            }
            set
            {
                this._TotalNumberOfPackages = value;
                OnPropertyChanged("TotalNumberOfPackages");
            }
        }

        [XmlElement("DESCRIPTION")]
        public String Description
        {
            [DebuggerStepThrough]
            get
            {
                return this._Description;
            }
            set
            {
                this._Description = value;
                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Meters and kilograms appear only in property names; the XML sends bare numbers, e.g.
        /// 0.35 for a 35 cm side.
        /// </summary>
        [XmlElement("LENGTH")]
        public Double LengthInMeters
        {
            [DebuggerStepThrough]
            get
            {
                return this._LengthInMeters;
            }
            set
            {
                this._LengthInMeters = value;
                OnPropertyChanged("LengthInMeters");
            }
        }

        [XmlElement("HEIGHT")]
        public Double HeightInMeters
        {
            [DebuggerStepThrough]
            get
            {
                return this._HeightInMeters;
            }
            set
            {
                this._HeightInMeters = value;
                OnPropertyChanged("HeightInMeters");
            }
        }

        [XmlElement("WIDTH")]
        public Double WidthInMeters
        {
            [DebuggerStepThrough]
            get
            {
                return this._WidthInMeters;
            }
            set
            {
                this._WidthInMeters = value;
                OnPropertyChanged("WidthInMeters");
            }
        }

        [XmlElement("WEIGHT")]
        public Double WeightInKg
        {
            [DebuggerStepThrough]
            get
            {
                return this._WeightInKg;
            }
            set
            {
                this._WeightInKg = value;
                OnPropertyChanged("WeightInKg");
            }
        }

        [XmlElement("ARTICLE")]
        public List<Article> Articles
        {
            [DebuggerStepThrough]
            get
            {
                return this._Articles;
            }
            set
            {
                this._Articles = value;
                OnPropertyChanged("Articles");
            }
        }
    }
}
