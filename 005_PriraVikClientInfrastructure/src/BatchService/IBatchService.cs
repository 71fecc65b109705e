using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.BatchService
{
    /// <summary>
    /// The batches the batch service can run (049's Link profile editor lists them).
    /// </summary>
    public interface IBatchService
    {
        List<BatchServiceItem> BatchItems { get; }
    }
}
