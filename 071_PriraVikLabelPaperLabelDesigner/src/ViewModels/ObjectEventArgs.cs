/*
 * Event arguments that carry one arbitrary object in obj, which defaults to null and can be
 * replaced after construction.
 */
using PriraVik.Label.PaperLabelDesigner.Models;
using System;

namespace PriraVik.Label.PaperLabelDesigner.ViewModels
{
    public class ObjectEventArgs : EventArgs
    {
        public object obj { get; set; }

        public ObjectEventArgs(object o = null)
        {
            obj = o;
        }

        
    }
}
