using System;
using System.IO.Ports;

namespace PriraVik.Scale.BusinessObjects.Driver.GenericCOM
{
    /// <summary>
    /// Sends a command to a scale on a serial port and returns its reply. Failures come back as
    /// text starting with "Error:" instead of exceptions.
    /// </summary>
    public class ComPortReader
    {
        private string _portName = "COM1";
        private int _baudRate = 9600;
        private int _dataBits = 8;
        private Parity _parity = Parity.None;
        private StopBits _stopBits = StopBits.One;
        private int _readTimeout = 10000;
        private int _writeTimeout = 10000;

        /// <summary>
        /// Timeouts in milliseconds.
        /// </summary>
        public void ChangeTimeouts(int readTimeout, int writeTimeout)
        {
            _readTimeout = readTimeout;
            _writeTimeout = writeTimeout;
        }

        public void ChangePortSettings(string portName, int baudRate, int dataBits, Parity parity, StopBits stopBits)
        {
            _portName = portName;
            _baudRate = baudRate;
            _dataBits = dataBits;
            _parity = parity;
            _stopBits = stopBits;
        }

        /// <summary>
        /// Opens the port, writes the command and reads one reply.
        /// </summary>
        public string Read(string stringToSend)
        {
            try
            {
                using (SerialPort port = new SerialPort(_portName, _baudRate, _parity, _dataBits, _stopBits))
                {
                    port.ReadTimeout = _readTimeout;
                    port.WriteTimeout = _writeTimeout;
                    port.Open();
                    port.DiscardInBuffer();
                    port.Write(stringToSend);

                    ScaleReply reply = new ScaleReply();
                    try
                    {
                        while (!reply.Add((char)port.ReadChar()))
                        {
                        }
                    }
                    catch (TimeoutException)
                    {
                        // A reply without an end mark is taken as it stands.
                    }

                    if (reply.IsEmpty)
                    {
                        return "Error: no reply on " + _portName + " within " + _readTimeout + " ms.";
                    }
                    return reply.Text;
                }
            }
            catch (Exception ex)
            {
                return "Error: " + ex.Message;
            }
        }
    }
}
