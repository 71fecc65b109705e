/*
 * Names one equipment kind, FORK_LIFT, which is 0 and so the default value.
 */
using PriraVik.BusinessObjects.Shipping;
using System.Xml.Serialization;

namespace PriraVik.BusinessObjects.Pickup
{
    public enum SpecialEquipmentType
    {
        FORK_LIFT
    }
}
