/*
 * Reports whether the PELVAVIO module is present by asking GetTypes.ReturnType for a fixed, fully
 * qualified type name. It returns true only when a type comes back, and false on null. Any
 * exception is swallowed, so the property never throws.
 */
using System;

namespace PriraVik.Client.Infrastructure.Services
{
    public class PELVAVIOIsInstalled : ITNTInstalled
    {
        public bool PELVAVIOInstalled
        {
            get
            {
                try
                {
                    string moduleType = "PELVAVIO.Shipping.GUI.ViewModels.MainViewModel";
                    Type pelvavioModuleType = GetTypes.ReturnType(moduleType);
                    
                    if (pelvavioModuleType == null)
                    {
                        return false;
                    }

                    //the PELVAVIO module type is available
                    return true;
                }
                catch (Exception)
                {
                }
                //if something went wrong, we failed..
                return false;
            }
        }
    }
}
