/*
 * Actions that can be applied to a wizard field, each with its display text; SetFocus displays as
 * Set Cursor and None as Select Action.
 */
using System;
using System.ComponentModel;

namespace PriraVik.Integration.Business.Models
{
    public enum FieldAction
    {
        [Description("Select Action")]
        None,
        [Description("Set Cursor")]
        SetFocus,
        [Description("Set Value")]
        SetValue,
        [Description("Press Button")]
        PressButton
    }
}
