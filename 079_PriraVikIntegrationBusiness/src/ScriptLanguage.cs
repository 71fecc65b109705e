/*
 * Languages a script can be written in: C# or VB.NET.
 */
namespace PriraVik.Integration.Business
{
    public enum ScriptLanguage
    {
        CSharp,
        VBNet
    }
}
