/*
 * Prism event that passes a SmartPostLite model to its subscribers when published.
 */
using PriraVik.Rating.BusinessObjects.Models;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Rating.Events
{
    public class UpdateSmartPostDetailEvent : CompositePresentationEvent<SmartPostLite>
    {
    }
}
