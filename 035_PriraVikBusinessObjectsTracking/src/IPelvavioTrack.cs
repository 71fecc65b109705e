using System.Collections.Generic;
using PriraVik.BusinessObjects.Tracking.PELVAVIO.Response;
using PriraVik.BusinessObjects.Tracking.PELVAVIO;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Settings;
using System.Xml.Serialization;
namespace PriraVik.BusinessObjects.Tracking
{
    public interface IPelvavioTrack
    {
        /// <summary>
        /// May return several TrackResponse objects for one request, so callers should read every
        /// item.
        /// </summary>
        List<PELVAVIO.Response.TrackResponse> PelvavioTrack(PELVAVIO.TrackRequest request, IUnityContainer container, ILogger logger, IEventAggregator eventaggregator, WSSettings wsSettings, string JobGUID = "");

        /// <summary>
        /// Sets the user name that the PelvavioTrack call relies on; call this and SetPassword before
        /// tracking.
        /// </summary>
        void SetUserName(string userName);

        void SetPassword(string password);

        /// <summary>
        /// Generic over T, yet it takes obj as object, so T and the object's actual type should
        /// agree.
        /// </summary>
        string SerializeObject<T>(object obj);

    }
}
