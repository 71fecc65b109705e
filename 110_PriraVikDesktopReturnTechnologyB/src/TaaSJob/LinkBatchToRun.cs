/*
 * Serializable pair of batch ID and file name, defaulting to -1 and empty.
 */
namespace PriraVik.Desktop.ReturnTechnology.Batch.TaaSJob
{
    [System.Serializable]
    public class LinkBatchToRun
    {
        public int ID { get; set; } = -1;
        public string FileName { get; set; } = "";
    }
}
