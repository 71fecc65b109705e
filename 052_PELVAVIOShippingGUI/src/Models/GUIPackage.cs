/*
 * Extends Package with screen state: a new-package flag, a list index, a quantity-focus flag and a
 * selected box. Assigning a box fills in the packaging description, dimensions, volume and weight
 * from it. CloneObject produces a deep copy of the articles and dimensions.
 */
using System;
using System.ComponentModel;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Models;

namespace PELVAVIO.Shipping.GUI.Models
{
    [Serializable]
    public class GUIPackage : PELVAVIO.Shipping.BusinessObjects.Package
    {
        /// <summary>
        /// The order matters here. Assigning the new box runs the Box setter. The Dimensions,
        /// Volume, Weight and PackagingDescription values copied afterwards from p then replace
        /// whatever that setter derived. The box itself is not taken from p.
        /// </summary>
        public GUIPackage(Package p)
            : base()
        {
            this.Articles = p.Articles;
            this.Box = new PELVAVIOBoxItem();
            this.Dimensions = p.Dimensions;
            this.DisplayedTotalVolume = p.DisplayedTotalVolume;
            this.DisplayedTotalWeight = p.DisplayedTotalWeight;
            this.DisplayedVolume = p.DisplayedVolume;
            this.DisplayedWeight = p.DisplayedWeight;
            this.Index = -1;
            this.NewPackage = false;
            this.PackagingDescription = p.PackagingDescription;
            this.Quantity = p.Quantity;
            this.Reference = p.Reference;
            this.TotalVolume = p.TotalVolume;
            this.TotalWeight = p.TotalWeight;
            this.Volume = p.Volume;
            this.Weight = p.Weight;
            this.PrintStatus = p.PrintStatus;
            this.Consolidated = p.Consolidated;
            this.QtyFocus = false;
            this.IntegrationPackageSequenceNumber = p.IntegrationPackageSequenceNumber;
        }
        private bool _NewPackage;
        public bool NewPackage { get { return _NewPackage; } set { _NewPackage = value; OnPropertyChanged("NewPackage"); } }

        private int _Index;
        public int Index { get { return _Index; } set { _Index = value; OnPropertyChanged("Index"); } }

        private bool _QtyFocus;
        public bool QtyFocus { get { return _QtyFocus; } set { _QtyFocus = value; OnPropertyChanged("QtyFocus"); } }


        private PELVAVIOBoxItem _Box;
        public PELVAVIOBoxItem Box
        {
            get { return _Box; }
            set
            {
                _Box = value;
                OnPropertyChanged("Box");
                // A box with an empty ID leaves the packaging description unchanged, but its
                // dimensions are still converted and applied.
                if (value != null)
                {
                    if (!String.IsNullOrEmpty(value.ID))
                    {
                        SetPackageDescription(value.ID);
                        OnPropertyChanged("PackagingDescription");
                    }
                    if (value != null)
                    {

                        Dimensions = (Dimension)DimConverter.ConvertFrom(value);
                        // A zero or missing volume, or a weight of 0.01 or less, leaves the
                        // current value in place. For example, a box weighing 0 does not clear a
                        // weight of 2.5.
                        if (value.Volume != null && value.Volume.Amount > 0)
                            Volume = Convert.ToDecimal(value.Volume.Amount);
                        if (value.Weight != null && value.Weight.Weight > 0.01)
                            Weight = Convert.ToDecimal(value.Weight.Weight);
                    }

                }
            }
        }

        /// <summary>
        /// A fresh converter is looked up from TypeDescriptor on every read.
        /// </summary>
        private TypeConverter DimConverter
        {
            get
            {
                return TypeDescriptor.GetConverter(typeof(Dimension));
            }
        }
        public GUIPackage()
        {
            this.NewPackage = false;
            this.Index = -1;
            this.Box = new PELVAVIOBoxItem();
            this.QtyFocus = false;
        }
        /// <summary>
        /// Each article is cloned, and a null Dimensions becomes a new Dimension. Null description
        /// and reference become "". The clone keeps the empty box from its own constructor rather
        /// than this package's box, and QtyFocus is reset to false.
        /// </summary>
        public GUIPackage CloneObject()
        {
            GUIPackage p = new GUIPackage();


            if (this.Articles != null)
            {
                foreach (PELVAVIOArticle art in this.Articles)
                    p.Articles.Add(art.CloneObject());
            }
            p.Dimensions = (this.Dimensions ?? new Dimension()).CloneObject();
            p.DisplayedTotalVolume = this.DisplayedTotalVolume;
            p.DisplayedTotalWeight = this.DisplayedTotalWeight;
            p.DisplayedVolume = this.DisplayedVolume;
            p.DisplayedWeight = this.DisplayedWeight;
            p.Index = this.Index;
            p.NewPackage = this.NewPackage;
            p.PackagingDescription = this.PackagingDescription ?? "";
            p.Quantity = this.Quantity;
            p.Reference = this.Reference ?? "";
            p.TotalVolume = this.TotalVolume;
            p.TotalWeight = this.TotalWeight;
            p.Volume = this.Volume;
            p.Weight = this.Weight;
            p.PrintStatus = this.PrintStatus;
            p.Consolidated = this.Consolidated;
            return p;
        }

    }
}
