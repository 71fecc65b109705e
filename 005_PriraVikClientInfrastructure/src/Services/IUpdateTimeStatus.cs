/*
 * Tracks the last update time and a delay count. It sets both together or the time alone, reads
 * them back as UpdateData, and forces an update with or without a dialog.
 */
using System;

namespace PriraVik.Client.Infrastructure.Services
{
    public interface IUpdateTimeStatus
    {
        DateTime LastUpdate { get; set; }
        int DelayCount { get; set; }

        void SetFlag(DateTime d, Int32 count);

        void SetFlag(DateTime d);

        UpdateData GetFlags();

        void ForceUpdateWithDialog();

        void ForceUpdateWithoutDialog();
    }
}
