// Stand-in for SharePoint's server object model (not the real product): an in-memory local farm
// holding this machine as its one server, the central administration and one content web
// application. Only the members that the Renrivan assembly calls are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Principal;

namespace Microsoft.SharePoint.Administration
{
    public sealed class SPFarm
    {
        static readonly SPFarm _local = new SPFarm();

        readonly string _administrator = Environment.UserName;

        SPFarm()
        {
            Id = Guid.NewGuid();
            DisplayName = "SharePoint_Config";
            Properties = new Hashtable();
            // The built-in network service account, which a farm may run under.
            DefaultServiceAccount = new SPProcessIdentity(new SecurityIdentifier("S-1-5-20"));
            Servers = new SPServerCollection(new SPServer(Environment.MachineName));
            Solutions = new SPSolutionCollection();
            AdministrationWebApplication = new SPAdministrationWebApplication(this, "SharePoint Central Administration v4", new Uri("http://" + Environment.MachineName.ToLowerInvariant() + ":2010/"));
            ContentService = new SPWebService(new SPWebApplication(this, "SharePoint - 80", new Uri("http://" + Environment.MachineName.ToLowerInvariant() + "/")));
        }

        public static SPFarm Local
        {
            get { return _local; }
        }

        public Guid Id { get; private set; }

        public string DisplayName { get; private set; }

        public Hashtable Properties { get; private set; }

        public SPProcessIdentity DefaultServiceAccount { get; private set; }

        public SPServerCollection Servers { get; private set; }

        public SPSolutionCollection Solutions { get; private set; }

        internal SPAdministrationWebApplication AdministrationWebApplication { get; private set; }

        internal SPWebService ContentService { get; private set; }

        /// <summary>
        /// The objects live in memory, so they keep their values without a configuration store.
        /// </summary>
        public void Update()
        {
        }

        public bool CurrentUserIsAdministrator()
        {
            return Environment.UserName == _administrator;
        }

        /// <summary>
        /// Finds a server or a web application of the farm by its id; null when there is none.
        /// </summary>
        public object GetObject(Guid id)
        {
            foreach (SPServer server in Servers)
            {
                if (server.Id == id)
                {
                    return server;
                }
            }

            foreach (SPWebApplication app in AllWebApplications)
            {
                if (app.Id == id)
                {
                    return app;
                }
            }

            return null;
        }

        internal IEnumerable<SPWebApplication> AllWebApplications
        {
            get
            {
                yield return AdministrationWebApplication;

                foreach (SPWebApplication app in ContentService.WebApplications)
                {
                    yield return app;
                }
            }
        }
    }

    public sealed class SPProcessIdentity
    {
        internal SPProcessIdentity(SecurityIdentifier securityIdentifier)
        {
            SecurityIdentifier = securityIdentifier;
        }

        public SecurityIdentifier SecurityIdentifier { get; private set; }
    }

    public enum SPServerRole
    {
        Invalid = 0,
        WebFrontEnd = 1,
        Application = 2,
        SingleServer = 3
    }

    public sealed class SPServer
    {
        internal SPServer(string name)
        {
            Id = Guid.NewGuid();
            DisplayName = name;
            Address = name;
            Role = SPServerRole.SingleServer;
            Properties = new Hashtable();
        }

        public Guid Id { get; private set; }

        public string DisplayName { get; private set; }

        public string Address { get; private set; }

        public SPServerRole Role { get; private set; }

        public Hashtable Properties { get; private set; }

        public void Update()
        {
        }
    }

    public sealed class SPServerCollection : IEnumerable<SPServer>
    {
        readonly List<SPServer> _servers;

        internal SPServerCollection(params SPServer[] servers)
        {
            _servers = new List<SPServer>(servers);
        }

        public SPServer this[Guid id]
        {
            get { return _servers.Find(s => s.Id == id); }
        }

        public IEnumerator<SPServer> GetEnumerator()
        {
            return _servers.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
