/*
 * Lists the machine's print queues through System.Printing and maps them to simple PrinterItem and
 * SharedPrinter records. A shared queue whose FullName starts with "\\" is a connection and takes
 * its server from the first segment of FullName; any other shared queue uses the local machine
 * name. InstalledPrinters and GetQueue both walk the default queues and then the local, connection
 * and shared ones, matching on the FullName copied in parse. Spooler errors there are published as
 * a NotificationAreaEvent instead of thrown. GetPrinterName and GetSharedName convert between
 * share paths and queue names and throw when nothing matches.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Printing;



namespace PriraVik.Client.Infrastructure.Services
{
    public class PrinterItem
    {
        public string Name { get; set; }
        public bool Shared { get; set; }
        public string Description { get; set; }
        public string ShareName { get; set; }
        public string UNC { get; set; }
        public string PrinterFullName { get; set; }
        /// <summary>
        /// Every string starts empty rather than null, so callers can compare properties without
        /// null checks.
        /// </summary>
        public PrinterItem()
        {
            Name = "";
            Shared = false;
            Description = "";
            ShareName = "";
            UNC = "";
            PrinterFullName = "";
        }
    }
    public class PrinterHelper : IPrinters
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        Adapters.Logging.ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;

        public PrinterHelper(IEventAggregator eventaggregator, IUnityContainer container, PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        /// <summary>
        /// The first pass takes GetPrintQueues() with its default types. The second adds local,
        /// connection and shared queues whose Description is not already listed, so a queue seen in
        /// both passes appears once. The result is sorted by Description. On an error the event is
        /// published and whatever was collected so far is returned unsorted.
        /// </summary>
        public List<PrinterItem> InstalledPrinters {
            get {
                List<PrinterItem> pitems = new List<PrinterItem>();
                try {
                    var localPrintServer = new LocalPrintServer();
                    foreach (PrintQueue pq in localPrintServer.GetPrintQueues()) {
                        pitems.Add(parse(pq));
                    }
                    foreach (PrintQueue pq in localPrintServer.GetPrintQueues(new[] { EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections, EnumeratedPrintQueueTypes.Shared })) {
                        PrinterItem pjk = parse(pq);
                        if (pitems.Count(lk => lk.Description == pjk.Description) < 1) {
                            pitems.Add(pjk);
                        }
                    }
                    pitems = pitems.OrderBy(k => k.Description).ToList();
                } catch (Exception ex) {
                    _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.NotificationAreaEvent>().Publish(new Events.NotificationAreaPayload() { ReadMoreText = "Error reading printers from the device. Please check your windows permissions and that the Windows Print Spooler is started.\n" + ex.Message, ReadMoreTextTitle = "Print Service Error" });
                }
                return pitems;
            }
        }

        /// <summary>
        /// Returns the first queue whose FullName equals pi.PrinterFullName, searching the same two
        /// sets as InstalledPrinters. It returns null when nothing matches, or when enumeration
        /// fails after a notification is published.
        /// </summary>
        public System.Printing.PrintQueue GetQueue(PrinterItem pi) {
            try {
                var localPrintServer = new LocalPrintServer();
                foreach (PrintQueue pq in localPrintServer.GetPrintQueues()) {
                    PrinterItem xxx = parse(pq);
                    if (xxx.PrinterFullName == pi.PrinterFullName) return pq;
                }
                foreach (PrintQueue pq in localPrintServer.GetPrintQueues(new[] { EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections, EnumeratedPrintQueueTypes.Shared })) {
                    PrinterItem xxx = parse(pq);
                    if (xxx.PrinterFullName == pi.PrinterFullName) return pq;
                }
            }
            catch (Exception ex) {
                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.NotificationAreaEvent>().Publish(new Events.NotificationAreaPayload() { ReadMoreText = "Error reading printers queue. Please check your windows permissions and that the Windows Print Spooler is started. (PriraVik.Client.Infrastructure.Services.GetQueue)\n" + ex.Message, ReadMoreTextTitle = "Print Service Error" });
            }
            return null;

        }

        /// <summary>
        /// Description starts as FullName, and a shared queue also gets its UNC in parentheses. A
        /// connection with FullName \\srv\LaserA, Name LaserA and share LaserA gives Description
        /// "LaserA On srv    (\\srv\LaserA)". A shared local queue keeps its FullName and appends
        /// \\machine\share.
        /// </summary>
        private PrinterItem parse(PrintQueue pq) {
            PrinterItem pp = new PrinterItem();
            pp.Description = pq.FullName;
            pp.Name = pq.Name;
            pp.Shared = pq.IsShared;
            pp.PrinterFullName = pq.FullName;
            if (pp.Shared) {
                pp.Shared = true;
                //------------------------
                // If this printer is a connection go get the fullname and pull off the printer name
                //------------------------
                pp.ShareName = pq.ShareName;
                if (pq.FullName.StartsWith(@"\\")) {
                    string[] splt = pq.FullName.Substring(2).Split(new char[] { '\\' });
                    // A connection FullName with no second segment keeps Description and an empty
                    // UNC, so the parentheses appended below are empty.
                    if (splt.Length > 1) {
                        pp.Description = pq.Name + " On " + splt[0];
                        pp.UNC = @"\\" + splt[0] + "\\" + pq.ShareName;
                    }
                } else {
                    pp.UNC = @"\\" + Environment.MachineName + "\\" + pq.ShareName;
                }
                pp.Description = pp.Description + "    (" + pp.UNC + ")";
            }
            return pp;
        }

        /// <summary>
        /// Queue names from a new PrintServer's default enumeration. Unlike InstalledPrinters, any
        /// exception here reaches the caller.
        /// </summary>
        public List<string> PrinterNames
        {
            get
            {
                List<string> pitems = new List<string>();

                var pserver = new PrintServer();
                foreach (PrintQueue pq in pserver.GetPrintQueues())
                {
                    pitems.Add(pq.Name);
                }

                return pitems;
            }
        }

        /// <summary>
        /// The reverse of GetSharedName. It finds the shared queue whose computed UNC equals share,
        /// ignoring case and surrounding spaces, and returns FullName for a connection but Name for
        /// a local queue. For example, "\\SRV\LaserA " matches a connection on srv shared as
        /// LaserA. It throws when no shared queue matches.
        /// </summary>
        public string GetPrinterName(string share)
        {
            List<SharedPrinter> printers = new List<SharedPrinter>();

            PrintServer printserver = new PrintServer();
            foreach (PrintQueue print in printserver.GetPrintQueues(new[] { EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections, EnumeratedPrintQueueTypes.Shared }))
            {

                string s1 = "";
                s1 = print.Name;

                if (print.IsShared)
                {
                    if (print.FullName.StartsWith(@"\\"))
                    {
                        string[] splt = print.FullName.Substring(2).Split(new char[] { '\\' });
                        if (splt.Length > 0)
                        {
                            var cShare = @"\\" + splt[0] + "\\" + print.ShareName;
                            if (cShare.Trim().ToLower() == share.Trim().ToLower())
                            {
                                return print.FullName;
                            }
                        }
                    }
                    else
                    {
                        var serverShare = @"\\" + Environment.MachineName + "\\" + print.ShareName;
                        if (serverShare.Trim().ToLower() == share.Trim().ToLower())
                        {
                            return print.Name;
                        }
                    }
                }
            }
            throw new Exception("The printer is not shared on the system.");
        }

        /// <summary>
        /// A connected queue's share is named with its print server, a local one with this machine.
        /// </summary>
        public string GetSharedName(string printerName)
        {
            List<SharedPrinter> printers = new List<SharedPrinter>();

            PrintServer printserver = new PrintServer();
            foreach (PrintQueue print in printserver.GetPrintQueues(new[] { EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections, EnumeratedPrintQueueTypes.Shared }))
            {
                // Names are compared case-insensitively, and an unshared queue never matches, so a
                // printer that exists but is not shared also reaches the throw below.
                if (print.Name.ToLower() == printerName.ToLower() && print.IsShared)
                {
                    return print.FullName.StartsWith(@"\\")
                        ? @"\\" + print.FullName.Substring(2).Split(new char[] { '\\' })[0] + "\\" + print.ShareName
                        : @"\\" + Environment.MachineName + "\\" + print.ShareName;
                }
            }
            throw new Exception("The printer is not shared on the system.");
        }

        /// <summary>
        /// Builds one SharedPrinter per shared queue using the same UNC rule as GetSharedName. Any
        /// enumeration error is swallowed and the printers gathered so far are returned.
        /// </summary>
        public List<SharedPrinter> SharedPrinters
        {
            get
            {
                List<SharedPrinter> printers = new List<SharedPrinter>();
                try
                {
                    PrintServer printserver = new PrintServer();
                    foreach (PrintQueue print in printserver.GetPrintQueues(new[] { EnumeratedPrintQueueTypes.Local, EnumeratedPrintQueueTypes.Connections, EnumeratedPrintQueueTypes.Shared }))
                    {
                        if (print.IsShared)
                        {
                            SharedPrinter sprint = new SharedPrinter();
                            sprint.PrinterName = print.Name;
                            sprint.ShareName = print.FullName.StartsWith(@"\\")
                                ? @"\\" + print.FullName.Substring(2).Split(new char[] { '\\' })[0] + "\\" + print.ShareName
                                : @"\\" + Environment.MachineName + "\\" + print.ShareName;
                            printers.Add(sprint);
                        }
                    }
                }
                catch (Exception)
                {
                }
                return printers;
            }
        }

        /// <summary>
        /// Returns the default queue's Name, or an empty string when it cannot be read.
        /// </summary>
        public string DefaultPrinterName
        {
            get
            {
                try
                {
                    var p = System.Printing.LocalPrintServer.GetDefaultPrintQueue();
                    return p.Name;
                }
                catch (Exception)
                {
                }
                return "";
            }
        }

    }

    /// <summary>
    /// ShareName holds the full UNC path built in SharedPrinters, not just the share name.
    /// </summary>
    public class SharedPrinter
    {
        public string PrinterName { get; set; }
        public string ShareName { get; set; }
        public SharedPrinter()
        {
            PrinterName = "";
            ShareName = "";
        }
    }
}
