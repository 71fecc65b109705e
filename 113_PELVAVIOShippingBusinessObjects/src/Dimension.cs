/*
 * Holds a parcel's length, width and height as optional integers, each raising a change
 * notification when set, and uses DimensionConverter for type conversion. Populated and Volume
 * both treat a side as usable only when it has a value above zero.
 */
using System;
using System.ComponentModel;


namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable]
    [TypeConverter(typeof(DimensionConverter))]
    public class Dimension : BaseModel
    {
        private int? _Length;
        private int? _Width;
        private int? _Height;

        public int? Height
        {
            get { return _Height; }
            set
            {
                _Height = value;
                OnPropertyChanged("Height");
            }
        }

        public int? Width
        {
            get { return _Width; }
            set
            {
                _Width = value;
                OnPropertyChanged("Width");
            }
        }

        public int? Length
        {
            get { return _Length; }
            set
            {
                _Length = value;
                OnPropertyChanged("Length");
            }
        }

        public bool Populated
        {
            get
            {
                // Any null or non-positive side makes the dimension unpopulated. For example,
                // sides of 10, 0 and 5 give false.
                if (this.Height.HasValue && this.Width.HasValue && this.Length.HasValue && this.Height > 0 && this.Width > 0 && this.Length > 0) return true;
                return false;
            }
        }

        [Obsolete]
        public int? Volume
        {
            get
            {
                // Multiplies only when all three sides are positive and otherwise returns null.
                // For example, height 10, width 20 and length 30 give 6000.
                if (this.Height.HasValue && this.Width.HasValue && this.Length.HasValue && this.Height.Value > 0 && this.Width.Value > 0 && this.Length.Value > 0)
                {
                    int? volume = this.Height * this.Width;
                    volume = volume * this.Length;

                    return volume;
                }
                else
                    return null;
            }
        }

        public Dimension()
        {
            this.Length = null;
            this.Height = null;
            this.Width = null;
        }

        /// <summary>
        /// Parameters run length, width, height. So (10, 20, 30) gives Length 10, Width 20 and
        /// Height 30, each set through its notifying setter.
        /// </summary>
        public Dimension(int l, int w, int h)
        {
            this.Length = l;
            this.Height = h;
            this.Width = w;
        }

        public object Clone()
        {
            return this.CloneObject();
        }

        public Dimension CloneObject()
        {
            return (Dimension)ReflectionCopy.DeepCopy(this);
        }
    }
}
