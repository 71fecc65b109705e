/*
 * Keeps an in-memory list of named jobs, keyed by id, that are still running and can report them.
 * Add skips an id that is already present. Remove drops every entry with that id. JobsRunning
 * joins the names and JobsRunningCount counts them. Each member calls initJobs first, so the list
 * is created before any use.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PriraVik.Client.Infrastructure.Services
{

    public class ExistingJobsThatMustAbortBeforeExit : IProcessRunningPreventingExit
    {
        List<Job> _RunningJobs;

        void initJobs()
        {
            if (_RunningJobs == null)
                _RunningJobs = new List<Job>();
        }

        public void Add(string name, string id)
        {
            initJobs();

            // A count below one means no job has this id yet, so adding ("A", "1") and then ("B",
            // "1") keeps only "A".
            if (_RunningJobs.Count(k => k.ID == id) < 1)
            {

                _RunningJobs.Add(new Job() { ID = id, Name = name });
            }
        }

        public string JobsRunning
        {
            get
            {
                initJobs();
                var str = "";
                foreach (var j in _RunningJobs)
                {
                    // Each name is followed by a newline, so jobs A and B give "A\nB\n", and an
                    // empty list gives "".
                    str += j.Name + Environment.NewLine;
                }

                return str;

            }
        }

        public int JobsRunningCount
        {
            get
            {
                initJobs();
                return _RunningJobs.Count;


            }
        }

        public void Remove(string id)
        {
            initJobs();
            // Every entry with this id is removed, and an unknown id changes nothing.
            _RunningJobs.RemoveAll(k => k.ID == id);

        }

        public ExistingJobsThatMustAbortBeforeExit()
        {
            this.initJobs();
        }
    }
    public class Job
    {
        public string ID { get; set; }
        public string Name { get; set; }

        public Job()
        {
            ID = "";
            Name = "";
        }
    }
}
