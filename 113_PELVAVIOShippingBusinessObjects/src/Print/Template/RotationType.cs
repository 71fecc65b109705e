/*
 * Each value counts quarter turns, and RotationDegree holds the angle: OneHundredEightyDegrees is
 * 2, marked 180, which is 2 × 90.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
		[Serializable]
		public enum RotationType : int
		{		  
			  [RotationDegree(0)]
			  ZeroDegrees = 0,
			  [RotationDegree(90)]
			  NinetyDegrees = 1,
			  [RotationDegree(180)]
			  OneHundredEightyDegrees = 2,
			  [RotationDegree(270)]
			  TwoHundredSeventyDegrees = 3,              
		}
}
