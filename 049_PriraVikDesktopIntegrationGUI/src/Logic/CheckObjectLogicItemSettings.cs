/*
 * Serializable settings type with no members, which CheckObjectLogicItem matches by exact type
 * before casting.
 */
using System;
using System.Xml.Serialization;

namespace PriraVik.Desktop.Integration.GUI.Logic
{
    [Serializable]
    public class CheckObjectLogicItemSettings
    {
        public CheckObjectLogicItemSettings()
        {
        }
    }
}
