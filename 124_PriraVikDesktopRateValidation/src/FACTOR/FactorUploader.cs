/*
 * Provisions an IoT Hub device and hands out a messenger for sending to it.
 * FactorUploader.RegisterDevice builds a DeviceProvisionHandler from a RegistrationConfiguration.
 * The handler uses DeviceRegistry to get or create the device, keeps the device's primary key, and
 * composes a device connection string from the host name, device ID and key. That string can then
 * be passed to GetMessengerForManualUpload, which creates an AzureIoTUploadClient. DisposeNew
 * disposes the latest messenger and must only be called after one has been created.
 */
using System;
using System.Threading.Tasks;
using System.Net;

namespace PriraVik.Desktop.RateValidation.FACTOR
{
    public class RegistrationConfiguration
    {
        public string IotHubConnectionString { get; set; }
        public string DeviceID { get; set; }
        public string HostName { get; set; }
    }

    public class DeviceRegistration
    {
        public string DeviceId { get; set; }
        public string ConnectionString { get; set; }
    }

    class DeviceProvisionHandler
    {
        private string _registrationConnectionString;
        private string _deviceConnectionString;
        private ILogger _logger;

        public string DeviceId { get; protected set; }
        public string HostName { get; protected set; }
        public string AccessKey { get; protected set; }
        public string DeviceConnectionString
        {
            get
            {
                // The string is built and cached only once all three parts are non-empty. For
                // example, HostName "hub", DeviceId "d1" and AccessKey "k" give
                // "HostName=hub;DeviceId=d1;SharedAccessKey=k". While any part is still empty, the
                // getter returns the cached value, which starts as null.
                if (String.IsNullOrEmpty(_deviceConnectionString) && !String.IsNullOrEmpty(AccessKey) && !String.IsNullOrEmpty(HostName) && !String.IsNullOrEmpty(DeviceId))
                {
                    _deviceConnectionString = "HostName=" + HostName + ";DeviceId=" + DeviceId + ";SharedAccessKey=" + AccessKey;
                }
                return _deviceConnectionString;
            }
        }

        public DeviceProvisionHandler(string iotHubConnectionString, string deviceId, string hostName) : this(iotHubConnectionString, deviceId, hostName, null) { }

        public DeviceProvisionHandler(string iotHubConnectionString, string deviceId, string hostName, ILogger logger)
        {
            _logger = logger;
            _registrationConnectionString = iotHubConnectionString;
            // A null deviceId gets a generated ID, but an empty string is kept as it is.
            DeviceId = deviceId ?? GenerateDeviceId();
            HostName = hostName;
        }

        private string GenerateDeviceId()
        {
            // ASCII chars ONLY, no special characters. Max length 128.
            var guid = Guid.NewGuid().ToString("N");
            // With format "N" the Guid string is 32 hex digits, so every character passes the
            // letter-or-digit filter and the 128 cap is never reached. The result is those 32
            // characters.
            if (null != guid)
            {
                var maxLength = 128;
                var validChars = new System.Text.StringBuilder(guid.Length);
                foreach (char c in guid.ToCharArray())
                {
                    if (Char.IsLetterOrDigit(c))
                        validChars.Append(c);
                    if (validChars.Length >= maxLength)
                        break;
                }
                return validChars.ToString();
            }
            else
                return guid;
        }

        public async Task<string> ProvisionDevice()
        {
            // The cache is filled only by reading DeviceConnectionString, so a repeat call after a
            // success returns the same string without contacting the registry.
            if (!String.IsNullOrEmpty(_deviceConnectionString))
            {
                return _deviceConnectionString;
            }
            try
            {
                var reg = new DeviceRegistry(_registrationConnectionString);
                // AccessKey is null when both the registry lookup and the creation failed, and
                // DeviceConnectionString then returns null rather than throwing. DeviceRegistry
                // swallows lookup and creation errors, so this catch mainly sees failures raised
                // outside those calls, such as in creating the registry manager.
                AccessKey = await reg.RegisterDeviceGetKey(DeviceId).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                // Log error and throw an exception to let caller know it failed too
                _logger?.LogError("Unable to provision device with IOT Hub: " + e.Message);
                throw;
            }

            return DeviceConnectionString;

        }
    }

    public class FactorUploader
    {
        private ILogger _logger;

        private IDirectMessenger _direct;

        public FactorUploader() : this(null) { }

        public FactorUploader(ILogger logger)
        {
            // Sets the allowed protocols process-wide, the same as AzureIoTUploadClient does.
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            // A null logger is replaced with a NoOpLogger, so later calls do not need a null
            // check.
            _logger = logger ?? new NoOpLogger();
        }

        public async Task<DeviceRegistration> RegisterDevice(RegistrationConfiguration config)
        {
            var provisioner = new DeviceProvisionHandler(config.IotHubConnectionString, config.DeviceID, config.HostName, _logger);
            var connectionString = await provisioner.ProvisionDevice().ConfigureAwait(false);
            // DeviceId comes from the handler, so a generated ID is returned when config.DeviceID
            // was null.
            return new DeviceRegistration() { DeviceId = provisioner.DeviceId, ConnectionString = connectionString };
        }

        public IDirectMessenger GetMessengerForManualUpload(string connectionString)
        {
            // Each call replaces _direct, and an earlier messenger is not disposed here.
            _direct = new AzureIoTUploadClient(connectionString);
            return _direct;
        }

        public void DisposeNew()
        {
            // Disposes only the most recent messenger, and requires GetMessengerForManualUpload to
            // have run first.
            _direct.Dispose();
        }
    }
}
