using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    /// <summary>
    /// <para>This enum is used to Set or Get the Type of label</para>
    /// </summary>
    public enum DestinationType
    {
        /// <summary>
        /// None is 1, not 0, so default(DestinationType) is not a named member.
        /// </summary>
        [Description("Select")] None = 1,
        [Description("International")] International = 10,
        [Description("Domestic")] Domestic = 20,
        [Description("Both")] Both = 30
    };
}
