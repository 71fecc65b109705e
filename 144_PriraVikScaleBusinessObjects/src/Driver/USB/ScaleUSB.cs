/*
 * Wraps one USB scale chosen by hexadecimal vendor and product ID. The constructor enumerates
 * matching devices, keeps the first and opens it if it is connected. ReadScale reads one report,
 * decodes its status byte into ScaleStatus and, when the reading is stable, decodes a weight and
 * sets ScaleWeightType. ReadScaleData wraps a ReadScale result in ScaleEventArgs, and the
 * protected On... hooks raise the three events. The constructor swallows every failure, so
 * scaleDevice can remain null. A later ReadScale call then sets Fault and returns -1.0.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PriraVik.Scale.BusinessObjects.Enums;
using PriraVik.Scale.BusinessObjects.Models;

namespace PriraVik.Scale.BusinessObjects.Driver.USB
{

    public class ScaleUSB
    {
        #region Members

        // Scale Device.

        private USBDevice scaleDevice;


        // Hex Vendor ID.

        private string hexVendorID;

        // Hex Product ID.

        private string hexProductID;

        // Collection of scale USB devices that matches the given VendorID and ProductID.

        private List<USBDevice> usbDevices;

        #endregion

        #region Properties

        // Current status of the scale.

        public DeviceStatus ScaleStatus
        {
            get;
            set;
        }

        // Current weight type.

        public WeightType ScaleWeightType
        {
            get;
            set;
        }

        // Scale Device.

        public USBDevice ScaleDevice
        {
            get
            {
                return scaleDevice;
            }
        }

        // Hex Vendor ID.

        public string HexVendorID
        {
            get
            {
                return hexVendorID;
            }
        }

        // Hex Product ID.

        public string HexProductID
        {
            get
            {
                return hexProductID;
            }
        }

        #endregion

        #region Events

        // Defines a delegate that contains all the event handler calls.

        public event EventHandler<ScaleEventArgs> WeightReceived;

        // Defines a delegate that contains all the event calls to be used by a device monitor.

        public event EventHandler<ScaleEventArgs> ScaleError;

        // Define an event handler to handle changes to weight type

        public event EventHandler<ScaleEventArgs> WeightTypeChanged;


        #endregion

        #region Constructor

        public ScaleUSB(string VendorID, string ProductID)
        {
            try
            {
                hexVendorID = VendorID;
                hexProductID = ProductID;

                // Both IDs are parsed as hexadecimal text, so "1A" becomes 26. Text that is not
                // hexadecimal throws FormatException, and the empty catch absorbs it.
                usbDevices =
                    USBDevices.Enumerate(
                        int.Parse(hexVendorID, NumberStyles.HexNumber),
                        new[] { int.Parse(hexProductID, NumberStyles.HexNumber) }).ToList();
                // Only the first match is used. With no match this index throws before assignment,
                // so scaleDevice stays null.
                scaleDevice = usbDevices[0];

                if (scaleDevice.IsConnected)
                {
                    scaleDevice.OpenDevice();
                    var scaleStatus = scaleDevice.Read(0).Status;
                }
            }
            catch
            {
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns the weight only when the status is stable. Every other status code returns 0.0,
        /// and any exception returns -1.0. A closed device is reopened before reading, so this
        /// method can be called repeatedly without a separate open step.
        /// </summary>
        public double ReadScale()
        {
            try
            {
                double weight = 0.0;

                if (!scaleDevice.IsOpen)
                {
                    scaleDevice.OpenDevice();
                }
                var scaleData = scaleDevice.Read();

                // Data[1] is the status byte. Codes 0x01 to 0x08 map to DeviceStatus values, and
                // any unlisted code is treated as Fault.
                switch (scaleData.Data[1])
                {
                    case 0x01:
                        {
                            ScaleStatus = DeviceStatus.Fault;
                            break;
                        }
                    case 0x02:
                        {
                            ScaleStatus = DeviceStatus.StableAtZero;
                            break;
                        }
                    case 0x03:
                        {
                            ScaleStatus = DeviceStatus.UnStable;
                            break;
                        }
                    case 0x04:
                        {
                            ScaleStatus = DeviceStatus.Stable;
                            // The weight is a 16-bit little-endian value built from Data[4] (low
                            // byte) and Data[5] (high byte), then divided by 100. For example,
                            // Data[4]=0x10 and Data[5]=0x27 give 16 + 9984 = 10000, which becomes
                            // 100.0.
                            weight = scaleData.Data[4] | (scaleData.Data[5] << 8);
                            weight = weight / 100.0;

                            // Data[2] selects the unit. 0x03 gives KG and every other value gives
                            // LB. The unit is updated only in this stable branch.
                            if (scaleData.Data[2] == 0x03)
                            {
                                ScaleWeightType = WeightType.KG;
                            }
                            else
                            {
                                ScaleWeightType = WeightType.LB;
                            }
                            break;
                        }
                    case 0x06:
                        {
                            ScaleStatus = DeviceStatus.OverLimit;
                            break;
                        }
                    case 0x05:
                        {
                            ScaleStatus = DeviceStatus.UnderZero;
                            break;
                        }
                    case 0x07:
                        {
                            ScaleStatus = DeviceStatus.RequiresReCalibration;
                            break;
                        }
                    case 0x08:
                        {
                            ScaleStatus = DeviceStatus.RequiresReZero;
                            break;
                        }
                    default:
                        {
                            ScaleStatus = DeviceStatus.Fault;
                            break;
                        }
                }
                return weight;
            }
            catch
            {
                // Covers a null device, a failure to open, and a report too short for the indexes
                // used above.
                ScaleStatus = DeviceStatus.Fault;
                return -1.0;
            }
        }

        #endregion

        #region Parsers

        /// <summary>
        /// The weight comes from ReadScale. WeightType and DeviceStatus are filled from the local
        /// defaults LB and Unknown, not from the ScaleWeightType and ScaleStatus that ReadScale has
        /// just set. Device type and scale type are fixed to USB and Toledo.
        /// </summary>
        private ScaleEventArgs ReadScaleData()
        {
            ScaleEventArgs scaleEventArgs = new ScaleEventArgs();
            double weight;
            var weightType = WeightType.LB;
            var status = DeviceStatus.Unknown;
            weight = ReadScale();

            scaleEventArgs.Weight = weight;
            scaleEventArgs.WeightType = weightType;
            scaleEventArgs.DeviceStatus = status;

            scaleEventArgs.CurrentDeviceType = DeviceType.USB;
            scaleEventArgs.CurrentScaleType = ScaleType.Toledo;
            return scaleEventArgs;
        }

        #endregion

        #region Event Hooks


        /// <summary>
        /// Each hook raises its event only when at least one handler is attached, and it passes
        /// this instance as the sender.
        /// </summary>
        protected virtual void OnWeightReceived(ScaleEventArgs eventArgs)
        {
            // Used ?. for efficient invoking.
            WeightReceived?.Invoke(this, eventArgs);
        }

        protected virtual void OnWeightTypeChanged(ScaleEventArgs eventArgs)
        {
            // Used ?. for efficient invoking.
            WeightTypeChanged?.Invoke(this, eventArgs);
        }

        protected virtual void OnScaleError(ScaleEventArgs scaleEventArgs)
        {
            // Used ?. for efficient invoking.
            ScaleError?.Invoke(this, scaleEventArgs);
        }

        #endregion

    }
}
