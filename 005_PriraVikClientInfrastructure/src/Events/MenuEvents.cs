/*
 * Declares two Prism events that select a module, one by Type and one by name string.
 */
using Microsoft.Practices.Prism.Events;
using System;

namespace PriraVik.Client.Infrastructure.Events
{
    public class SelectModule : CompositePresentationEvent<Type>
    {
    }

    public class SelectModuleTypeName : CompositePresentationEvent<string>
    {
    }
}
