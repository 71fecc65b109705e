// In the Models namespace beside ScaleEventArgs, not in Enums: 063's ScaleSettings imports both
// PriraVik.Scale.BusinessObjects.Enums and PriraVik.BusinessObjects.Enums and names the latter's
// WeightType unqualified.
namespace PriraVik.Scale.BusinessObjects.Models
{
    /// <summary>
    /// Unit of a scale reading.
    /// </summary>
    public enum WeightType
    {
        LB,
        KG
    }
}
