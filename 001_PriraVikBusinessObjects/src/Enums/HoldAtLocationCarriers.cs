/*
 * Tells Express (0, the default for an unset field) apart from Ground (1).
 */
using PriraVik.BusinessObjects.Enums;

namespace PriraVik.BusinessObjects.Enums
{
    public enum HoldAtLocationCarriers
    {
        Express = 0,
        Ground = 1
    }
}
