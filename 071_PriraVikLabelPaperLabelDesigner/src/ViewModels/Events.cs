/*
 * Declares the Prism event types that view models publish and subscribe to through the event
 * aggregator. Item operations carry a LabelItem wrapper, edit and snap carry any object (a whole
 * item or a part such as its Position), and profile deletion carries a string.
 */
using System;
using Microsoft.Practices.Prism.Events;
using PriraVik.Label.PaperLabelDesigner.Models;

namespace PriraVik.Label.PaperLabelDesigner.ViewModels
{
    public class DeleteProfileEvent : CompositePresentationEvent<String>
    {
    }
    public class DeleteItemEvent : CompositePresentationEvent<LabelItem>
    {
    }
    public class SendToFrontEvent : CompositePresentationEvent<LabelItem>
    {
    }
    public class SendToBackEvent : CompositePresentationEvent<LabelItem>
    {
    }

    /// <summary>
    /// Object is the payload type because publishers send whole items, borders, colors, positions,
    /// rotations or fonts.
    /// </summary>
    public class EditItemEvent : CompositePresentationEvent<Object>
    {
    }
    public class SnapItemEvent : CompositePresentationEvent<Object>
    {
    }
    public class SelectItemEvent : CompositePresentationEvent<LabelItem>
    {
    }

    public class CloneItemEvent : CompositePresentationEvent<LabelItem>
    {
    }
}
