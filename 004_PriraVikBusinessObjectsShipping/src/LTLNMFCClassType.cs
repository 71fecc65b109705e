using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// enumeration to hold the LTL NMFC Class Type value.
    /// </summary>
    public enum LTLNMFCClassType
    {
        /// <summary>
        /// Value for none.
        /// </summary>
        [DropDownDisplay("Select")][Description("None")]
        NONE = 0,

        /// <summary>
        /// Class 50.0 value.
        /// </summary>
        [FSMSEnumValue("50.0")][DropDownDisplay("50.0")][Description("Class 50.0")]
        CLASS_050 = 50,

        /// <summary>
        /// Class 55.0 value.
        /// </summary>
        [FSMSEnumValue("55.0")][DropDownDisplay("55.0")][Description("Class 55.0")]
        CLASS_055 = 55,
        
        /// <summary>
        /// Class 60.0 value.
        /// </summary>
        [FSMSEnumValue("60.0")][DropDownDisplay("60.0")][Description("Class 60.0")]
        CLASS_060 = 60 ,

        /// <summary>
        /// Class 65.0 value.
        /// </summary>
        [FSMSEnumValue("65.0")][DropDownDisplay("65.0")][Description("Class 65.0")]
        CLASS_065 = 65,

        /// <summary>
        /// Class 70.0 value.
        /// </summary>
        [FSMSEnumValue("70.0")][DropDownDisplay("70.0")][Description("Class 70.0")]
        CLASS_070 = 70,

        /// <summary>
        /// Class 77.5 value.
        /// </summary>
        [FSMSEnumValue("77.5")][DropDownDisplay("77.5")][Description("Class 77.5")]
        CLASS_077_5 = 77 ,

        /// <summary>
        /// Class 85.0 value.
        /// </summary>
        [FSMSEnumValue("85.0")][DropDownDisplay("85.0")][Description("Class 85.0")]
        CLASS_085 = 85 ,

        /// <summary>
        /// Class 92.5 value.
        /// </summary>
        [FSMSEnumValue("92.5")][DropDownDisplay("92.5")][Description("Class 92.5")]
        CLASS_092_5 = 92 ,

        /// <summary>
        /// Class 100.0 value.
        /// </summary>
        [FSMSEnumValue("100.0")][DropDownDisplay("100.0")][Description("Class 100.0")]
        CLASS_100 = 100,

        /// <summary>
        /// Class 110.0 value.
        /// </summary>
        [FSMSEnumValue("110.0")][DropDownDisplay("110.0")][Description("Class 110.0")]
        CLASS_110 = 110 ,

        /// <summary>
        /// Class 125.0 value.
        /// </summary>
        [FSMSEnumValue("125")][DropDownDisplay("125")][Description("Class 125")]
        CLASS_125 = 125 ,

        /// <summary>
        /// Class 150.0 value.
        /// </summary>
        [FSMSEnumValue("150.0")][DropDownDisplay("150.0")][Description("Class 150.0")]
        CLASS_150 = 150 ,

        /// <summary>
        /// Class 175.0 value.
        /// </summary>
        [FSMSEnumValue("175.0")][DropDownDisplay("175.0")][Description("Class 175.0")]
        CLASS_175 = 175 ,

        /// <summary>
        /// Class 200.0 value.
        /// </summary>
        [FSMSEnumValue("200.0")][DropDownDisplay("200.0")][Description("Class 200.0")]
        CLASS_200 = 200 ,

        /// <summary>
        /// Class 250.0 value.
        /// </summary>
        [FSMSEnumValue("250.0")][DropDownDisplay("250.0")][Description("Class 250.0")]
        CLASS_250 = 250 ,

        /// <summary>
        /// Class 300.0 value.
        /// </summary>
        [FSMSEnumValue("300.0")][DropDownDisplay("300.0")][Description("Class 300.0")]
        CLASS_300 = 300 ,

        /// <summary>
        /// Class 400.0 value.
        /// </summary>
        [FSMSEnumValue("400.0")][DropDownDisplay("400.0")][Description("Class 400.0")]
        CLASS_400 = 400 ,

        /// <summary>
        /// Class 500.0 value.
        /// </summary>
        [FSMSEnumValue("500.0")][DropDownDisplay("500.0")][Description("Class 500.0")]
        CLASS_500 = 500,

        // Names that the Basic User Profile screen (060) uses.
        [DropDownDisplay("Select")][Description("None")]
        neither = NONE,
        [FSMSEnumValue("50.0")][DropDownDisplay("50.0")][Description("Class 50.0")]
        FC_50 = CLASS_050
    }

}
