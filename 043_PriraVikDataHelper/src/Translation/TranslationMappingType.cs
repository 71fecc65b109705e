using System.ComponentModel;

namespace PriraVik.DataHelper.Translation
{
    /// <summary>
    /// Chosen by TranslationMapping.ColumnType in priority order, not by member order.
    /// </summary>
    public enum TranslationMappingType
    {
        [Description("Field Mapping")]
        Direct,
        [Description("Concatenated Item")]
        Concatenation,
        [Description("Default Value")]
        Default, 
        [Description("Logic")]
        Logic,
        [Description("Auto Increment")]
        AutoIncrement
    }
}
