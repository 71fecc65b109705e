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
        AutoIncrement,

        // Names that the Translation Mapper GUI (067) and the Link screens use: a name given as
        // "= member" is that member's value; the others have no counterpart above.
        [Description("Substring")]
        Substring,
        [Description("Field Mapping")]
        MappedColumn = Direct,
        [Description("Default Value")]
        DefaultValue = Default,
        [Description("Concatenated Item")]
        ConcatenatedColumns = Concatenation
    }
}
