/*
 * Kinds of field mapping, each with a display label. Values are spaced by five, and None is 0 with
 * the label "Select", so a default-initialised value means nothing is chosen.
 */
using System.ComponentModel;


namespace PriraVik.Desktop.Integration.GUI.Models
{
    public  enum EditMappingTypes
    {
        [Description("Direct Column Mapping")]
        Direct=5,
        [Description("Default Value")]
        Default=10,
        [Description("Logic Statement")]
        Logic=15,
        [Description("Concatenated Value")]
        Concatenation=20,
        [Description("Select")]
        None=0,
        [Description("Auto Incremented Value")]
        AutoIncrement=25,
    }
}
