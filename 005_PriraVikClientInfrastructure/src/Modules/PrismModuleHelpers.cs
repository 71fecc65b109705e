/*
 * Builds a Prism ModuleInfo for a module type from its attribute metadata. Attributes are read
 * through CustomAttributeData, so no attribute instances are constructed. They are recognized by
 * the full name of their type rather than by Type identity, so attributes from a separately loaded
 * copy of the Prism assembly still match.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using System.Linq;
using System.Reflection.Emit;

namespace PriraVik.Client.Infrastructure.Modules
{
    public static class PrismModuleHelpers
    {
        public static ModuleInfo CreateModuleInfo(Type type)
        {
            string moduleName = type.Name;
            bool onDemand = false;
            var dependsOn = new List<string>();

            // For compatibility with MEF, we allow you to export the ModuleAttribute to configure the module info.
            var moduleAttribute = CustomAttributeData.GetCustomAttributes(type)
              .FirstOrDefault(cad => cad.Constructor.DeclaringType.FullName == typeof(ModuleAttribute).FullName);
            if (moduleAttribute != null)
            {
                foreach (CustomAttributeNamedArgument argument in moduleAttribute.NamedArguments)
                {
                    // Unknown named arguments are ignored. OnDemand and StartupLoaded set the same
                    // flag in opposite senses, so whichever comes later in NamedArguments wins;
                    // StartupLoaded = false on its own gives onDemand true and therefore OnDemand
                    // mode.
                    switch (argument.MemberInfo.Name)
                    {
                        case "ModuleName":
                            moduleName = (string)argument.TypedValue.Value;
                            break;
                        case "OnDemand":
                            onDemand = (bool)argument.TypedValue.Value;
                            break;
                        case "StartupLoaded":
                            onDemand = !(bool)argument.TypedValue.Value;
                            break;
                    }
                }
            }

            var moduleDependencyAttributes = CustomAttributeData.GetCustomAttributes(type)
              .Where(cad => cad.Constructor.DeclaringType.FullName == typeof(ModuleDependencyAttribute).FullName);
            foreach (var attribute in moduleDependencyAttributes)
            {
                // The first constructor argument is taken as the name of the module depended on,
                // giving one entry per attribute.
                dependsOn.Add((string)attribute.ConstructorArguments[0].Value);
            }

            // Without a ModuleAttribute the name is the type's simple name and the mode is
            // WhenAvailable. Ref is the assembly's CodeBase, a URI to where the assembly was
            // loaded from.
            ModuleInfo moduleInfo = new ModuleInfo(moduleName, type.AssemblyQualifiedName)
            {
                InitializationMode = onDemand ? InitializationMode.OnDemand : InitializationMode.WhenAvailable,
                //updated to get the path to assembly location for loads from network locations
                Ref = type.Assembly.CodeBase
            };

            foreach (string d in dependsOn)
                moduleInfo.DependsOn.Add(d);

            return moduleInfo;
        }

     
    }
}
