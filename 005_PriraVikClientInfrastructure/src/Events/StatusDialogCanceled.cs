/*
 * Prism event whose payload is a StatusCancel object.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
	{
    public class StatusDialogCanceled : CompositePresentationEvent<StatusCancel>
		{
        public StatusDialogCanceled() {}
    }
}
