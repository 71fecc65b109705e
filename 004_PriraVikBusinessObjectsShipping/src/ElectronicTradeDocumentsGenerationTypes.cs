using System.ComponentModel;


namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// There is no None member; default(ElectronicTradeDocumentsGenerationTypes) is
    /// PriraVikGenerated, whose legacy code is "F".
    /// </summary>
    public enum ElectronicTradeDocumentsGenerationTypes
    {
        [FSMSEnumValue("F")]
        [DropDownDisplay("PriraVik Generated")]
        [Description("PriraVik Generated")]
        PriraVikGenerated = 0,
        [FSMSEnumValue("C")]
        [DropDownDisplay("Customer Generated")]
        [Description("Customer Generated")]
        CustomerGenerated = 1
    }
}
