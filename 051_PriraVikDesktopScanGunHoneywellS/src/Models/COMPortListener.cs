using System;
using System.Text;
using System.IO.Ports;

namespace PriraVik.Desktop.ScanGun.Honeywell.SF61.Models
{
    /// <summary>
    /// Wraps one SerialPort and hands each batch of received text to DataWasParsed subscribers.
    /// </summary>
    public class COMPortListener
    {
        #region Events and delegates
        public delegate void DataParsed(String scanData);
        /// <summary>
        /// Raised from the SerialPort DataReceived callback, which runs on a worker thread rather
        /// than the UI thread, so UI subscribers must marshal back themselves.
        /// </summary>
        public event DataParsed DataWasParsed;
        #endregion // Events and delegates

        #region Member Variables
        private SerialPort _portToListenOn;
        private Boolean _isListening;

        private String _data;
        private byte chrSTX = 0x02;
        private byte chrETX = 0x03;
        #endregion // Member Variables

        #region Properties
        public Boolean IsListening
        {
            get { return _isListening; }
            set { _isListening = value; }
        }

        public SerialPort PortToListenOn
        {
            get { return _portToListenOn; }
            set { _portToListenOn = value; }
        }
        #endregion // Properties

        #region Methods

        ///////////////////////////////////////////////////////////////////////////////////////////////////////////
        //  This method opens the port to start listening.
        //////////////////////////////////////////////////////////////////////////////////////////////////////////
        public void StartListening()
        {
            //If we are already listening, then don't call this method again..
            if (_isListening) return;

            //Try to open the port we are supposed to listen on...
            try
            {
                //Make sure the data handler is attached once (it is taken back when listening stops)...
                _portToListenOn.DataReceived -= new SerialDataReceivedEventHandler(SerialDataReceivedEventHandler);
                _portToListenOn.DataReceived += new SerialDataReceivedEventHandler(SerialDataReceivedEventHandler);
                // Open throws if the port name does not exist or another process holds the port.
                // The catch below then leaves IsListening false.
                _portToListenOn.Open();
                _isListening = true;
            }
            catch (Exception ex)
            {
                _isListening = false;
                // The original exception is kept as InnerException, so callers still see its type.
                throw new Exception("Error starting barcode scanner port." + ex.Message, ex);
            }
        }

        //////////////////////////////////////////////////////////////////////////////////////////////////////////
        //  This method closes the port to stop listening.
        //////////////////////////////////////////////////////////////////////////////////////////////////////////
        public void StopListening()
        {
            //Check to see whether we are listening...
            if (!IsListening) return;

            //If we are listening, then try to close the port we are connected to...
            try
            {
                _portToListenOn.Close();
                _isListening = false;
            }
            catch (Exception ex)
            {
                IsListening = false;
                throw ex;
            }

            //Take back the delegate
            _portToListenOn.DataReceived -= new SerialDataReceivedEventHandler(SerialDataReceivedEventHandler);
        }

        /// <summary>
        /// Replaces the port object, so call it before StartListening. The defaults (19200 baud, 8
        /// data bits, no parity, one stop bit) match the ScanGunSettings defaults. An empty name
        /// becomes COM1.
        /// </summary>
        public void SetCOMPort(string comPortName, int baudRate = 19200, int dataBits = 8, Parity parity = System.IO.Ports.Parity.None, StopBits stopBits = System.IO.Ports.StopBits.One)
        {
            if (comPortName == "")
                comPortName = "COM1";

            // SerialPort's constructor takes parity before data bits, which is the reverse of this
            // method's parameter order.
            _portToListenOn = new SerialPort(comPortName, baudRate, parity, dataBits, stopBits);
            // StartListening removes one copy of this handler and adds one back, so after the
            // first start it is still attached exactly once.
            _portToListenOn.DataReceived += new SerialDataReceivedEventHandler(SerialDataReceivedEventHandler);
        }

        /// <summary>
        /// DataReceived method is called when data is received through a serial port.
        /// At start up, SerialPort is asssigned its data received method.
        /// </summary>
        private void SerialDataReceivedEventHandler(object sender, SerialDataReceivedEventArgs e)
        {
            //Store how many bytes were read in this function...
            int readBytes = _portToListenOn.BytesToRead;

            // Initialize a buffer to hold the received data... 
            byte[] buffer = new byte[readBytes];

            //Read what is in the serial port...
            int bytesRead = _portToListenOn.Read(buffer, 0, readBytes);

            //If no bytes were read, exit
            if (bytesRead == 0) return;

            //Convert the bytes to ascii...
            String readData = (ASCIIEncoding.ASCII.GetString(buffer));

            // Subscribers get raw chunks: a scan can arrive split across several calls, or several
            // scans can arrive in one. ASCII decoding turns bytes above 0x7F into '?'. The handler
            // is copied to a local so an unsubscribe on another thread cannot null it between the
            // check and the call.
            DataParsed handler = DataWasParsed;
            if (handler != null)
                handler(readData);
        }
        #endregion // Methods
    }
}
