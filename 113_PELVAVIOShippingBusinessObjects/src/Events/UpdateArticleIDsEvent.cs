using Microsoft.Practices.Prism.Events;


namespace PELVAVIO.Shipping.BusinessObjects.Events
{
    /// <summary>
    /// Prism event whose string payload goes out when article ids need updating.
    /// </summary>
    public class UpdateArticleIDsEvent : CompositePresentationEvent<string>
    {
    }
}
