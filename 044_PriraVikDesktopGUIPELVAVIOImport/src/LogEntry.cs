/*
 * Holds one import log line, a result and a message, with a text form of the result for display;
 * CollapsibleLogEntry adds a nested list of entries.
 */
using System;
using System.Resources;
using System.Collections.Generic;
using System.Windows.Controls;
using PriraVik.Desktop.GUI.PELVAVIO.Import.ViewModels;
using System.Windows;
using PriraVik.Desktop.GUI.PELVAVIO.Import.Models;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Input;
using PriraVik.Client.Infrastructure.Adapters.Database.DTO;
using PriraVik.BusinessObjects;
using Unity;


namespace PriraVik.Desktop.GUI.PELVAVIO.Import
{
    public class LogEntry : PropertyChangedBase
    {
        public LogEntry() { }

        public LogEntry(String message)
        {
            // A message-only entry counts as a success.
            this.Result = ImportResultType.Success;
            this.Message = message;
        }

        public ImportResultType Result { get; set; }

        public string ResultString
        {
            get
            {
                // Enum.GetName gives the member name, or null when Result holds a number that no
                // member defines.
                return Enum.GetName(typeof(ImportResultType), Result);
            }
        }

        public String Message { get; set; }
    }

    public class CollapsibleLogEntry: LogEntry
    {
        public List<LogEntry> Contents { get; set; }

    }
}
