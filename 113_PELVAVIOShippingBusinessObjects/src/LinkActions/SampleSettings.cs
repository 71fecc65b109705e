/*
 * Empty serializable settings type that SampleAction reports through SettingType.
 */
using System;

namespace PELVAVIO.Shipping.BusinessObjects.LinkActions
{
    [Serializable]
    public class SampleSettings
    {
        public SampleSettings()
        {
        }
    }
}
