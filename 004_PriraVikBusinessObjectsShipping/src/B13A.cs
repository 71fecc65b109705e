/*
 * Holds the B13A export filing details (filing option, export statement data and export permit
 * number) as a special service built on SpecialServicesBaseObject, which receives the name "B13A"
 * and supplies IsEnabled. The constructor calls Clear, so each new instance starts disabled, with
 * NONE and empty strings. CloneObject relies on that reset and then copies all four values into
 * the fresh instance, and ToString prints its own fields before whatever the base class prints.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    [Serializable]
    public class B13A : SpecialServicesBaseObject
    {

        #region Declarations

        private B13AFilingOptions _FilingOptions;
        private string _ExportStatementData;
        private string _ExportPermitNumber;

        #endregion

        #region Properties

        [FSMSTaggedFieldID("1651", 0)]
        [Description("Filling Option")]
        public B13AFilingOptions FilingOptions
        {
            get { return _FilingOptions; }
            set { _FilingOptions = value; }
        }

        [FSMSTaggedFieldID("1652", 0)]
        [Description("Export Statement Data")]
        public string ExportStatementData
        {
            get { return _ExportStatementData; }
            set { _ExportStatementData = value; }
        }

        [FSMSTaggedFieldID("1653", 0)]
        [Description("Export Permit Number")]
        public string ExportPermitNumber
        {
            get { return _ExportPermitNumber; }
            set { _ExportPermitNumber = value; }
        }

        #endregion

        #region Constructors

        public B13A()
            : base("B13A")
        {
            // This runs after the base constructor has taken the "B13A" name, so the IsEnabled set
            // inside Clear is the inherited flag being reset to false.
            Clear();
        }

        #endregion

        #region Methods

        public void Clear()
        {
            FilingOptions = B13AFilingOptions.NONE;
            ExportPermitNumber = "";
            ExportStatementData = "";
            IsEnabled = false;
        }

        public B13A CloneObject()
        {
            // The new instance has already been cleared by its own constructor, so any value not
            // copied below would stay at its reset value. Strings are shared by reference, but
            // they can't change, so the copy still acts on its own.
            B13A newB13A = new B13A();
            newB13A.ExportPermitNumber = this.ExportPermitNumber;
            newB13A.ExportStatementData = this.ExportStatementData;
            newB13A.FilingOptions = this.FilingOptions;
            newB13A.IsEnabled = IsEnabled;

            return newB13A;
        }

        /// <summary>
        /// The new modifier hides any inherited Clone, so only a call made through a B13A reference
        /// reaches CloneObject.
        /// </summary>
        public new object Clone()
        {
            return CloneObject();
        }

        public override string ToString()
        {
            string output = "--- B13A ---\n";
            output += "Filling Options: " + FilingOptions.ToString() + "\n";
            output += "Export Statement Data: " + ExportStatementData + "\n";
            output += "Export Permit Number: " + ExportPermitNumber + "\n";
            // The B13A lines come first, followed by the base class text.
            output += base.ToString();
            return output;
        }

        #endregion

    }
}
