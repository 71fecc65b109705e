/*
 * Exposes a starting object name, a unique ID, a list of TemplateItem entries and lookup of an
 * object by integer ID.
 */
namespace PriraVik.Client.Infrastructure.Integration
{
    #region namespaces

    using System.Collections.Generic;

    #endregion

    public interface ITemplateMergeable
    {
        string StartingObjectName { get; }


        string UniqueID { get; }

        List<TemplateItem> GetObjectList { get;  }

        object GetObject(int id);  

    }
}
