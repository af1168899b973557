/*
 * Activates and deactivates each licensed package against the activation service and records the
 * result through a storage provider picked by license scope. It also fetches package files and
 * manuals from the download address, sending the license key in a request header. Activate and
 * Deactivate share one provider for the chosen target id but open a new ActivationClient per
 * package, so a failure partway leaves earlier packages already changed. Manual stores the
 * downloaded bytes in a library of the Central Administration site, creating that library on first
 * use.
 */
using System;

using System.IO;
using System.Net;
using System.Threading;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Administration.Claims;

using Renrivan.Licensing;
using Renrivan.Licensing.SharePoint;

using Renrivan.SharePoint.Licensing;

namespace Renrivan.Licensing.Toolkit.Specific
{
    public partial class DeploymentModel : Renrivan.Licensing.Toolkit.DeploymentModel
    {
        protected override void Deactivate(Guid id)
        {
            IActivationProvider provider = CreateProvider(id);

            foreach (PackageData package in License.Packages)
            {
                using (ActivationClient client = new ActivationClient())
                {
                    ActivationData data = provider.LoadData(package.Identifier);
                    // The server-side activation is removed before local state is cleared. If
                    // DeleteActivation throws, the stored key stays and the remaining packages are
                    // not processed.
                    client.DeleteActivation(License.Key, data);

                    // Passing nulls makes the provider store empty strings, which read back as no
                    // expiry and no key.
                    provider.SaveActivation(package.Identifier, null, null);
                }
            }
        }

        protected override void Activate(Guid id)
        {
            IActivationProvider provider = CreateProvider(id);

            foreach (PackageData package in License.Packages)
            {
                using (ActivationClient client = new ActivationClient())
                {
                    ActivationData data = provider.LoadData(package.Identifier);
                    string value = client.CreateActivationKey(License.Key, data);

                    // A null key means the service refused. Throwing ends the loop and leaves the
                    // packages activated in earlier passes saved.
                    if (value == null)
                    {
                        throw new ApplicationException("Activation denied.");
                    }

                    provider.SaveActivation(package.Identifier, License.ValidUntil, ActivationKey.Parse(value));
                }
            }
        }
        
        protected override void Download(string name)
        {
            // The name is resolved relative to DownloadAddress, so it replaces that address's last
            // path segment unless the address ends with a slash.
            Uri address = new Uri(ActivationClient.DownloadAddress, name);
            string temp = Path.Combine(MainViewModel.LocalDirectory, name);

            using (WebClient client = new WebClient())
            {
                client.Headers.Add("X-LicenseKey", License.Key);
                client.DownloadFile(address, temp);
            }
        }

        protected override string CreateNoteLink()
        {
            SPWebApplication web = SPAdministrationWebApplication.Local;
            return web.Sites[""].Url.TrimEnd('/') + "/_admin/Solutions.aspx";
        }

        protected override void Manual(string name)
        {
            Byte[] buffer = null;
            Uri address = new Uri(ActivationClient.DownloadAddress, name);

            using (WebClient client = new WebClient())
            {
                client.Headers.Add("X-LicenseKey", License.Key);
                buffer = client.DownloadData(address);
            }

            SPWeb web = SPAdministrationWebApplication.Local.Sites[""].OpenWeb();
            SPFolder folder = null;

            // Any exception from the folder lookup is taken to mean the library is absent, so the
            // list is created under the same URL name and looked up again.
            try
            {
                folder = web.Folders["RenrivanManuals"];
            }
            catch
            {
                web.Lists.Add("RENRIVAN User Manuals", null, "RenrivanManuals", "00BFEA71-E717-4E80-AA17-D0C71B360101", 101, "100");
                folder = web.Folders["RenrivanManuals"];
            }

            folder.Files.Add(folder.Url + "/" + name, buffer, true);
        }

        /// <summary>
        /// The meaning of id depends on the scope: it is unused for the whole farm and otherwise
        /// names the server, web application or site collection.
        /// </summary>
        private IActivationProvider CreateProvider(Guid id)
        {
            switch (License.Scope)
            {
                case ActivationScope.EntireFarm:
                    return new EntireFarmActivationProvider(SPFarm.Local);

                case ActivationScope.SingleServer:
                    return new SingleServerActivationProvider(SPFarm.Local, SPFarm.Local.Servers[id]);

                case ActivationScope.WebApplication:
                    return new WebApplicationActivationProvider((SPWebApplication)SPFarm.Local.GetObject(id));

                case ActivationScope.SiteCollection:
                    // The thread-static sandbox flag must be set before the provider reads data,
                    // and here it follows the platform of the first package only.
                    SiteCollectionActivationProvider.SandBox = License.Packages[0].Platform == PackagePlatform.Sandbox;
                    return new SiteCollectionActivationProvider(new SPSite(id));

                default:
                    throw new InvalidOperationException();
            }
        }
    }
}
