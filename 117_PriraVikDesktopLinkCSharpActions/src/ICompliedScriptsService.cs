/*
 * Holds the compiled scripts that ScriptAction searches by ScriptID and whose cached instances it
 * reuses; it also declares a two-value serialization format.
 */
using Microsoft.Practices.Prism.Events;
using Unity;

using System.Xml.Serialization;


namespace PriraVik.Desktop.Link.CSharpActions
{
    public interface ICompliedScriptsService
    {
        CompliedScript[] Scripts { get; }

        void Add(CompliedScript script);

        void Clear();

        void ReloadAndRecomplieAllScripts();
    }

    public enum SerializedFormat
    {
        Binary,
        Document
    }

}
