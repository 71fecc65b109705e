/*
 * Holds the module's display name, shared by the Prism module attribute and the bootstrapper.
 */
namespace PriraVik.Scale.SPK.Models
{
    public class ModuleName
    { 
             public const string Name="Scale SPK";
    }
}
