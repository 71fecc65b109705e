using System.ComponentModel;

namespace PriraVik.BusinessObjects.Enums
{
    /// <summary>
    /// LBS is 0, so pounds is the default weight unit.
    /// </summary>
    public enum WeightType
    {
        [Description("Pounds")]       
        LBS = 0,
        [Description("Kilograms")]
        KG = 1
    }
}
