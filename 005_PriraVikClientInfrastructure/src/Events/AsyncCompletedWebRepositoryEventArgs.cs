/*
 * Holds the outcome of a web repository download for the completed and error events. The
 * constructor gives FileName, Message and File non-null defaults, so subscribers can read them
 * without null checks; Error starts null.
 */
using PriraVik.Client.Infrastructure.ModuleRepository;
using System;

namespace PriraVik.Client.Infrastructure.Events
{
    public class AsyncCompletedWebRepositoryEventArgs
    {
        public bool DownloadError { get; set; }
        public Exception Error { get; set; }
        public string FileName { get; set; }
        public bool Cancelled { get; set; }
        public DownloadFile File { get; set; }
        public string Message { get; set; }
        public AsyncCompletedWebRepositoryEventArgs()
        {
            DownloadError = false;
            Error = null;
            FileName = "";
            Cancelled = false;
            File = new DownloadFile();
            Message = "";
        }
    }
}
