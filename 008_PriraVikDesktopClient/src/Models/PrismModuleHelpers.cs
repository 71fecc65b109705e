/*
 * Builds a Prism ModuleInfo for a module type by reading its attributes as CustomAttributeData,
 * which reads attribute metadata without constructing the attributes. The module name, load mode
 * and dependencies come from ModuleAttribute and ModuleDependencyAttribute. A type with neither
 * attribute keeps its own type name, loads when available and has no dependencies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace PriraVik.Desktop.Client.Models
{
  public static class PrismModuleHelpers
  {
    /// <summary>
    /// Creates a ModuleInfo using the Module and ModuleDependency attributes on the type of the module.
    /// </summary>
    /// <param name="type">Module Type</param>
    /// <returns></returns>
    public static
    Microsoft.Practices.Prism.Modularity.ModuleInfo CreateModuleInfo(Type type)
    {
      var moduleName = type.Name;
      var dependsOn = new List<string>();
      var onDemand = false;

      // Attributes are matched by comparing full type names rather than Type objects.
      var moduleAtt = CustomAttributeData.GetCustomAttributes(type)
        .FirstOrDefault(cad => cad.Constructor.DeclaringType.FullName ==
        typeof(Microsoft.Practices.Prism.Modularity.ModuleAttribute).FullName);

      if (moduleAtt != null)
      {
        foreach (var namedArg in moduleAtt.NamedArguments)
        {
          var name = namedArg.MemberInfo.Name;
          // Named arguments are applied in order and the last one written wins. For example,
          // OnDemand=true followed by StartupLoaded=true leaves onDemand false.
          switch (name)
          {
            case "ModuleName":
              moduleName = (string)namedArg.TypedValue.Value; break;
            case "OnDemand":
              onDemand = (bool)namedArg.TypedValue.Value; break;
            case "StartupLoaded":
              onDemand = !(bool)namedArg.TypedValue.Value; break;
          }
        }
      }

      foreach (var dependsOnAtt in CustomAttributeData.GetCustomAttributes(type)
        .Where(cad => cad.Constructor.DeclaringType.FullName ==
        typeof(Microsoft.Practices.Prism.Modularity.ModuleDependencyAttribute).FullName))
      {
        // Each dependency attribute adds one entry, using its first constructor argument as the
        // module name.
        dependsOn.Add((string)dependsOnAtt.ConstructorArguments[0].Value);
      }

      // The load mode is OnDemand when onDemand is true and WhenAvailable otherwise. Ref is set to
      // the assembly's CodeBase.
      var moduleInfo = new Microsoft.Practices.Prism.Modularity.ModuleInfo(moduleName, type.AssemblyQualifiedName)
      {
        InitializationMode = onDemand ? Microsoft.Practices.Prism.Modularity.InitializationMode.OnDemand : Microsoft.Practices.Prism.Modularity.InitializationMode.WhenAvailable,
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
