/*
 * Empty serializable type that TimeLogicItem reports as its EditingType.
 */
using System;
using PriraVik.DataHelper;

namespace PriraVik.Desktop.Link.ActionsEvents.Time.Models
{
    [Serializable]
    public class TimeItem
    {
    }
}
