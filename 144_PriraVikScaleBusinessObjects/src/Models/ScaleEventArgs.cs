/*
 * Event data for one scale reading or failure. It carries weight, unit, device status, device and
 * scale type, the related Device and an optional exception. The parameterless constructor leaves
 * every value at its default, so Weight is 0.0 and every reference is null. The two message
 * constructors record an exception and set DeviceStatus to Exception. They leave the weight and
 * types at their defaults.
 */
using PriraVik.Scale.BusinessObjects.Enums;
using System;

namespace PriraVik.Scale.BusinessObjects.Models
{
    public class ScaleEventArgs : EventArgs
    {
        #region Members
        private double _weight;

        private WeightType _weightType;

        private DeviceStatus _deviceStatus;

        private DeviceType _deviceType;

        private ScaleType _scaleType;

        private Exception _exception;

        private Device _device;


        #endregion

        #region Properties

        /// <summary>
        /// No constructor sets this, so it stays null unless a caller assigns it.
        /// </summary>
        public Device CurrentDevice
        {
            get
            {
                return _device;
            }
            set
            {
                _device = value;
            }
        }

        public DeviceStatus DeviceStatus
        {
            get
            {
                return _deviceStatus;
            }
            set
            {
                _deviceStatus = value;
            }
        }

        public WeightType WeightType
        {
            get
            {
                return _weightType;
            }
            set
            {
                _weightType = value;
            }
        }
        public double Weight
        {
            get
            {
                return _weight;
            }
            set
            {
                _weight = value;
            }
        }
        public ScaleType CurrentScaleType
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

        public DeviceType CurrentDeviceType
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

        public Exception ScaleException
        {
            get
            {
                return _exception;
            }
            set
            {
                _exception = value;
            }
        }
        #endregion

        #region Constructors

        public ScaleEventArgs()
        {

        }

        /// <summary>
        /// The stored exception is a new plain Exception, not a ScaleException. Handlers must
        /// therefore inspect its message rather than its type.
        /// </summary>
        public ScaleEventArgs(string message)
        {
            this.ScaleException = new Exception(message);
            this.DeviceStatus = DeviceStatus.Exception;
        }

        /// <summary>
        /// The passed exception becomes the InnerException of the new Exception, and the message is
        /// placed on the outer one.
        /// </summary>
        public ScaleEventArgs(string message, Exception ex)
        {
            this.ScaleException = new Exception(message, ex);
            this.DeviceStatus = DeviceStatus.Exception;
        }
        #endregion
    }
}
