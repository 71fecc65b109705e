/*
 * Declares Prism events for opening and saving a custom script. They share a payload holding the
 * script text, its using statements and its helper methods.
 */
using Microsoft.Practices.Prism.Events;
using System;

namespace PriraVik.Client.Infrastructure.Events
{
    public class CustomScriptEvent : CompositePresentationEvent<CustomScriptPayload>
    {
    }
    public class CustomScriptSavedEvent : CompositePresentationEvent<CustomScriptPayload>
    {
    }


    public class CustomScriptPayload 
    {
        public string UsingStatements { get; set; }
        public string HelperMethods { get; set; }
        public string Script { get; set; }
        public string ScriptID { get; set; }
        /// <summary>
        /// Each payload gets a fresh GUID as its ScriptID, and the text parts start empty.
        /// </summary>
        public CustomScriptPayload()
        {
            UsingStatements = "";
            HelperMethods = "";
            Script = "";
            ScriptID= Guid.NewGuid().ToString();
        }
    }


}
