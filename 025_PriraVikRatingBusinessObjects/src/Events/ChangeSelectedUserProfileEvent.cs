using Microsoft.Practices.Prism.Events;

namespace PriraVik.Rating.BusinessObjects.Events
{
    /// <summary>
    /// Prism event whose payload is the database id of the user profile chosen on the rates
    /// screen, or -1 when the profile has none.
    /// </summary>
    public class ChangeSelectedUserProfileEvent : CompositePresentationEvent<int>
    {
    }
}
