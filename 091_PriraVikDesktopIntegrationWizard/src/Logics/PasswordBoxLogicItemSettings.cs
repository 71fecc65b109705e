/*
 * Serializable settings holding the listening ID that PasswordBoxLogicItem compares against. The
 * constructor starts it as an empty string, not null.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Logics
{
    [Serializable]
    public class PasswordBoxLogicItemSettings
    {
        public string ListeningID { get; set; }

        public PasswordBoxLogicItemSettings()
        {
            ListeningID = "";
        }
    }
}
