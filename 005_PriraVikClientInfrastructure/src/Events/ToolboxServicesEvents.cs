/*
 * Prism events that follow a toolbox service job from start to completion, with message updates
 * and a dialog box request and its response along the way. Start and completion carry a
 * ToolboxServiceJobPayload, while message updates carry a JobGUID with text.
 */
using System;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Client.Infrastructure.Events
{
    public class ServiceJobStarted : CompositePresentationEvent<ToolboxServiceJobPayload>
    {
        public ServiceJobStarted()
            : base()
        { }
    }

    public class ServiceJobCompleted : CompositePresentationEvent<ToolboxServiceJobPayload>
    {
        public ServiceJobCompleted()
            : base()
        { }
    }

    public class ServiceJobMessageUpdate : CompositePresentationEvent<ServiceMessageUpdatePayload>
    {
        public ServiceJobMessageUpdate()
            : base()
        { }
    }

    public class ServiceJobDialogBox : CompositePresentationEvent<DialogBox>
    {
        public ServiceJobDialogBox()
            : base()
        { }
    }

    public class ServiceJobDialogBoxResponse : CompositePresentationEvent<DialogBoxPayload>
    {
        public ServiceJobDialogBoxResponse()
            : base()
        { }
    }

    public class ToolboxServiceJobPayload
    {
        public string JobGUID { get; set; }
        public string JobName { get; set; }
        public string JobDescription { get; set; }
        public ToolboxServiceJobPayload()
        {
            // Each payload gets a new GUID, so a completion payload refers to the same job as a
            // start payload only if the GUID is copied over.
            JobGUID = Guid.NewGuid().ToString();
            JobName = "";
            JobDescription = "";
        }
    }

    public class ServiceMessageUpdatePayload
    {
        /// <summary>
        /// There is no constructor, so both strings start null.
        /// </summary>
        public string JobGUID { get; set; }
        public string Message { get; set; }
    }
}
