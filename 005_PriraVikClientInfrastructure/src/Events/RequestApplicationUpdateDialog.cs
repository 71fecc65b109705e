/*
 * Prism event with a string payload; the explicit base() call equals the implicit one.
 */
using System;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
{
    public class RequestApplicationUpdateDialog : CompositePresentationEvent<String>
    {
        public RequestApplicationUpdateDialog()
            :base()
        { }
    }
}
