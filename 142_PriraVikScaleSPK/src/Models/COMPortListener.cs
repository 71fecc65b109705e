using PriraVik.Client.Infrastructure.Services;
using System;
using System.IO.Ports;
using System.Text;

namespace PriraVik.Scale.SPK.Models
{
    /// <summary>
    /// a simple class to read data from a serialport. This can be used for any serial
    /// device, for example the Arduino. You have to know the name of the serial port.
    /// 
    /// The SerialListener uses an event to notify subscribers that data was received.
    /// This can be done using lambda and event technology.
    /// </summary>
    public class COMPortListener
    {
        public event DataParsed DataWasParsed;

        #region properties

        /// <summary>
        /// STX opens a message and ETX closes it; a chunk starting with STX clears the buffer, and
        /// one ending with ETX triggers parsing.
        /// </summary>
        private byte chrSTX = 0x02;
        private byte chrETX = 0x03;
        private SerialPort _portToListenOn;
        private bool _isListening;
        private string _data;

        public bool IsListening
        {
            get { return _isListening; }
            set { _isListening = value; }
        }

        public SerialPort PortToListenOn
        {
            get { return _portToListenOn; }
            set { _portToListenOn = value; }
        }

        #endregion // end properties

        public delegate void DataParsed(ScaleResults obj);

        #region Constructor

        public COMPortListener()
        {
        }

        #endregion // end constructor 

        #region COM Port Listener

        public void StartListening()
        {
            //Check if we are already listening
            if (_isListening) return;
            
            try
            {
                _portToListenOn.Open();
                _portToListenOn.DataReceived -= SerialDataReceivedEventHandler;
                _portToListenOn.DataReceived += SerialDataReceivedEventHandler;
                _isListening = true;
            }
            catch (Exception e)
            {
                _isListening = false;
                throw e;
            }
        }

        public void StopListening()
        {
            if (!IsListening) return;

            try
            {
                _portToListenOn.Close();
                _isListening = false;
            }
            catch (Exception e)
            {
                IsListening = false;
                throw e;
            }

            // The handler is detached only after a successful close; a failed close rethrows
            // before reaching here.
            _portToListenOn.DataReceived -= SerialDataReceivedEventHandler;
        }

        public void SetCOMPort(string comPortName, Int32 baudRate = 19200, int dataBits = 8, Parity parity = Parity.None,
            StopBits stopBits = StopBits.One)
        {
            // An empty name falls back to COM1; null is passed through unchanged.
            if (comPortName == "") comPortName = "COM1";

            // SerialPort takes parity before data bits, unlike this method's parameter order.
            _portToListenOn = new SerialPort(comPortName, baudRate, parity, dataBits, stopBits);
            _portToListenOn.DataReceived += SerialDataReceivedEventHandler;
        }

        private void SerialDataReceivedEventHandler(object sender, SerialDataReceivedEventArgs e)
        {
            // A message can arrive split across several events, so chunks accumulate in _data
            // until one ends with ETX.
            var buffer = _portToListenOn.BytesToRead; //Check how many bytes are waiting
            byte[] readBuffer = new byte[buffer];//Initialize An array of that length
            if (_portToListenOn.Read(readBuffer, 0, buffer) == 0) return; //Actually read them

            if (readBuffer[0] == chrSTX) _data = "";
            _data += Encoding.ASCII.GetString(readBuffer); //Convert it to ASCII
            // An ETX inside a chunk, rather than at its end, does not trigger parsing.
            if (readBuffer[readBuffer.Length-1] == chrETX)
            {
                // _data still holds the STX and ETX bytes as characters when it is parsed.
                PriraVik.Client.Infrastructure.Services.ScaleResults obj = SPKDataParser.Parse(_data);
                DataWasParsed(obj);
            }
        }
        
        #endregion // end code for HW com port
       
    }
}
