/*
 * Day names in alphabetical order, not week order, so FRI is 0.
 */
namespace PriraVik.BusinessObjects.Pickup
{
    public enum DayOfWeekType
    {
        FRI,
        MON,
        SAT,
        SUN,
        THU,
        TUE,
        WED,
    }
}
