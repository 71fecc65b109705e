/*
 * Holds a saved shipment template: a nullable database key, a name, contact and address fields, a
 * reference, and an optional Shipment. Valid tests one chosen text field against a search term
 * using a chosen comparison, and Display gives the text shown for the template. Copies are made
 * with ReflectionCopy.DeepCopy, and the attached Shipment is then replaced by the result of that
 * shipment's own CloneObject.
 */
using System;
using System.Linq;
using PriraVik.DataHelper;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PriraVik.Languages;

namespace PELVAVIO.Shipping.BusinessObjects
{
    [Serializable]
    public class TemplateItem : ICloneable 
    {
        #region --+ Properties +--

        public int? DatabaseID { get; set; }
        public string Name { get; set; }
        public string Contact { get; set; }
        public string Company { get; set; }
        public string Address1 { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string Reference { get; set; }
        public Shipment Shipment { get; set; }

        #endregion

        #region --+ .CTor & Cloning +--

        /// <summary>
        /// A new template has a null database key, an empty string in every text field, and no
        /// Shipment. The null-coalescing in Valid therefore only matters after a caller assigns
        /// null to a field.
        /// </summary>
        public TemplateItem()
        {
            DatabaseID = null;
            Name = "";
            Contact = "";
            Company = "";
            Address1 = "";
            City = "";
            Country = "";
            Reference = "";
            Shipment = null;
        }
        #endregion
        #region --+ Helpers +--

        private string Address 
        {
            get
            {
                string res = "";
                if (!string.IsNullOrEmpty(Address1)) res += Address1.Trim();
                if (!string.IsNullOrEmpty(res)) res += ", ";
                if (!string.IsNullOrEmpty(City)) res += City.Trim() + " ";
                if (!string.IsNullOrEmpty(Country)) res += Country.Trim() + " ";
                return res.Trim();
            }
        }

        /// <summary>
        /// Shows only the name, with null turned into an empty string.
        /// </summary>
        public string Display
        {
            get
            {
                string res = Name ?? "";
                return res;
            }
        }


        /// <summary>
        /// Returns whether this template passes one search filter. A null or empty search value
        /// passes every template. A field value not handled by the first switch is compared as an
        /// empty string.
        /// </summary>
        public bool Valid(TemplateFieldSearchNames field, Search t, string value)
        {
            string f = "";
            if (string.IsNullOrEmpty(value)) return true;
            switch (field)
            {
                case TemplateFieldSearchNames.Address1:
                    f = Address1 ?? ""; break;
                case TemplateFieldSearchNames.City:
                    f = City ?? ""; break;
                case TemplateFieldSearchNames.Company:
                    f = Company ?? ""; break;
                case TemplateFieldSearchNames.Contact:
                    f = Contact ?? ""; break;
                case TemplateFieldSearchNames.Country:
                    f = Country ?? ""; break;
                case TemplateFieldSearchNames.Name:
                    f = Name ?? ""; break;
                case TemplateFieldSearchNames.Reference:
                    f = Reference ?? ""; break;
                default:
                    break;
            }
            // Both sides are trimmed and uppercased, so the comparison ignores case and
            // surrounding spaces. For example, Company " Acme Ltd " with StartsWith and "acme"
            // compares "ACME LTD" with "ACME" and returns true.
            f = f.Trim().ToUpper();
            string v = value.Trim().ToUpper();
            switch (t)
            {
                case Search.Contains:
                    return f.Contains(v);
                case Search.EndsWith:
                    return f.EndsWith(v);
                case Search.Equals:
                    return f == v;
                case Search.NotContains:
                    return !f.Contains(v);
                case Search.NotEqual:
                    return v != f;
                case Search.StartsWith:
                    return f.StartsWith(v);
                // An unrecognised comparison type lets the template through.
                default:
                    return true;
            }
        }

        #endregion


        public object Clone()
        {
            return CloneObject();
        }

        public TemplateItem CloneObject()
        {
            TemplateItem res = (TemplateItem)ReflectionCopy.DeepCopy(this);
            // The result's Shipment is taken from Shipment.CloneObject, replacing whatever the
            // reflection copy produced for it. A null Shipment stays null.
            if (this.Shipment != null) res.Shipment = this.Shipment.CloneObject();
            return res;
        }

    }
}
