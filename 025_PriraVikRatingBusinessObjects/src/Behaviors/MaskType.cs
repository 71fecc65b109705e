/*
 * Lists the kinds of input mask a field can accept.
 */
using System;

namespace PriraVik.Rating.BusinessObjects.Behaviors
{
    public enum MaskType
    {
        Any,
        Integer,
        Decimal,
        Clock24Hour
    }
}
