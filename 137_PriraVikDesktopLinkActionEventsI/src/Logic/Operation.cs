/*
 * Two comparison choices, each labelled for display by a Description attribute.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.Link.ActionEvents.IO.Logic
{
    public enum Operation
    {
        [Description( "<   (Less Than)" )]       LessThan,

        [Description( ">   (Greater Than)" )]    GreaterThan

    }
}
