// Stand-in for SharePoint's server object model (not the real product): site collections, their
// root webs with property bags, document libraries and files, all in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using Microsoft.SharePoint.Administration;

namespace Microsoft.SharePoint
{
    public enum SPBasePermissions : ulong
    {
        EmptyMask = 0,
        FullMask = ulong.MaxValue
    }

    public enum SPUrlZone
    {
        Default = 0
    }

    public sealed class SPContext
    {
        public SPSite Site { get; private set; }
    }

    public sealed class SPSite
    {
        internal SPSite(SPWebApplication app, string url, string title)
        {
            ID = Guid.NewGuid();
            Url = url.TrimEnd('/');
            WebApplication = app;
            RootWeb = new SPWeb(this, title);
        }

        /// <summary>
        /// Opens the site collection with this id in any web application of the local farm.
        /// </summary>
        public SPSite(Guid id)
        {
            foreach (SPWebApplication app in SPFarm.Local.AllWebApplications)
            {
                foreach (SPSite site in app.Sites)
                {
                    if (site.ID == id)
                    {
                        ID = site.ID;
                        Url = site.Url;
                        WebApplication = site.WebApplication;
                        RootWeb = site.RootWeb;
                        return;
                    }
                }
            }

            throw new FileNotFoundException("The site collection " + id + " could not be found.");
        }

        public Guid ID { get; private set; }

        public string Url { get; private set; }

        public SPWebApplication WebApplication { get; private set; }

        public SPWeb RootWeb { get; private set; }

        public SPWeb OpenWeb()
        {
            return RootWeb;
        }
    }

    public sealed class SPSiteCollection : IEnumerable<SPSite>
    {
        readonly List<SPSite> _sites;

        internal SPSiteCollection(params SPSite[] sites)
        {
            _sites = new List<SPSite>(sites);
        }

        /// <summary>
        /// The site collection at a server-relative address; "" is the root site collection.
        /// </summary>
        public SPSite this[string url]
        {
            get
            {
                foreach (SPSite site in _sites)
                {
                    if (string.Equals(new Uri(site.Url + "/").AbsolutePath.Trim('/'), url.Trim('/'), StringComparison.OrdinalIgnoreCase))
                    {
                        return site;
                    }
                }

                throw new ArgumentException("No site collection at " + url + ".", "url");
            }
        }

        public IEnumerator<SPSite> GetEnumerator()
        {
            return _sites.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public sealed class SPWeb
    {
        readonly SPSite _site;

        internal SPWeb(SPSite site, string title)
        {
            _site = site;
            Title = title;
            Properties = new SPPropertyBag();
            Folders = new SPFolderCollection();
            Lists = new SPListCollection(Folders);
        }

        public string Title { get; private set; }

        public SPPropertyBag Properties { get; private set; }

        public SPFolderCollection Folders { get; private set; }

        public SPListCollection Lists { get; private set; }

        /// <summary>
        /// The farm's administrator holds every permission.
        /// </summary>
        public bool DoesUserHavePermissions(SPBasePermissions permissionMask)
        {
            return _site.WebApplication.Farm.CurrentUserIsAdministrator();
        }
    }

    public sealed class SPPropertyBag : StringDictionary
    {
        public void Update()
        {
        }
    }

    public sealed class SPListCollection
    {
        readonly SPFolderCollection _folders;

        internal SPListCollection(SPFolderCollection folders)
        {
            _folders = folders;
        }

        /// <summary>
        /// Creates a list whose root folder has the given web-relative address.
        /// </summary>
        public Guid Add(string title, string description, string url, string featureId, int templateType, string docTemplateType)
        {
            _folders.Add(new SPFolder(url));

            return Guid.NewGuid();
        }
    }

    public sealed class SPFolderCollection
    {
        readonly Dictionary<string, SPFolder> _folders = new Dictionary<string, SPFolder>(StringComparer.OrdinalIgnoreCase);

        public SPFolder this[string url]
        {
            get
            {
                SPFolder folder;

                if (!_folders.TryGetValue(url, out folder))
                {
                    throw new ArgumentException("The folder " + url + " does not exist.", "url");
                }

                return folder;
            }
        }

        internal void Add(SPFolder folder)
        {
            _folders.Add(folder.Url, folder);
        }
    }

    public sealed class SPFolder
    {
        internal SPFolder(string url)
        {
            Url = url;
            Files = new SPFileCollection();
        }

        public string Url { get; private set; }

        public SPFileCollection Files { get; private set; }
    }

    public sealed class SPFileCollection
    {
        readonly Dictionary<string, byte[]> _files = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);

        public void Add(string urlOfFile, byte[] file, bool overwrite)
        {
            if (!overwrite && _files.ContainsKey(urlOfFile))
            {
                throw new InvalidOperationException("The file " + urlOfFile + " already exists.");
            }

            _files[urlOfFile] = file;
        }
    }
}
