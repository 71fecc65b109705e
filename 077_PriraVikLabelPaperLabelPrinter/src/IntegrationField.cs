using PriraVik.Label.PaperLabel;
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace PriraVik.Label.PaperLabelPrinter
{
    /// <summary>
    /// One numbered value placed on the label. -42 marks a field created without a number.
    /// </summary>
    [Guid("B866A190-A4C2-491B-A265-087742C89856")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class IntegrationField : _IntegrationField
    {
        /// <summary>
        /// ID refrenced by the integration field
        /// </summary>
        public int FieldNumber { get; set; }

        /// <summary>
        /// Value being placed there
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Constructor for init
        /// </summary>
        public IntegrationField(int id = -42, string value = "")
        {
            this.Value = value;
            this.FieldNumber = id;
        }

        /// <summary>
        /// COM creation and XmlSerializer need this parameterless constructor. Keep its defaults
        /// equal to those of the optional-argument constructor.
        /// </summary>
        public IntegrationField()
        {
            this.Value = "";
            this.FieldNumber = -42;
        }
    }
}
