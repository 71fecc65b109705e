/*
 * Carries what CompileScript returns: the compiled in-memory assembly, the generated class type
 * and name, and the output DLL path.
 */
using System;
using System.Reflection;

namespace PriraVik.Desktop.Link.CSharpActions.Models
{
    public class CompileResults
    {
        public Assembly assembly { get; internal set; }
        public Type assemblyType { get; internal set; }
        public string ClassName { get; internal set; }
        public string Path { get; internal set; }
        public Boolean Error { get; internal set; }
        public string Message { get; internal set; }
    }
}
