/*
 * Wraps a list of LORLEBEXOptionalServiceTypes values. The constructor supplies an empty list so
 * callers can add to it at once, and the property raises no change notification.
 */
using PriraVik.Rating.BusinessObjects.Enums;
using System.Collections.Generic;

namespace PriraVik.Rating.BusinessObjects.Models
{
    public class LORLEBEXOptionalServices : BaseModel
    {
        private List<LORLEBEXOptionalServiceTypes> _OptionalServices;

        public LORLEBEXOptionalServices()
        {
            OptionalServices = new List<LORLEBEXOptionalServiceTypes>();
        }

        public List<LORLEBEXOptionalServiceTypes> OptionalServices
        {
            get { return this._OptionalServices; }
            set { this._OptionalServices = value; }
        }
    }
}
