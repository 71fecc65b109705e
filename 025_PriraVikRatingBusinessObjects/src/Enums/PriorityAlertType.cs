/*
 * Lists priority alert choices with display texts; None is 0, so an unset value reads as None.
 */
using System.ComponentModel;

namespace PriraVik.Rating.BusinessObjects.Enums
{
    public enum PriorityAlertType
    {
        [Description("None")]
        None = 0,
        [Description("Priority Alert")]
        PriorityAlert = 1,
        [Description("Priority Alert Plus")]
        PriorityAlertPlus = 2
    }
}
