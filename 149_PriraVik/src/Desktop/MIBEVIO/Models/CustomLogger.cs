/*
 * Keeps log messages in memory as a list that callers can replace; its setter raises no change
 * event.
 */
using System.Collections.Generic;

namespace PriraVik.Desktop.MIBEVIO.Models
{
    public class CustomLogger : BaseModel
    {
        private List<string> _LogMessages;

        public CustomLogger()
        {
            // Starts empty, so readers see no null unless a caller assigns one.
            LogMessages = new List<string>(); 
        }

        public List<string> LogMessages
        {
            get { return _LogMessages; }
            set 
            { 
                _LogMessages = value; 
            }
        }      
    }
}
