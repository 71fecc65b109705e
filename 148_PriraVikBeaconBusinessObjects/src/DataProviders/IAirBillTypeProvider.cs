/*
 * Declares two provider contracts of identical shape, each with parameterless and ID-based Delete,
 * list and single-item Get, Insert and Update.
 */
namespace PriraVik.Beacon.BusinessObjects.DataProviders
{
    using System.Collections.Generic;

    public interface IAirBillTypeProvider
    {
        void Delete();

        void Delete(int ID);

        List<AirBillTypeCode> Get();

        AirBillTypeCode Get(int ID);

        void Insert(AirBillTypeCode code);

        void Update(AirBillTypeCode code);
    }

    /// <summary>
    /// Same members as IAirBillTypeProvider, but working on ChargeableCode.
    /// </summary>
    public interface IChargeableCodeProvider
    {
        void Delete();

        void Delete(int ID);

        List<ChargeableCode> Get();

        ChargeableCode Get(int ID);

        void Insert(ChargeableCode code);

        void Update(ChargeableCode code);
    }
}
