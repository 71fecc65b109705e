using System;
using System.ComponentModel;
using PriraVik.BusinessObjects.Enums;

namespace PriraVik.BusinessObjects
{
	#region [ Weight KG / LBS Conversion Functions ]
	[Serializable]
	public static class Weight_Conversions
	{
		#region [ Interface Methods ]
		/// <summary>
		/// Convert the weight from pounds to kilograms
		/// </summary>
		/// <param name="weight">the weight in pounds</param>
		/// <returns>the weight in kilograms</returns>
		public static double ConvertLBStoKG( double weight )
		{
			// Zero returns zero straight away; any other value is divided by 2.20462262, so 10 lb
			// gives about 4.536 kg.
			if ( weight == 0 )
			{
				return 0;
			}

			return weight / 2.20462262;
		}

		/// <summary>
		/// Convert the weight from kilograms to pounds
		/// </summary>
		/// <param name="weight">the weight in kilograms</param>
		/// <returns>the weight in pounds</returns>
		public static double ConvertKGtoLBS(double weight)
		{
			// Multiplies by the same factor, so 1 kg gives 2.20462262 lb.
			return weight * 2.20462262;
		}
		#endregion
	}
	#endregion

	/// <summary>
	/// A weight and its unit; the value is never converted when Units changes.
	/// </summary>
	[Serializable]
	public class Weights
	{
		#region [ Attributes ]
		private double _weight;
		private WeightType _units;
		#endregion

		#region [ Properties ]
		/// <summary>
		/// Gets or sets the weight
		/// </summary>
		[Description( "Amount" ),RequiredField]
		public double Weight
		{
			get
			{
				return _weight;
			}
			set
			{
				this._weight = value;
			}
		}

		/// <summary>
		/// Gets or sets the measurement type . .. English or Metric
		/// </summary>
		[Description( "Measurement Type" )]
		public WeightType Units
		{
			get
			{
				return _units;
			}
			set
			{
				_units = value;
			}
		}

		public string WeightString
		{
			get
			{
				try{
					// Unlike ToString, the number here is not rounded to two decimals.
					return Weight.ToString() + " " + Units.MemberName();
				}catch(Exception e)
				{
				}
				return "0";
			}
		}
		#endregion

		#region [ Constructors ]
		public Weights()
		{
			Weight = 0;
			// Pounds are the default unit when none is given.
			Units = WeightType.LBS;
		}

		public Weights(double dblWeight)
		{
			Weight = dblWeight;
			Units = WeightType.LBS;
		}
		public Weights(double dblWeight, WeightType u)
		{
			Weight = dblWeight;
			Units = u;
		}
		#endregion

		public override string ToString()
		{
			// Two decimals, so 4.5359 with LBS gives "4.54 LBS".
			return Weight.ToString("0.00") + " " + Units.MemberName();
		}
	}
}
