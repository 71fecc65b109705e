/*
 * Freight classes with display text, where each whole-number class uses its class number as its
 * value, so (int)CLASS_250 is 250; NONE at 0 is the default.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Enums
{
    public enum NMFCClassType
    {
        [Description("Select")]
        NONE = 0,
        [Description("Class 50.0")]
        CLASS_050 = 50,
        [Description("Class 55.0")]
        CLASS_055 = 55,
        [Description("Class 60.0")]
        CLASS_060 = 60,
        [Description("Class 65.0")]
        CLASS_065 = 65,
        [Description("Class 70.0")]
        CLASS_070 = 70,
        /// <summary>
        /// The integer value is 77, so the .5 exists only in the name and the Description;
        /// (int)CLASS_077_5 gives 77, not 77.5.
        /// </summary>
        [Description("Class 77.5")]
        CLASS_077_5 = 77,
        [Description("Class 85.0")]
        CLASS_085 = 85,
        [Description("Class 92.5")]
        CLASS_092_5 = 92,
        [Description("Class 100.0")]
        CLASS_100 = 100,
        [Description("Class 110.0")]
        CLASS_110 = 110,
        [Description("Class 125")]
        CLASS_125 = 125,
        [Description("Class 150.0")]
        CLASS_150 = 150,
        [Description("Class 175.0")]
        CLASS_175 = 175,
        [Description("Class 200.0")]
        CLASS_200 = 200,
        [Description("Class 250.0")]
        CLASS_250 = 250,
        [Description("Class 300.0")]
        CLASS_300 = 300,
        [Description("Class 400.0")]
        CLASS_400 = 400,
        [Description("Class 500.0")]
        CLASS_500 = 500,
        // Further names that callers use.
        [Description("Class 50.0")]
        Class_050 = CLASS_050,
        /// <summary>
        /// Class_050, _050 and AH50 all equal 50, so Enum.GetName on 50 may return any of the four
        /// names that share it.
        /// </summary>
        [Description("Class 50.0")]
        _050 = CLASS_050,
        [Description("Class 50.0")]
        AH50 = CLASS_050
    }
}
