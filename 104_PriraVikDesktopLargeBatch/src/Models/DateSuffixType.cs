/*
 * Enumerates date suffix choices with display descriptions; None (0) is labelled Select.
 */
using System;
using System.ComponentModel;

namespace PriraVik.Desktop.LargeBatch.Models
{
    [Serializable]
    public enum DateSuffixType
    {
        [Description("Select")]
        None = 0,
        [Description("Date")]
        DateOnly = 1,
        [Description("Date and Time")]
        DateAndTime = 2
    }
}
