/*
 * Declares a C# script action item for the event after an article is added on the screen, with one
 * variable, article, typed as PELVAVIOArticle under the ID "Object". BeforeEvent returns false,
 * which marks it as an after-event hook. The event ID is a fixed string, while the display name is
 * read from the Resources class.
 */
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Languages.Resources;
using System;
using System.Collections.Generic;

namespace PELVAVIO.Shipping.BusinessObjects.LinkCSharp
{
    public class AfterAddArticleLinkCSharp : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return false; }
        }

        public string EventListeningID
        {
            get { return "PELVAVIO_AFTER_ADD_ARTICLE_SCREEN"; }
        }

        public string Name
        {
            get { return Resources.Link_Event_AFTER_ADD_ARTICLE_SCREEN; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // A new list and a new array are built on every read. A caller that changes the
                // returned entries does not change what later reads return.
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();

                CSharpScriptProperty property;

                property = new CSharpScriptProperty();
                property.ObjectCastName = "article";
                property.ObjectConstantID = "Object";
                property.ObjectTypeFullName = typeof(PELVAVIOArticle).FullName;
                property.SubPath = "";
                properties.Add(property);

                return properties.ToArray();
            }
        }

        public string MethodName
        {
            get { return typeof(AfterAddArticleLinkCSharp).Name; }
        }

        #endregion ICSharpScriptActionItem Members
    }
}
