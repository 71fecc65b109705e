/*
 * Prism event whose subscribers receive the User type from the client Authentication namespace as
 * payload.
 */
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Authentication;
namespace PriraVik.Client.Infrastructure.Events
	{
    public class AuthenticationCompleted : CompositePresentationEvent<User> 
		{
        public AuthenticationCompleted() {}
    }
}
