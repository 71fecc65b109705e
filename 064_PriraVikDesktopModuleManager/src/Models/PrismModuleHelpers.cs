/*
 * Builds a Prism ModuleInfo for a module type by reading its attribute metadata through
 * CustomAttributeData, so the attributes are inspected without being constructed. The module name,
 * on-demand flag and dependency names taken from the attributes go into the ModuleInfo, together
 * with the type's assembly-qualified name and its assembly's CodeBase as the load reference.
 */
using Microsoft.Practices.Prism.Modularity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace PriraVik.Desktop.ModuleManager.Models
{
    public static class PrismModuleHelpers
    {

        public static ModuleInfo CreateModuleInfo(Type type)
        {
            string moduleName = type.Name;
            List<string> dependsOn = new List<string>();
            bool onDemand = false;

            // Attributes are matched by full type name, not by type identity, so an attribute type
            // with that name matches whichever assembly it was loaded from.
            var moduleAttribute = CustomAttributeData.GetCustomAttributes(type)
                .FirstOrDefault(cad => cad.Constructor.DeclaringType.FullName == typeof(ModuleAttribute).FullName);

            if (moduleAttribute != null)
            {
                foreach (CustomAttributeNamedArgument argument in moduleAttribute.NamedArguments)
                {
                    // Named arguments apply in the order listed, so if both OnDemand and
                    // StartupLoaded are set, the later one wins. With no attribute, the name is
                    // the type name and the mode is WhenAvailable.
                    switch (argument.MemberInfo.Name)
                    {
                        case "ModuleName":
                            moduleName = (string)argument.TypedValue.Value;
                            break;
                        case "OnDemand":
                            onDemand = (bool)argument.TypedValue.Value;
                            break;
                        case "StartupLoaded":
                            onDemand = !((bool)argument.TypedValue.Value);
                            break;
                    }
                }
            }

            foreach (CustomAttributeData cad in CustomAttributeData.GetCustomAttributes(type).Where(cad => cad.Constructor.DeclaringType.FullName == typeof(ModuleDependencyAttribute).FullName))
            {
                // The first constructor argument of each dependency attribute is taken as the name
                // of the module depended on.
                dependsOn.Add((string)cad.ConstructorArguments[0].Value);
            }

            ModuleInfo moduleInfo = new ModuleInfo(moduleName, type.AssemblyQualifiedName)
            {
                InitializationMode = onDemand ? InitializationMode.OnDemand : InitializationMode.WhenAvailable,
                Ref = type.Assembly.CodeBase
            };

            foreach (var dependency in dependsOn)
            {
                moduleInfo.DependsOn.Add(dependency);
            }

            return moduleInfo;
        }


    }
}
