// Stand-in for SharePoint's server object model (not the real product): the web applications of
// the in-memory farm, each with a root site collection.
using System;
using System.Collections;
using System.Collections.ObjectModel;

namespace Microsoft.SharePoint.Administration
{
    public class SPWebApplication
    {
        readonly Uri _url;

        internal SPWebApplication(SPFarm farm, string name, Uri url)
        {
            Id = Guid.NewGuid();
            Farm = farm;
            DisplayName = name;
            Properties = new Hashtable();
            _url = url;
            Sites = new SPSiteCollection(new SPSite(this, url.AbsoluteUri, name));
        }

        public Guid Id { get; private set; }

        public SPFarm Farm { get; private set; }

        public string DisplayName { get; private set; }

        public Hashtable Properties { get; private set; }

        public SPSiteCollection Sites { get; private set; }

        public Uri GetResponseUri(SPUrlZone zone)
        {
            return _url;
        }

        public void Update()
        {
        }
    }

    public sealed class SPAdministrationWebApplication : SPWebApplication
    {
        internal SPAdministrationWebApplication(SPFarm farm, string name, Uri url)
            : base(farm, name, url)
        {
        }

        public static SPAdministrationWebApplication Local
        {
            get { return SPFarm.Local.AdministrationWebApplication; }
        }
    }

    public sealed class SPWebService
    {
        internal SPWebService(params SPWebApplication[] applications)
        {
            WebApplications = new ReadOnlyCollection<SPWebApplication>(applications);
        }

        public static SPWebService ContentService
        {
            get { return SPFarm.Local.ContentService; }
        }

        public ReadOnlyCollection<SPWebApplication> WebApplications { get; private set; }
    }
}
