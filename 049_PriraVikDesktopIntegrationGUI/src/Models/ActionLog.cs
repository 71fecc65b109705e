/*
 * Holds one log entry: a title and a keyed bag of values, stamped with the local clock time when
 * the entry is constructed.
 */
using System;
using System.Collections.Generic;

namespace PriraVik.Desktop.Integration.GUI.Models
{
    public class ActionLog
    {
        public String Time { get; set; }
        public String Title { get; set; }
        public Dictionary<String, Object> Data { get; set; }

        public ActionLog()
        {
            Time = DateTime.Now.ToString("HH:mm:ss fffff");
            Title = "";
            Data = new Dictionary<string, object>();
        }
    }
}
