namespace PriraVik.Shipping.LormeVik
{
    /// <summary>
    /// The FSMS server a socket connects to: address, port and connect timeout. Ship fills it
    /// from the sender's stored PriraVik.BusinessObjects.FSMSServer (the same shape as the copy
    /// in 124's Models).
    /// </summary>
    public class FSMSServer
    {
        public string IP { get; set; }
        public int Port { get; set; }
        public bool Default { get; set; }
        public int TimeoutInSeconds { get; set; }
        public int TimeoutInMilliSeconds { get; set; }

        public FSMSServer()
        {
            IP = "";
            Port = 2000;
            Default = false;
        }

        public override string ToString()
        {
            return IP + ":" + Port.ToString();
        }
    }
}
