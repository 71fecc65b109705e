using System;
using System.IO;
using System.Text;
using System.ServiceModel;
using System.ServiceModel.Dispatcher;

namespace PriraVik.Rating.WebServices
{
    /// <summary>
    /// Client Message Inspector is the InspectorBehavior for the SoapExtension Which Captures the Data Request and Result from the ClientSide.
    ///<para>The reply Xml is rewritten so that the RateReply and ProcessShipmentReply elements carry their namespace.</para> 
    /// </summary>
    public class ClientInspector : IClientMessageInspector
    {
        /// <summary>
        /// Implement the AfterReceiveReply Method
        /// </summary>
        /// <param name="reply"></param>
        /// <param name="correlationState"></param>
        public void AfterReceiveReply(ref System.ServiceModel.Channels.Message reply, object correlationState)
        {

            string ReplayString = "";
            System.ServiceModel.Channels.Message newMessage = null;



            MemoryStream ms = new MemoryStream();
            System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(ms);
            // A WCF message can be read only once, so the original reply is consumed here and must
            // be replaced by a new message before returning.
            reply.WriteMessage(writer);
            writer.Flush();
            writer.Close();
            writer.Dispose();

            ReplayString = Encoding.UTF8.GetString(ms.ToArray());
            // Replace matches only the exact empty-attribute start tag; a prefixed or attributed
            // RateReply element is left as it was, and an element already carrying a namespace is
            // not touched.
            ReplayString = ReplayString.Replace("<RateReply>", "<RateReply xmlns=\"http://priravik.com/ws/rate/v19\">");
            ReplayString = ReplayString.Replace("<ProcessShipmentReply>", "<ProcessShipmentReply xmlns=\"http://priravik.com/ws/ship/v18\">");
            ms.Dispose();
            ms = null;
            ms = new MemoryStream(Encoding.UTF8.GetBytes(ReplayString));

            // The rebuilt message gets no size limit from int.MaxValue headers and maximum reader
            // quotas, so a large reply is not rejected by the reader quotas.
            newMessage = System.ServiceModel.Channels.Message.CreateMessage(System.Xml.XmlDictionaryReader.CreateTextReader(ms, System.Xml.XmlDictionaryReaderQuotas.Max), int.MaxValue, reply.Version);

            //Copy the Properties from olde to new.
            newMessage.Properties.CopyProperties(reply.Properties);
            // Swapping the ref parameter is what hands the repaired message on to the client
            // proxy; without it the consumed original would be deserialized.
            reply = newMessage;
        }

        /// <summary>
        /// Implement the BeforeSendRequest Method
        /// </summary>
        /// <param name="request"></param>
        /// <param name="channel"></param>
        /// <returns></returns>
        public object BeforeSendRequest(ref System.ServiceModel.Channels.Message request, IClientChannel channel)
        {
            // Returning null means AfterReceiveReply gets a null correlationState, which it does
            // not use.
            Console.WriteLine("IClientMessageInspector.BeforeSendRequest called.");
            return null;
        }
    }
}
