/*
 * Holds a DateTime set to the local time at construction and four text fields that start empty;
 * nothing here links the strings to the date.
 */
using System;

namespace PriraVik.BusinessObjects
{
    public class TestDate
    {
        public DateTime DateField { get; set; }
        public string DateString1 { get; set; }
        public string DateString2 { get; set; }
        public string DateString3 { get; set; }
        public string DateString4 { get; set; }

        public TestDate()
        {
            this.DateField = DateTime.Now;
            this.DateString1 = "";
            this.DateString2 = "";
            this.DateString3 = "";
            this.DateString4 = "";
        }
    }
}
