/*
 * Prism event published with a string payload and no members of its own.
 */
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.GUI.Events
{
    public class EditTemplateDone : CompositePresentationEvent<string>
    {
    }
}
