/*
 * Payloads and Prism events for reporting transactions and how long they took.
 * TransactionEventArgs describes one transaction with its source, text, type, server and reporting
 * data. The two timing payloads measure EndTime minus StartTime, and the batch payload also
 * carries a transaction count used for an average. Both ToString methods build a multi-line
 * summary, relabelling the gateway through ConvertGateway by comparing it with the address strings
 * of two ServerType values.
 */
using System;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Events
{
    public class TransactionEventArgs
    {
        public string TransacationSource { get; set; }
        public string Transacation { get; set; }
        public TransacationType TransacationType { get; set; }
        public string Server { get; set; }
        public ReportingServiceData ReportingServiceData { get; set; }

        public TransactionEventArgs()
            : base()
        {
            TransacationSource = "";
            Transacation = "";
            TransacationType = TransacationType.Input;
            Server = "";
            ReportingServiceData = new ReportingServiceData();
        }
    }

    public class TransactionProcessingTimeEvent: CompositePresentationEvent<TransactionProcessingTimePayload>
    {
        public TransactionProcessingTimeEvent()
            : base()
        { }
    }

    public class TransactionProcessingTimeBatchEvent : CompositePresentationEvent<TransactionProcessingBatchTimePayload>
    {
        public TransactionProcessingTimeBatchEvent()
            : base()
        { }
    }
    public class TransactionProcessingBatchTimePayload
    {
        public Int32 TransactionNumber { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string Engine { get; set; }
        public string TransactionName { get; set; }
        public string Gateway { get; set; }

        /// <summary>
        /// Computed on every read; it can come out negative if EndTime is set earlier than
        /// StartTime.
        /// </summary>
        public TimeSpan TotalProcessTime
        {
            get { return EndTime.Subtract(StartTime); }
        }

        public TransactionProcessingBatchTimePayload()
        {
            StartTime = DateTime.Now;
            // Setting EndTime equal to StartTime makes TotalProcessTime start at zero and makes
            // ToString leave out the start and end lines.
            EndTime = StartTime;
            Engine = "Unknown";
            TransactionName = "";
            Gateway = "";
            TransactionNumber = 0;
        }

        private string ConvertGateway(string s)
        {
            // This version compares against each address with ":443" appended, so a gateway
            // recorded without that port is printed unchanged.
            if (string.IsNullOrWhiteSpace(s)) return "Unknown SRV";
            else if (s == Transaction.Servers.AddressAsString(ServerType.WS_PROD) + ":443")
            {
                return "WS L6";
            }
            else if (s == Transaction.Servers.AddressAsString(ServerType.WS_PRODUCTION) + ":443")
            {
                return "WS PROD";
            }
            else return s; 
        }

        public override string ToString()
        {
            string s = TransactionName + ": " + Engine + Environment.NewLine +
                          "Gateway: " + ConvertGateway(Gateway) + Environment.NewLine; 
            // The start and end lines appear only once the times differ; the mm:ss:ffff format
            // shows minutes, seconds and ten-thousandths, and drops hours.
            if (StartTime != EndTime)
            {
                s += "Start: " + StartTime.ToString("mm:ss:ffff") + Environment.NewLine;
                s += "End:   " + EndTime.ToString("mm:ss:ffff") + Environment.NewLine;
            }
            s += "Transaction Count: " + TransactionNumber.ToString() + Environment.NewLine;

            // The count check keeps the average from dividing by zero, which with doubles would
            // print Infinity or NaN. Example: 2.5 s over 10 transactions gives 250.00ms/0.25s.
            if (TransactionNumber != 0)
            {
                s += "Average Transaction Time: " + (TotalProcessTime.TotalMilliseconds / TransactionNumber).ToString("0.00") + "ms/" +
                   (TotalProcessTime.TotalMilliseconds / TransactionNumber / 1000).ToString("0.00") + "s" + Environment.NewLine;
            }
           
            return s; 
        }
    }

    public class TransactionProcessingTimePayload
    {
        public DateTime StartTime { get; set; } 
        public DateTime EndTime { get; set; }
        public string Engine { get; set; }
        public string TransactionName { get; set; }
        public string Gateway { get; set; } 
        public TimeSpan TotalProcessTime {
            get { return EndTime.Subtract(StartTime); }
        }

        public TransactionProcessingTimePayload() 
        {
            // StartTime and EndTime start equal, so the process time is zero until EndTime is
            // moved.
            StartTime = DateTime.Now;
            EndTime = StartTime ;
            Engine = "Unknown"; 
            TransactionName = ""; 
            Gateway = ""; 
        }

        private string ConvertGateway(string s)
        {
            // Both addresses are fetched on every call and compared without a port, unlike in the
            // batch payload.
            string ws_l6 = Transaction.Servers.AddressAsString(ServerType.WS_PROD);
            string ws_prod = Transaction.Servers.AddressAsString(ServerType.WS_PRODUCTION); 

            if (string.IsNullOrWhiteSpace(s)) return "Unknown SRV";
            else if (s == ws_l6)
            {
                return "WS L6";
            }
            else if (s == ws_prod)
            {
                return "WS PROD";
            }
            else return s; 
        }

        public override string ToString()
        {
            string s = TransactionName + ": " + Engine + Environment.NewLine +
                          "Gateway: " + ConvertGateway(Gateway) + Environment.NewLine;
            if (StartTime != EndTime)
            {
                s += "Start: " + StartTime.ToString("mm:ss:ffff") + Environment.NewLine;
                s += "End:   " + EndTime.ToString("mm:ss:ffff") + Environment.NewLine;
            }
            // Milliseconds use default double formatting, while seconds are rounded to two places:
            // 1234 ms prints as "1234 ms/1.23s ".
            s += "Process Time: " + TotalProcessTime.TotalMilliseconds.ToString() + " ms/" +
                   (TotalProcessTime.TotalMilliseconds / 1000).ToString("0.00") + "s " + Environment.NewLine;

            return s; 
        }
    }
}
