/*
 * Settings read by TextManipulation.CheckNumber, which compares a parsed number with Value and
 * returns LessThan, Equal or GreaterThan, or Failure when the input does not parse. All texts
 * start empty and Value starts at zero.
 */
using System;



using System.Xml.Serialization;
namespace PriraVik.DataHelper.Translation
{
	[Serializable()]
	public class NumericGreaterLessThan
	{
		public string LessThan
		{
			get;
			set;
		}
		public string Equal
		{
			get;
			set;
		}
		public string GreaterThan
		{
			get;
			set;
		}
		public string Failure
		{
			get;
			set;
		}
        public double Value {
            get;
            set;
        }
        public NumericGreaterLessThan()
        {
            LessThan = "";
            Equal = "";
            GreaterThan = "";
            Failure = "";
            Value = 0.0;
        }
	}
}
