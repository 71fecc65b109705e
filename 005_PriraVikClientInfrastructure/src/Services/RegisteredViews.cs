/*
 * Collects view registrations, each a name and a type, and hands them out sorted by name.
 * Duplicates are kept. Views builds a new array on each call, so callers cannot change the stored
 * list through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PriraVik.Client.Infrastructure.Services
{
    public class RegisteredViews : IRegisteredViews
    {
        private List<RegisteredView> _vs;

        public RegisteredViews()
        {
            _vs = new List<RegisteredView>();
        }

        public void Add(RegisteredView rc)
        {
            if (_vs == null)
                _vs = new List<RegisteredView>();

            _vs.Add(rc);
        }

        public RegisteredView[] Views
        {
            get
            {
                if (_vs == null)
                    return new RegisteredView[] { };

                else

                    return _vs.OrderBy(k => k.ViewName).ToArray();
            }

        }
    }

    public class RegisteredView
    {
        public string ViewName { get; set; }
        public Type ViewType { get; set; }
        public RegisteredView()
        {
            // Defaults to an empty name, so an unnamed view sorts before named ones.
            ViewName = "";
            ViewType = null;
        }
    }
}
