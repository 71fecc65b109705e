/*
 * Writes messages to the Windows event log under a fixed source and registers that source on
 * demand. It swallows every failure, so logging never throws to the caller.
 */
using System;
using System.Diagnostics;

namespace PriraVik.Label.PaperLabel
{
    public static class Logging
    {
        static string _LogName = "PriraVikPickticketLogLog";
        static string _LogSource = "PriraVikPickTicketPrinter";


        public const int Category_Save = 0x01;
        public const int Category_Print = 0x02;
        public const int Category_Unknown = 0x00;

        public const int EventID_Integration = 0x01;
        public const int EventID_Designer = 0x02;
        public const int EventID_Unknown = 0x00;



        /// <summary>
        /// Registering a source needs administrator rights. The exception that follows without them
        /// is caught and reported as false.
        /// </summary>
        public static bool CreateSource()
        {
            try
            {
                if (!EventLog.SourceExists(_LogSource))
                {
                    EventLog.CreateEventSource(_LogSource, _LogName);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static void WriteLog(string strMessage, LogType t = LogType.Information, short category = 0, short eventId = 0)
        {
            // Null or whitespace-only messages are dropped without writing anything.
            if (strMessage == null)
            {
                return;
            }
            if (strMessage.Trim() == "")
            {
                return;
            }
            try
            {
                CreateSource();

                EventLogEntryType kind = EventLogEntryType.Error; ;
                // Unknown LogType values are logged as Information.
                switch (t)
                {
                    case LogType.Error:
                        kind = EventLogEntryType.Error;
                        break;
                    case LogType.Information:
                        kind = EventLogEntryType.Information;
                        break;
                    case LogType.Warning:
                        kind = EventLogEntryType.Warning;
                        break;
                    default:
                        kind = EventLogEntryType.Information;
                        break;
                }
                EventLog.WriteEntry(_LogSource, strMessage, kind, eventId, category);

            }
            catch (Exception e)
            {
                // Falls back to a second source name, writing the failure text there. If that
                // write also fails, the error is dropped.
                try
                {
                    EventLog.WriteEntry("Priravik PickTicket ERROR", "Write Log Error: " + e.Message.ToString());
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
