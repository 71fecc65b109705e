/*
 * Declares three Prism events, for opening, closing and activating a module. All three share
 * OpenCloseModulePayload, which holds only a full type name string. A subscriber therefore tells
 * the events apart by which one it subscribed to, not by the payload.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
	{
    public class OpenModuleEvent : CompositePresentationEvent<OpenCloseModulePayload> 
		{
        public OpenModuleEvent() { }
	    }

    public class CloseModuleEvent : CompositePresentationEvent<OpenCloseModulePayload> 
		{
        public CloseModuleEvent() { }
	    }

    public class ActivateModuleEvent : CompositePresentationEvent<OpenCloseModulePayload> 
		{
        public ActivateModuleEvent() { }
	    }

    public class OpenCloseModulePayload
    {
	    #region Properties
	    #region FullTypeName
	    /// <summary>
	    /// Property FullTypeName
	    /// </summary>
	    public string FullTypeName { get; set; }
	    #endregion
	    #endregion

	    public OpenCloseModulePayload()
		    {
			// Starts empty rather than null, so a payload published without a name carries "".
			FullTypeName = "";
		    }
	    }
    }
