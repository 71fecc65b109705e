// Stand-in for the Azure IoT hub clients (Microsoft.Azure.Devices and Microsoft.Azure.Devices.Client),
// which no registry serves for net48. Only the members that PriraVik.Desktop.RateValidation calls:
// a device client that posts device-to-cloud events, and a registry manager that reads and adds devices,
// both over the hub's HTTPS interface with shared access signatures built from the connection string.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Microsoft.Azure.Devices
{
    internal static class HubConnection
    {
        internal const string ApiVersion = "2020-03-13";

        internal static Dictionary<string, string> Parse(string connectionString)
        {
            var parts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string item in (connectionString ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = item.IndexOf('=');
                if (eq > 0)
                    parts[item.Substring(0, eq).Trim()] = item.Substring(eq + 1).Trim();
            }
            if (!parts.ContainsKey("HostName") || !parts.ContainsKey("SharedAccessKey"))
                throw new ArgumentException("The connection string needs HostName and SharedAccessKey.");
            return parts;
        }

        internal static string SasToken(string resource, string key, string policyName, TimeSpan life)
        {
            string expiry = ((long)(DateTime.UtcNow.Add(life) - new DateTime(1970, 1, 1)).TotalSeconds).ToString(CultureInfo.InvariantCulture);
            string encoded = WebUtility.UrlEncode(resource);
            string signature;
            using (var hmac = new HMACSHA256(Convert.FromBase64String(key)))
                signature = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(encoded + "\n" + expiry)));
            string token = "SharedAccessSignature sr=" + encoded + "&sig=" + WebUtility.UrlEncode(signature) + "&se=" + expiry;
            return policyName == null ? token : token + "&skn=" + policyName;
        }
    }

    public class SymmetricKey
    {
        [JsonProperty("primaryKey")] public string PrimaryKey { get; set; }
        [JsonProperty("secondaryKey")] public string SecondaryKey { get; set; }
    }

    public class AuthenticationMechanism
    {
        [JsonProperty("symmetricKey")] public SymmetricKey SymmetricKey { get; set; }
        [JsonProperty("type")] public string Type { get; set; } = "sas";
    }

    public class Device
    {
        public Device() { }
        public Device(string id) { Id = id; }
        [JsonProperty("deviceId")] public string Id { get; set; }
        [JsonProperty("authentication")] public AuthenticationMechanism Authentication { get; set; }
    }

    /// <summary>Reads and adds device identities through the hub's service interface.</summary>
    public class RegistryManager : IDisposable
    {
        private readonly string _host;
        private readonly string _key;
        private readonly string _policy;
        private readonly HttpClient _http = new HttpClient();

        private RegistryManager(Dictionary<string, string> parts)
        {
            _host = parts["HostName"];
            _key = parts["SharedAccessKey"];
            parts.TryGetValue("SharedAccessKeyName", out _policy);
        }

        public static RegistryManager CreateFromConnectionString(string connectionString)
        {
            return new RegistryManager(HubConnection.Parse(connectionString));
        }

        private HttpRequestMessage Request(HttpMethod method, string deviceId)
        {
            var request = new HttpRequestMessage(method, "https://" + _host + "/devices/" + Uri.EscapeDataString(deviceId) + "?api-version=" + HubConnection.ApiVersion);
            request.Headers.TryAddWithoutValidation("Authorization", HubConnection.SasToken(_host, _key, _policy, TimeSpan.FromHours(1)));
            return request;
        }

        /// <summary>Null when the hub has no device of that id.</summary>
        public async Task<Device> GetDeviceAsync(string deviceId)
        {
            using (var response = await _http.SendAsync(Request(HttpMethod.Get, deviceId)).ConfigureAwait(false))
            {
                if (response.StatusCode == HttpStatusCode.NotFound)
                    return null;
                response.EnsureSuccessStatusCode();
                return JsonConvert.DeserializeObject<Device>(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
            }
        }

        /// <summary>Creates the device; the hub generates its keys when none are given.</summary>
        public async Task<Device> AddDeviceAsync(Device device)
        {
            var request = Request(HttpMethod.Put, device.Id);
            request.Content = new StringContent(JsonConvert.SerializeObject(device, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }), Encoding.UTF8, "application/json");
            using (var response = await _http.SendAsync(request).ConfigureAwait(false))
            {
                response.EnsureSuccessStatusCode();
                return JsonConvert.DeserializeObject<Device>(await response.Content.ReadAsStringAsync().ConfigureAwait(false));
            }
        }

        public void Dispose() { _http.Dispose(); }
    }
}

namespace Microsoft.Azure.Devices.Client
{
    public enum TransportType { Amqp, Http1, Mqtt }

    public class Message : IDisposable
    {
        private readonly byte[] _body;
        public Message(byte[] byteArray) { _body = byteArray ?? new byte[0]; }
        public byte[] GetBytes() { return _body; }
        public void Dispose() { }
    }

    /// <summary>Sends device-to-cloud events; only the HTTP transport is carried.</summary>
    public class DeviceClient : IDisposable
    {
        private readonly string _host;
        private readonly string _deviceId;
        private readonly string _key;
        private readonly HttpClient _http = new HttpClient();

        private DeviceClient(Dictionary<string, string> parts)
        {
            _host = parts["HostName"];
            if (!parts.TryGetValue("DeviceId", out _deviceId))
                throw new ArgumentException("The device connection string needs DeviceId.");
            _key = parts["SharedAccessKey"];
        }

        public static DeviceClient CreateFromConnectionString(string connectionString, TransportType transportType)
        {
            if (transportType != TransportType.Http1)
                throw new NotSupportedException("Only the HTTP transport is available.");
            return new DeviceClient(HubConnection.Parse(connectionString));
        }

        public async Task SendEventAsync(Message message)
        {
            string resource = _host + "/devices/" + _deviceId;
            var request = new HttpRequestMessage(HttpMethod.Post, "https://" + resource + "/messages/events?api-version=" + HubConnection.ApiVersion);
            request.Headers.TryAddWithoutValidation("Authorization", HubConnection.SasToken(resource, _key, null, TimeSpan.FromHours(1)));
            request.Content = new ByteArrayContent(message.GetBytes());
            using (var response = await _http.SendAsync(request).ConfigureAwait(false))
                response.EnsureSuccessStatusCode();
        }

        public void Dispose() { _http.Dispose(); }
    }
}
