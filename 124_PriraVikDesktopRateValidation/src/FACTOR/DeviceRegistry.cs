/*
 * Looks up or creates a device identity in an IoT Hub registry and reads that device's primary
 * symmetric key. RegisterDevice first tries GetDeviceAsync and falls back to AddDeviceAsync.
 * Errors from either call are written to the console rather than thrown, so the result is null
 * when both fail, and GetDeviceKey then yields a null key.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Azure.Devices;
using Microsoft.Azure.Devices.Client;

namespace PriraVik.Desktop.RateValidation.FACTOR
{
    class DeviceRegistry
    {

        private RegistryManager registryManager;

        public DeviceRegistry(string iotHubConnectionString)
        {
            registryManager = RegistryManager.CreateFromConnectionString(iotHubConnectionString);
        }

        public async Task<string> RegisterDeviceGetKey(string deviceName)
        {
            var device = await RegisterDevice(deviceName);
            return GetDeviceKey(device);
        }

        public async Task<Device> RegisterDevice(string deviceName)
        {
            Device device = null;
            try
            {
                device = await registryManager.GetDeviceAsync(deviceName);
                if (device != null)
                {
                    Console.WriteLine(device.Id);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            // This is also reached when the lookup threw, so a failed lookup still attempts to
            // create the device.
            if (device == null)
            {
                try
                {
                    device = await registryManager.AddDeviceAsync(new Device(deviceName));
                }
                catch (Exception e)
                {
                    Console.Write(e.Message);
                }
            }
            return device;
        }
        public string GetDeviceKey(Device device)
        {
            // The null-conditional chain returns null if the device, its authentication or its
            // symmetric key is missing.
            return device?.Authentication?.SymmetricKey?.PrimaryKey;
        }
    }
}
