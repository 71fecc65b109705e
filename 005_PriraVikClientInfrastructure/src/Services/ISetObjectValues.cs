/*
 * Edits import mappings for a data type and applies mappings to an object; both pass their target
 * by ref, so the callee may replace it.
 */
using System;
using System.Collections.Generic;
using PriraVik.DataHelper.ImportTemplate;

namespace PriraVik.Client.Infrastructure.Services
{
    public interface ISetObjectValues
    {
        void EditMappedValues(Type dataType, ref List<ImportMapping> values);

        void SetValues(ref object o, List<ImportMapping> mappings);
    }
}
