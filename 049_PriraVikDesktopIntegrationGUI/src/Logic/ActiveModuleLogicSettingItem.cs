/*
 * Persisted settings for the active-module check: the full type name of the view model to look
 * for, and a join operation that starts as And.
 */
using System;
using System.Xml.Serialization;
using PriraVik.DataHelper.Translation;
using PriraVik.DataHelper.ImportTemplate;

namespace PriraVik.Desktop.Integration.GUI.Logic
{
    [Serializable]
    public class ActiveModuleLogicSettingItem
    {
        public string ViewModelTypeName { get; set; }
        public JoinOperation JoinType { get; set; }


        public ActiveModuleLogicSettingItem()
        {
            this.ViewModelTypeName = "";
            this.JoinType = JoinOperation.And;
        }
    }
}
