/*
 * Kind of offset applied: none, label, or extended, numbered 0 to 2.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects.Print.Template
{
    [System.Serializable]
    public enum OffsetType
    {
        None = 0,
        Label = 1,
        Extended = 2
    }
}
