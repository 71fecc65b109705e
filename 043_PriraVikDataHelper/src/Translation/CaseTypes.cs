using System.ComponentModel;

namespace PriraVik.DataHelper.Translation
{
    public enum CaseTypes
    {
        [Description("Make Upper Case")]
        UCase,
        [Description("Make Lower Case")]
        LCase,
        [Description("Make Proper Case")]
        Proper
    }
}
