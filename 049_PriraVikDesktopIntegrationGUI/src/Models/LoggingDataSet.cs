// The record of one object lookup that the engine fills while it
// maps a data source to objects (GetObjects) and publishes to the Link log screen
// (PublishObjectLogging, LinkLoggingViewModel.ObjectLogs).
using System;
using System.Collections.Generic;
using System.Data;

namespace PriraVik.Desktop.Integration.GUI.Models
{
    public class LoggingDataSet
    {
        public LoggingDataSet()
        {
            Name = "";
            Log = "";
            MappedObjects = new List<MappedObject>();
        }

        /// <summary>The mapping and integration names the lookup ran under.</summary>
        public string Name { get; set; }

        /// <summary>The steps taken, one time-stamped line each.</summary>
        public string Log { get; set; }

        /// <summary>The rows the data source returned.</summary>
        public DataTable Table { get; set; }

        /// <summary>Each object mapped, with its mapping trace.</summary>
        public List<MappedObject> MappedObjects { get; set; }

        public void AddLog(string message)
        {
            Log += DateTime.Now.ToString("HH:mm:ss fff") + "  " + message + Environment.NewLine;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// An object mapped from a data source row, with the mapping trace (DAT) of each field.
    /// </summary>
    public class MappedObject
    {
        public DataTable DAT { get; set; }
        public object Object { get; set; }
        public int Index { get; set; }
    }
}
