/*
 * Declares a printer settings change event. Its payload holds a Printers object from the client
 * Settings namespace.
 */
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.Client.Infrastructure.Events
	{
    public class PrinterSettingsChangedEvent : CompositePresentationEvent<PrinterSettingsChangedPayload> 
		{
        public PrinterSettingsChangedEvent() {}
    	}

    public class PrinterSettingsChangedPayload 
		{
	    #region Properties
	    #region Printers
	    /// <summary>
	    /// Property Printers
	    /// </summary>
	    public Printers Printers { get; set; }
	    #endregion
	    #endregion

	    public PrinterSettingsChangedPayload()
		    {
			// A new Printers instance, so the payload never carries null unless a publisher
			// assigns it.
			Printers = new Printers();
		    }
		}
}
