/*
 * Checks that an FSMS server answers: it sends a fixed test transaction, parses the reply and
 * reports the reply's field 1000 as the server version together with the address and port.
 */
using System;
using System.Net.Sockets;


namespace PriraVik.Desktop.Databases.Models
{
    public static class TestServer
    {

        public static string Test(PriraVik.BusinessObjects.FSMSServer activeFSMS)
        {
            try
            {
                string transIn = "0,\"050\"1,\"test fxrs server\"1989,\"04\"99,\"\"";

                SocketServer sock = new SocketServer(activeFSMS);

                string transOut = sock.SendTransaction(transIn);

                FSMSTransaction messOut = new FSMSTransaction(transOut);

                FSMSField field = messOut.getField(1000, 0);

                if (field != null && field.Value != null && field.Value != "")
                {
                    return "A server was found on version " + field.Value + " at " + activeFSMS.Address + ":" + activeFSMS.Port.ToString();
                }
                
            }
            catch (Exception ex)
            {
                // Connection, read and parse failures all come back as text starting with Error:,
                // so Test does not throw; a reply lacking field 1000 gives an empty string.
                return "Error: " + ex.Message;

            }

            return "";
        }
    }
}
