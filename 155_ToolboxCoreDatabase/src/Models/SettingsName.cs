/*
 * Holds a constant name string for this module's settings.
 */
using System;

namespace ToolboxCoreDatabase.Models
{
    public static class SettingsName
    {
        public const String Name = "ToolboxCoreDatabase Settings";
    }
}
