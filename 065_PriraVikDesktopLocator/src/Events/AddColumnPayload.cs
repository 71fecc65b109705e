/*
 * Plain data object carrying a column's header, binding path and position for AddBatchColumnEvent.
 */
using System;

namespace PriraVik.Desktop.Locator.Events
{
    public class AddColumnPayload
    {
        public string Header { get; set; }

        public string BindingPath { get; set; }

        public int Index { get; set; }
    }
}
