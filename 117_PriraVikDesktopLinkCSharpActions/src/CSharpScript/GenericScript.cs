/*
 * Describes a generic C# script action item with fixed values, which the host can list among
 * registered ICSharpScriptActionItem implementations.
 */
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Desktop.Link.CSharpActions.Actions;
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;


namespace PriraVik.Desktop.Link.CSharpActions.CSharpScript
{
    public class GenericScript : ICSharpScriptActionItem
    {
        public bool BeforeEvent
        {
            // A fixed false for this item.
            get { return false; }
        }

        public string EventListeningID
        {
            get { return "FldEvt-8B4C4FD29A963EE8B8C91845"; }
        }

        public string MethodName
        {
            get { return "GenericScript"; }
        }

        public string Name
        {
            get { return "Generic C# Action"; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // A new, empty array is built on every read, so this item always reports zero
                // properties and callers never share one array.
                var properties = new List<CSharpScriptProperty>();

                return properties.ToArray();
            }
        }
    }

}
