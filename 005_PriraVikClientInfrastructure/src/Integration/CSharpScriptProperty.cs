using System;
using System.Linq;

namespace PriraVik.Client.Infrastructure.Integration
{
    /// <summary>
    /// Marked serializable so a script property can be copied or stored along with the script
    /// mapping.
    /// </summary>
    [Serializable]
    public class CSharpScriptProperty
    {
        public string ObjectConstantID { get; set; } //unique id value; numbered starting at :~!id=1 then 2,3,4,... etc until all IDs in the file have been mapped from the start of the file to the end.
        public string ObjectCastName { get; set; } //the casting value they can refer to for the object the cs file should turn into later in the code.
        public string ObjectTypeFullName { get; set; } //full namespace based name for the object we are going to cast at compile (i.e. ship transaction).
        public string SubPath { get; set; } //sub adress within the object; IF IT IS A PROPERTY - NOT A PROCEDURE; the sub paths to another object we should use if it is sub property of the object.  
                                            //for example, in a perl script we use ShipTransaction->ShipPackages->FirstPackage->TrackingNumber.  IN THIS CASE, ShipTransaction would be a ScriptProperty and ShipPackages->FirstPackage->TrackingNumber would be the SubPath

        public CSharpScriptProperty()
        {
            this.ObjectConstantID = ""; //unique id value; numbered starting at 1 then 2,3,4,... etc until all IDs in the file have been mapped from the start of the file to the end.
            this.ObjectCastName = ""; //the casting value they can refer to for the object the cs file should turn into later in the code.
            // Until a type is assigned, the property is treated as a string.
            this.ObjectTypeFullName = typeof(string).FullName; 
            this.SubPath = ""; //sub adress within the object; IF IT IS A PROPERTY - NOT A PROCEDURE; the sub paths to another object we should use if it is sub property of the object.  
                               //for example, in a perl script we use ShipTransaction->ShipPackages->FirstPackage->TrackingNumber.  IN THIS CASE, ShipTransaction would be a ScriptProperty and ShipPackages->FirstPackage->TrackingNumber would be the SubPath
        }
        
    }
}
