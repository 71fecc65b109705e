/*
 * Accesses setting values by string key through LoadValues, an object getter, a generic typed
 * getter and a saver.
 */
using System.Collections.Generic;

namespace PELVAVIO.Shipping.BusinessObjects.Services
{
    public interface ITNTConfigurationItems
    {
        List<string> Keys { get; }
        void LoadValues();
        T GetValue<T>(string key);
        void SaveValue(string key, object o);
        object GetValue(string key);
    }
}
