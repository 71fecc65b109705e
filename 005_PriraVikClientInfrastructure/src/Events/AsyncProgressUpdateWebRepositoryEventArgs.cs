/*
 * Carries a download's byte counts and works out a percentage from them for progress subscribers.
 */
using PriraVik.Client.Infrastructure.ModuleRepository;

namespace PriraVik.Client.Infrastructure.Events
{
    public class AsyncProgressUpdateWebRepositoryEventArgs
    {
        public DownloadFile File { get; set; }
        public long BytesReceived { get; set; }
        public long TotalBytesToReceive { get; set; }
        /// <summary>
        /// When both counts are zero the result is 100, and when only the total is zero it is 0, so
        /// the division never runs on a zero total. Otherwise the result is received over total
        /// times 100: 512 of 2048 gives 25.0. The result is not capped, so it goes above 100 when
        /// BytesReceived exceeds the total.
        /// </summary>
        public double PercentageDone
        {
            get
            {
                if (TotalBytesToReceive == 0 && BytesReceived == 0) return 100.00;
                else if (TotalBytesToReceive == 0) return 0.00;
                else
                {
                    double dbytesRecieved = double.Parse(this.BytesReceived.ToString());
                    double dtotalBytesToReceive = double.Parse(this.TotalBytesToReceive.ToString());
                    double percentage = (dbytesRecieved / dtotalBytesToReceive) * 100.00;
                    return percentage;
                }               
                
            }
        }
        public AsyncProgressUpdateWebRepositoryEventArgs()
        {
            File = new DownloadFile();
            BytesReceived = 0;
            TotalBytesToReceive = 0;           
        }
    }
}
