using System;
using System.Collections.Generic;
using System.Linq;

namespace PriraVik.Client.Infrastructure.Integration
{
    /// <summary>
    /// An event that can be configured through EditForm and that runs Action with a settings
    /// object.
    /// </summary>
    public interface IIntegrationEvent
    {
        /// <summary>
        /// Unique ID
        /// </summary>
        string EventID { get; }

        /// <summary>
        /// The form type you use for editing
        /// the objects you use
        /// </summary>
        Type EditForm { get; }

        /// <summary>
        /// Human readable description
        /// </summary>
        string Description { get; }

        /// <summary>
        /// This is the object type that
        /// is your setting object that
        /// is passed along to the Action
        /// method.
        /// </summary>
        Type SettingType { get; }

        /// <summary>
        /// This action is run locally.
        /// </summary>
        /// <param name="input">Input from internal aggregator</param>
        /// <param name="settings">The Settings type instance you defined</param>
        void Action(Dictionary<string, object> input, object settings);
    }
}
