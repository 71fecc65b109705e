/*
 * Empty serializable type given as SettingsSavedEvent's settings type; it has no members.
 */
using System;

namespace PriraVik.Desktop.Client.LinkEvents
{
    [Serializable]
    public class SetttingsSaveEventLinkSettings
    {
    }
}
