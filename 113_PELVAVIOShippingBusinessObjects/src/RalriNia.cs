/*
 * Keeps RalriNia print settings as properties that raise a change notice through BaseModel when
 * set, and builds copies in CloneObject, which Clone exposes to ICloneable callers.
 */
namespace PELVAVIO.Shipping.BusinessObjects
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Print settings for a RalriNia shipment: whether it is on, how many copies to print, and the
    /// consignment numbers it covers.
    /// </summary>
    public class RalriNia : BaseModel, ICloneable
    {
        #region Private properties

        private bool _Enabled;
        private List<string> _ConsignmentNumbers;
        private int? _Copies;

        #endregion

        #region Constructor

        public RalriNia()
        {
            this.Enabled = false;
            // Starts as null rather than 0, so a copy count that was never given can be told apart
            // from one set to zero.
            this.Copies = null;
            // Starts with an empty list so callers can add numbers without a null check; the
            // setter still accepts null.
            this.ConsignmentNumbers = new List<string>();
        }

        #endregion

        #region Properties

        public bool Enabled
        {
            get
            {
                return _Enabled;
            }
            set
            {
                _Enabled = value;
                this.OnPropertyChanged("Enabled");
            }
        }
        public List<string> ConsignmentNumbers
        {
            get
            {
                return _ConsignmentNumbers;
            }
            set
            {
                _ConsignmentNumbers = value;
                this.OnPropertyChanged("ConsignmentNumbers");
            }
        }
        public int? Copies
        {
            get
            {
                return _Copies;
            }
            set
            {
                _Copies = value;
                this.OnPropertyChanged("Copies");
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Builds a new RalriNia carrying the same enabled flag and copy count.
        /// </summary>
        public RalriNia CloneObject()
        {
            // The new instance comes from the constructor, so it raises its own change notices as
            // each value is assigned below.
            RalriNia copyFrom = new RalriNia();
            copyFrom.Enabled = this.Enabled;
            copyFrom.Copies = this.Copies;
            copyFrom.ConsignmentNumbers = this.ConsignmentNumbers;

            return copyFrom;
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Returns the same RalriNia that CloneObject builds, typed as object.
        /// </summary>
        public object Clone()
        {
            return this.CloneObject();
        }

        #endregion
    }
}
