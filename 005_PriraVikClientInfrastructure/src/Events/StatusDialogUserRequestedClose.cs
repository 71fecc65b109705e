/*
 * Prism event carrying StatusCancel, the same payload as StatusDialogCanceled.
 */
using Microsoft.Practices.Prism.Events;
namespace PriraVik.Client.Infrastructure.Events
	{
    public class StatusDialogUserRequestedClose : CompositePresentationEvent<StatusCancel>
		{
        public StatusDialogUserRequestedClose() {}
				
    }
}
