/*
 * Turns a module type into a Prism ModuleInfo by reading its Module and ModuleDependency
 * attributes as metadata, without constructing the attributes themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Practices.Prism.Modularity;

namespace ToolboxService
{
  //
  // Summary:
  //     Helper utlity functions for interacting with Prism
  public static class PrismModuleHelpers
  {
    /// <summary>
    /// The module name defaults to type.Name and initialization defaults to WhenAvailable; a null
    /// type throws on the first line.
    /// </summary>
    public static ModuleInfo CreateModuleInfo(Type type)
    {
      string moduleName = type.Name;
      List<string> dependsOn = new List<string>();
      bool onDemand = false;
      // Attributes are matched by full type name rather than by Type identity, so they are
      // recognized even when the attribute type comes from a different loaded copy of the Prism
      // assembly.
      CustomAttributeData attrModule = System.Reflection.CustomAttributeData.GetCustomAttributes(type).FirstOrDefault((CustomAttributeData cad) => cad.Constructor.DeclaringType.FullName == typeof(ModuleAttribute).FullName);
      if (attrModule != null)
      {
        foreach (CustomAttributeNamedArgument arg in attrModule.NamedArguments)
        {
          switch (arg.MemberInfo.Name)
          {
            case "ModuleName":
              moduleName = (string)arg.TypedValue.Value;
              break;
            // OnDemand and StartupLoaded write the same flag, so when both are given, the one read
            // last wins; StartupLoaded = true means onDemand = false.
            case "OnDemand":
              onDemand = (bool)arg.TypedValue.Value;
              break;
            case "StartupLoaded":
              onDemand = !(bool)arg.TypedValue.Value;
              break;
          }
        }
      }
      IEnumerable<CustomAttributeData> moduleDependencyAtts = CustomAttributeData.GetCustomAttributes(type).Where((CustomAttributeData cad) => cad.Constructor.DeclaringType.FullName == typeof(ModuleDependencyAttribute).FullName);
      foreach (CustomAttributeData attr in moduleDependencyAtts)
      {
        // Each ModuleDependency attribute contributes its first constructor argument, the name of
        // the module it depends on.
        dependsOn.Add((string)attr.ConstructorArguments[0].Value);
      }
      // Ref holds the CodeBase location of the assembly that declares the type.
      ModuleInfo moduleInfo = new ModuleInfo(moduleName, type.AssemblyQualifiedName)
      {
        InitializationMode = ((!onDemand) ? InitializationMode.WhenAvailable : InitializationMode.OnDemand),
        Ref = type.Assembly.CodeBase
      };
      foreach (string dependency in dependsOn)
      {
        moduleInfo.DependsOn.Add(dependency);
      }
      return moduleInfo;
    }
  }
}
