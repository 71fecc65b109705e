/*
 * Models the priority alert special service on top of SpecialServicesBaseObject, with two package
 * content descriptions and two flags. The flag setters keep the flags exclusive: turning one on
 * turns the other off and switches on the inherited IsEnabled. CloneObject and ToString build a
 * copy and a readable dump.
 */
using System;

namespace PriraVik.BusinessObjects.Shipping
{
    [Serializable]
    public class PriorityAlert : SpecialServicesBaseObject, System.ICloneable
    {
        bool _PriorityAlertFlag;
        [FSMSTaggedFieldID("1209")]
        [System.ComponentModel.Description("Priority Alert Flag")]
        public bool PriorityAlertFlag
        {
            get { return _PriorityAlertFlag; }
            // Setting false only stores the value; it does not clear IsEnabled. The call into
            // PriorityAlertPlusFlag passes false, so that setter does not call back here.
            set 
            {
                _PriorityAlertFlag = value;
                if (value)
                {
                    PriorityAlertPlusFlag = false;
                    IsEnabled = true;
                }
            }
        }

        bool _PriorityAlertPlusFlag;
        [FSMSTaggedFieldID("1850")]
        [System.ComponentModel.Description("Priority Alert Plus Flag")]
        public bool PriorityAlertPlusFlag
        {
            get { return _PriorityAlertPlusFlag; }
            set
            {
                _PriorityAlertPlusFlag = value;
                if (value)
                {
                    PriorityAlertFlag = false;
                    IsEnabled = true;
                }
            }
        }

        string _PackageContent1;
        [FSMSTaggedFieldID("1337-1")]
        [System.ComponentModel.Description("Package Content 1")]
        public string PackageContent1
        {
            get { return _PackageContent1; }
            set { _PackageContent1 = value; }
        }

        string _PackageContent2;
        [FSMSTaggedFieldID("1337-2")]
        [System.ComponentModel.Description("Package Content 2")]
        public string PackageContent2
        {
            get { return _PackageContent2; }
            set { _PackageContent2 = value; }
        }


        /// <summary>
        /// Both flags are set false, which skips the side-effect branch, so IsEnabled keeps
        /// whatever the base constructor left.
        /// </summary>
        public PriorityAlert(): base("PriorityAlert")
        {
            PackageContent1 = "";
            PackageContent2 = "";
            PriorityAlertFlag = false;
            PriorityAlertPlusFlag = false;
        }

        public PriorityAlert CloneObject()
        {
            PriorityAlert pa = new PriorityAlert();

            pa.PriorityAlertFlag = this.PriorityAlertFlag;
            pa.PriorityAlertPlusFlag = this.PriorityAlertPlusFlag;
            pa.PackageContent1 = this.PackageContent1;
            pa.PackageContent2 = this.PackageContent2;
            // IsEnabled must be copied after the flags to undo their setters' side effect. Take a
            // source with the plus flag on and IsEnabled false: the plus flag setter switches
            // IsEnabled on, and this line sets it back to false.
            pa.IsEnabled = this.IsEnabled;

            return pa;
        }

        public object Clone()
        {
            return CloneObject();
        }

        public override string ToString()
        {
            string pp = "*** Priority Alert Object ***\n";
            // Any exception while building the text is swallowed, and the lines built so far are
            // returned.
            try
            {
                pp += "Description1: " + this.PackageContent1 + "\n";
                pp += "Description2: " + this.PackageContent2 + "\n";
                pp += base.ToString() + "\n";
            }
            catch (Exception) { }

            return pp;
        }
    }
}
