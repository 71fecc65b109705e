/*
 * Declares one Prism event, CloseMessageBoxEvent, whose payload is a plain string.
 */
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using System.Windows.Controls.Ribbon;

namespace PriraVik.Client.Infrastructure.Events
{
    public class CloseMessageBoxEvent : CompositePresentationEvent<string>
    {
    }
}
