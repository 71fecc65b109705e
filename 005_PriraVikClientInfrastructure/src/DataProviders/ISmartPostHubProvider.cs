/*
 * Contract for SmartPostHub records, not scoped by user or group, with an int-returning insert and
 * a settable JobUpdateGUID string.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects;


namespace PriraVik.Client.Infrastructure.DataProviders
{
    public interface ISmartPostHubProvider
    {
        void Delete(int id);
        SmartPostHub Get(int id);

        List<SmartPostHub> Get();
        
        int Insert(SmartPostHub com);
        
        void Update(SmartPostHub com);
         string JobUpdateGUID { get; set; }
    }
}
