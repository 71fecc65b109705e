/*
 * Describe a C# script action item, with its method, listened event ID and properties, plus the
 * sample code offered for it.
 */
namespace PriraVik.Client.Infrastructure.Integration
{
    public interface ICSharpScriptActionItem
    {
        string Name { get; }
        bool BeforeEvent { get; }
        string MethodName { get; }
        string EventListeningID { get; }
        CSharpScriptProperty[] Properties { get; }
    }

    public interface ICSharpScriptActionSampleCode
    {
        string SampleCode { get; }
    }

}
