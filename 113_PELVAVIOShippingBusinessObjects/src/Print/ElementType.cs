/*
 * Three print element kinds; Template.ElementType has None, Text and Line at the same positions.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects.Print
{
    [Serializable]
    public enum ElementType
    {
        None,
        Text,
        Line,
    }
}
