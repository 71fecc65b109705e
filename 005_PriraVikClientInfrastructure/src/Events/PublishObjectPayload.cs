/*
 * Payload that addresses an arbitrary object to a module and one of its screens by name; both
 * names start empty and the object starts null.
 */
using Microsoft.Practices.Prism.Events;
using System.Windows;

namespace PriraVik.Client.Infrastructure.Events
{
    public class PublishObjectPayload
    {
        public string ModuleName { get; set; }
        public string ModuleScreen { get; set; }
        public object ObjectToSend { get; set; }

        public PublishObjectPayload()
        {
            ModuleName = "";
            ModuleScreen = "";
            ObjectToSend = null;
        }
    }
}
