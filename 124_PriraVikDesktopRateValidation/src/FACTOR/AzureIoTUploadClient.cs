/*
 * Wraps an Azure IoT Hub DeviceClient, built from a device connection string over HTTP, that sends
 * text as UTF-8 device events. Dispose releases the client once, and later calls do nothing.
 */
using System;

using System.Text;
using System.Threading.Tasks;
using Microsoft.Azure.Devices.Client;
using System.Net;

using TransportType = Microsoft.Azure.Devices.Client.TransportType;
namespace PriraVik.Desktop.RateValidation.FACTOR
{
    class AzureIoTUploadClient : IDisposable, IDirectMessenger
    {
        private Microsoft.Azure.Devices.Client.DeviceClient _device;

        public AzureIoTUploadClient(string connectionString)
        {
            // This sets the allowed protocols for the whole process, not just this client, and it
            // runs before the device client is created.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            _device = Microsoft.Azure.Devices.Client.DeviceClient.CreateFromConnectionString(connectionString, TransportType.Http1);
        }

        public Task SendMessageAsync(string data)
        {
            try
            {
                var msg = new Message(Encoding.UTF8.GetBytes(data));
                // The SDK task is returned unawaited, so a failed send only surfaces when the
                // caller awaits it. Only failures raised synchronously reach the catch. The method
                // needs to be called before Dispose, because Dispose clears _device.
                return _device.SendEventAsync(msg);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private bool IsDisposed
        {
            get;
            set;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool isDisposing)
        {
            try
            {
                if (IsDisposed || !isDisposing || _device == null)
                    return;
                _device.Dispose();
                _device = null;
            }
            finally
            {
                // This runs in finally, so the object counts as disposed even when the early
                // return is taken, for example when isDisposing is false.
                IsDisposed = true;
            }
        }
    }
}
