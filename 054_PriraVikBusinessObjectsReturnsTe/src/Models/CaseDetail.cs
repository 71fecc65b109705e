/*
 * Describes one shipping case of a product, with RequiredField on every member and Description
 * giving each its label. Clone returns the copy that CloneObject builds field by field. Every
 * member is a string or a number, so the copy shares nothing changeable with the source.
 */
using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.ReturnsTechnology.Models
{
    public class CaseDetail : ICloneable
    {
        [RequiredField]
        [Description("Case Type")]
        public string caseType { get; set; }
        [RequiredField]
        [Description("Bar Code")]
        public string barCode { get; set; }
        [RequiredField]
        [Description("Length")]
        public double length { get; set; }
        [RequiredField]
        [Description("Width")]
        public double width { get; set; }
        [RequiredField]
        [Description("Height")]
        public double height { get; set; }
        [RequiredField]
        [Description("Weight")]
        public double weight { get; set; }
        [RequiredField]
        [Description("Number of Units")]
        public int numberOfUnits { get; set; }

        /// <summary>
        /// Starts strings empty and numbers at zero, so a new case has no null member.
        /// </summary>
        public CaseDetail()
        {
            caseType = "";
            barCode = "";
            height = 0;
            length = 0;
            width = 0;
            weight = 0;
            numberOfUnits = 0;
        }
        public object Clone()
        {
            return this.CloneObject();
        }
        /// <summary>
        /// A member added to the class must be copied here too, or clones keep its default value.
        /// </summary>
        public CaseDetail CloneObject()
        {
            CaseDetail d = new CaseDetail();
            d.barCode = this.barCode;
            d.caseType = this.caseType;
            d.height = this.height;
            d.length = this.length;
            d.numberOfUnits = this.numberOfUnits;
            d.weight = this.weight;
            d.width = this.width;
            return d;
        }
    }
}
