using System;

namespace PriraVik.Desktop.RateValidation.Models
{
    public class FSMSServer
    {
        public string IP { get; set; }
        public int Port { get; set; }

        public bool Default { get; set; }

        public FSMSServer()
        {
            IP = "127.0.0.1";
            Port = 2000;
            Default = false;
        }
        public FSMSServer(string IPAddress)
        {
            IP = IPAddress;
            Port = 2000;
            Default = false;
        }
        public FSMSServer(string IPAddress, int PortNumber)
        {
            IP = IPAddress;
            Port = PortNumber;
            Default = false;
        }
        /// <summary>
        /// The port text goes through Convert.ToInt16, so text that isn't a number throws
        /// FormatException and values above 32767 throw OverflowException.
        /// </summary>
        public FSMSServer(string IPAddress, string PortNumber)
        {
            IP = IPAddress;
            Port = Convert.ToInt16(PortNumber);
            Default = false;
        }
        public FSMSServer(string IPAddress, string PortNumber, bool DefaultSvr)
        {
            IP = IPAddress;
            Port = Convert.ToInt16(PortNumber);
            Default = DefaultSvr;
        }

        /// <summary>
        /// No constructor sets the timeouts, so both stay 0 until they are assigned.
        /// </summary>
        public int TimeoutInSeconds { get; set; }
        public int TimeoutInMilliSeconds { get; set; }

        public override string ToString()
        {
            return IP + ":" + Port.ToString();
        }
    }
}
