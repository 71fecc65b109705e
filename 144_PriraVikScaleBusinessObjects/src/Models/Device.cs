/*
 * Holds the connection settings for one scale, covering both USB and serial links. Initialize sets
 * ScaleType and Type. For a USB device it only sets PortType to USB. For a serial device of type
 * Toledo it fills in serial defaults, and for other scale types it leaves them as they were.
 * PortName is derived from PortType, and WriteBuffer substitutes "W" when it is empty. The
 * parameterless constructor does no initialization.
 */
using System;
using PriraVik.Scale.BusinessObjects.Enums;

namespace PriraVik.Scale.BusinessObjects.Models
{
    public class Device
    {
        #region Class Members

        private DeviceStatus _status;
        private DeviceType _deviceType;
        private ScaleType _scaleType;
        private PortType _portType;
        private int _deviceID;
        private string _deviceString;
        private int _hidHandle;
        private string _venderID;
        private string _productID;
        private string _versionNumber;
        private int _ptr2ParsedData;
        private ParityType _parity;
        private int _baudRate;
        private StopBitsType _stopBits;
        private int _readTimeout;
        private int _writeTimeout;
        private int _bytesToRead;
        private int _dataBits;
        private ProtocolType _protocol;
        #endregion

        #region Properties

        public PortType PortType
        {
            get
            {
                return _portType;
            }
            set
            {
                _portType = value;

            }
        }

        public ScaleType ScaleType
        {
            get
            {
                return _scaleType;
            }
            set
            {
                _scaleType = value;

            }
        }

        public DeviceType Type
        {
            get
            {
                return _deviceType;
            }
            set
            {
                _deviceType = value;

            }
        }

        public DeviceStatus Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }

        public string DeviceString
        {
            get
            {
                return _deviceString;
            }
            set
            {
                _deviceString = value;
            }
        }

        public int DeviceID
        {
            get
            {
                return _deviceID;
            }
            set
            {
                _deviceID = value;
            }
        }

        public int Ptr2ParsedData
        {
            get
            {
                return _ptr2ParsedData;
            }
            set
            {
                _ptr2ParsedData = value;
            }
        }

        public string VersionNumber
        {
            get
            {
                return _versionNumber;
            }
            set
            {
                _versionNumber = value;
            }
        }

        public string ProductID
        {
            get
            {
                return _productID;
            }
            set
            {
                _productID = value;
            }
        }

        public string VendorID
        {
            get
            {
                return _venderID;
            }
            set
            {
                _venderID = value;
            }
        }

        public int HIDHandle
        {
            get
            {
                return _hidHandle;
            }
            set
            {
                _hidHandle = value;
            }
        }

        #region Serial Port Specific Properties

        public int DataBits
        {
            get
            {
                return _dataBits;
            }
            set
            {
                _dataBits = value;
            }
        }

        public int BytesToRead
        {
            get
            {
                return _bytesToRead;
            }
            set
            {
                _bytesToRead = value;
            }
        }

        public string WriteBuffer
        {
            get
            {

                // Only String.Empty is replaced, so a null value is returned as null. The
                // replacement is stored, which means a read can change the field. Assigning ""
                // makes the next read return "W".
                if (_writeBuffer == String.Empty)
                {
                    _writeBuffer = "W";
                }
                return _writeBuffer;
            }
            set
            {
                _writeBuffer = value;
            }
        }

        public int WriteTimeout
        {
            get
            {
                return _writeTimeout;
            }
            set
            {
                _writeTimeout = value;
            }
        }

        public int ReadTimeout
        {
            get
            {
                return _readTimeout;
            }
            set
            {
                _readTimeout = value;
            }
        }

        public StopBitsType DeviceStopBits
        {
            get
            {
                return _stopBits;
            }
            set
            {
                _stopBits = value;
            }
        }

        public ProtocolType Protocol
        {
            get
            {
                return _protocol;
            }
            set
            {
                _protocol = value;
            }
        }

        public int BaudRate
        {
            get
            {
                return _baudRate;
            }
            set
            {
                _baudRate = value;
            }
        }

        public ParityType Parity
        {
            get
            {
                return _parity;
            }
            set
            {
                _parity = value;
            }
        }

        /// <summary>
        /// Read-only text form of PortType, so PortType.USB gives "USB". It follows any later
        /// change to PortType.
        /// </summary>
        public string PortName
        {
            get
            {
                return PortType.ToString();
            }
        }

        /// <summary>
        /// Starts as String.Empty, so reading WriteBuffer before any assignment yields "W".
        /// </summary>
        private string _writeBuffer = String.Empty;

        #endregion

        #endregion

        /// <summary>
        /// Always uses Toledo as the scale type. For a serial device this applies the Toledo serial
        /// defaults.
        /// </summary>
        public Device(DeviceType deviceType)
        {
            Initialize(deviceType, ScaleType.Toledo);

        }

        /// <summary>
        /// Initialize can be called again on an existing instance. It overwrites ScaleType and
        /// Type, but the USB path does not clear serial settings left by an earlier serial
        /// initialization.
        /// </summary>
        public void Initialize(DeviceType deviceType, ScaleType scaleType)
        {
            ScaleType = scaleType;
            Type = deviceType;

            // USB devices return here, so none of the serial defaults below are applied.
            if (deviceType == DeviceType.USB)
            {
                PortType = PortType.USB;
                return;
            }

            // Default values for a serial port device.
            switch (scaleType)
            {
                // Toledo is the only case. Any other ScaleType leaves the serial properties
                // unchanged, for example zero on a freshly created instance.
                case ScaleType.Toledo:
                    Parity = ParityType.None;
                    BaudRate = 1200;
                    DeviceStopBits = StopBitsType.One;
                    DataBits = 8;
                    ReadTimeout = 500;
                    WriteTimeout = 500;
                    // This value is non-empty, so the getter's "W" substitution does not apply
                    // after this assignment.
                    WriteBuffer = "W/r";
                    BytesToRead = 30;
                    Protocol = ProtocolType.Protocol1;
                    break;
            }

        }

        public Device(DeviceType deviceType, ScaleType scaleType)
        {
            Initialize(deviceType, scaleType);

        }

        /// <summary>
        /// Initialize is skipped here. Type and ScaleType keep their enum defaults (value 0), and
        /// PortType is not set to USB.
        /// </summary>
        public Device()
        {

        }


    }
}
