/*
 * Holds one export filing type and an AES citation number, starting from fixed defaults.
 * CloneObject builds a copy with both values, Clone exposes it through ICloneable, and ToString
 * prints them as labelled lines.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.BusinessObjects.Pickup
{
	[Serializable]
	public class SEDEEI : System.ICloneable
	{
		#region Declarations
		SEDEEIFilingType _EEIFillingType;
		string _AESCitationNumber;
		#endregion Declarations

		#region Properties
		[DescriptionAttribute("EEI Filing Type")]
		public SEDEEIFilingType EEIFilingType
		{
			get 
			{
				return _EEIFillingType;
			}
			set
			{
				_EEIFillingType = value;
			}
		}

		[DescriptionAttribute("AES Citation Number")]
		[FSMSTaggedFieldID("1358",0)]
		public string AESCitationNumber
		{
			get 
			{
				return _AESCitationNumber;
			}
			set
			{
				_AESCitationNumber = value;
			}
		}
		#endregion Properties

		#region Methods
		public SEDEEI()
		{
			// A new instance starts with the FTRExemption filing type and an empty citation, not
			// null.
			this.EEIFilingType = SEDEEIFilingType.FTRExemption;
			this.AESCitationNumber  = "";
		}


		public SEDEEI CloneObject()
		{
			// The fields are an enum and an immutable string, so the copy shares no changeable
			// state with the original.
			SEDEEI objClone = new SEDEEI();
			objClone.EEIFilingType = this.EEIFilingType ;
			objClone.AESCitationNumber = this.AESCitationNumber ;
			return objClone;
		}


		/// <summary>
		/// Implementing interface member
		/// </summary>
		public object Clone() 
		{
			// Callers get an object and must cast it; CloneObject returns the typed copy.
			return CloneObject();
		}


		public override string ToString()
		{
			// Each line ends with "\n" whatever the platform's newline.
			string str = " --- EEI / SED ---\n";
			str = str + "Filing Type: " + this.EEIFilingType.ToString() + "\n";
			str = str + "AES Citation Number: " + this.AESCitationNumber + "\n";
			return str;
		}
		#endregion Methods
	}
}
