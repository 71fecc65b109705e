/*
 * Declares the script action item for the event before an article is added on the screen, with one
 * variable, article, typed as PELVAVIOArticle under the ID "Object". BeforeEvent returns true,
 * which marks it as a before-event hook.
 */
using System.Collections.Generic;
using PriraVik.Languages.Resources;
using PriraVik.Client.Infrastructure.Integration;

namespace PELVAVIO.Shipping.BusinessObjects.LinkCSharp
{
    public class BeforeAddArticleLinkCSharp : ICSharpScriptActionItem
    {
        #region ICSharpScriptActionItem Members

        public bool BeforeEvent
        {
            get { return true; }
        }

        public string EventListeningID
        {
            get { return "PELVAVIO_BEFORE_ADD_ARTCILE_SCREEN"; }
        }

        public string Name
        {
            get { return Resources.Link_Event_BEFORE_ADD_ARTICLE_SCREEN; }
        }

        public CSharpScriptProperty[] Properties
        {
            get
            {
                // A new list is built on each read, so the returned one-element array is never
                // shared between callers.
                List<CSharpScriptProperty> properties = new List<CSharpScriptProperty>();

                CSharpScriptProperty property = new CSharpScriptProperty();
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
            // MethodName reads "BeforeAddArticleLinkCSharp" through typeof.
            get { return typeof(BeforeAddArticleLinkCSharp).Name; }
        }

        #endregion ICSharpScriptActionItem Members
    }
}
