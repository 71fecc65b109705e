/*
 * Declares one operation that takes a job identifier string and returns a DialogBoxPayload from
 * the GUI events namespace.
 */
using PriraVik.Desktop.ImportWizard.GUI.Events;
using System;

namespace PriraVik.Desktop.ImportWizard.GUI.Services
{
    public interface IImportListSelectionService
    {
        DialogBoxPayload ImportGroup(String JobID);
    }
}
