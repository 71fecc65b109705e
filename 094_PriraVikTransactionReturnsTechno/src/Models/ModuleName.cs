#region using statements

#endregion

namespace PriraVik.Transaction.ReturnsTechnology.Models
{
    /// <summary>
    /// Module name.
    /// </summary>
    public class ModuleName
    {

        /// <summary>
        /// Name of module.
        /// </summary>
        public const string Name = "Returns Technology API";
    }
}
