using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Scale;
using PriraVik.Scale.BusinessObjects.Services;
using IScale = PriraVik.Scale.BusinessObjects.Services.IScale;
using System;
namespace PriraVik.Desktop.Scale.Models
{
    public class ScaleNotSelected : IScale
    {
        /// <summary>
        /// Returns null, which ControlForEditingRequired being false signals callers should accept.
        /// </summary>
        public Type ControlForEditing
        {
            get { return null; }
        }

        public bool ControlForEditingRequired
        {
            get
            {
                return false;
            }
        }

        public string Description
        {
            get { return "No Scale"; }
        }

        public string ScaleName
        {
            get { return "No Scale"; }
        }

        public object Settings
        {
            get
            {
                return "";
            }
            // Assigned settings are discarded, so the getter always returns an empty string.
            set
            {

            }
        }

        public string UniqueID
        {
            get { return "NoScalePresent_20180214_NZ"; }
        }

        public string VersionNumber
        {
            get { return "0.0.0.0"; }
        }

        public void Dispose()
        {

        }

        /// <summary>
        /// Each read returns a newly constructed ScaleResults with its default values.
        /// </summary>
        public ScaleResults Read()
        {
            return new ScaleResults();
        }

        public void StartScale()
        {

        }

        public void StopScale()
        {

        }
    }
}
