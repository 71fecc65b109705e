/*
 * Tracking search kinds valued 0 to 5, each with a Description attribute holding a readable label;
 * for example, Transportation_Control_number reads "Transportation Control number".
 */
using System.ComponentModel;

namespace PriraVik.Desktop.MIBEVIO.Enums
{
	public enum MIBEVIO_TrackingType
	{
		[Description("Reference")]
        Reference,
        [Description("Tracking Number")]
        Tracking_Number,
        [Description("RMA Number")]
        RMA_Number,
        [Description("Master Tracking Number")]
        Master_Tracking_Number,
        [Description("Transportation Control number")]
        Transportation_Control_number,
        [Description("Bill Of Lading")]
        Bill_Of_Lading,   
    }
}
