using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure.Integration;

namespace PriraVik.Desktop.Link.CSharpActions.Models
{
    /// <summary>
    /// What CreateClassMethod needs to write and compile one script: the user's class name,
    /// usings, helper methods and method body, the C# action type it serves, and whether it is a
    /// logic item.
    /// </summary>
    public class CreateScriptOptions
    {
        public string ClassName { get; set; }
        public List<string> Usings { get; set; }
        public string HelperMethods { get; set; }
        public string Method { get; set; }
        public ICSharpScriptActionItem ActionType { get; set; }
        public bool LogicClass { get; set; }

        /// <summary>
        /// The class name the compiled code uses; CreateNewCompliedName makes a new unique one.
        /// </summary>
        public string CompliedClassName { get; set; }

        public CreateScriptOptions()
        {
            Usings = new List<string>();
            HelperMethods = "";
            Method = "";
        }

        /// <summary>
        /// The class name's letters, digits and underscores plus a new unique suffix, so each
        /// build gets a type name no earlier build used.
        /// </summary>
        public void CreateNewCompliedName()
        {
            string name = new string((ClassName ?? "").Where(c => char.IsLetterOrDigit(c) || c == '_').ToArray());
            if (name.Length == 0 || char.IsDigit(name[0])) name = "Script" + name;
            CompliedClassName = name + "_" + Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// The action type and the loaded types its properties cast to; the compiler references
        /// their assemblies.
        /// </summary>
        public List<Type> ReferencedTypes
        {
            get
            {
                List<Type> types = new List<Type>();
                if (ActionType == null) return types;
                types.Add(ActionType.GetType());
                foreach (CSharpScriptProperty p in ActionType.Properties ?? new CSharpScriptProperty[0])
                {
                    Type t = AppDomain.CurrentDomain.GetAssemblies()
                        .Select(a => a.GetType(p.ObjectTypeFullName ?? "", false))
                        .FirstOrDefault(k => k != null);
                    if (t != null && !types.Contains(t)) types.Add(t);
                }
                return types;
            }
        }
    }
}
