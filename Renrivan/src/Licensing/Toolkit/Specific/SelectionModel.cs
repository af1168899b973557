/*
 * Fills the selection list with the farm, servers, web applications or site collections that match
 * the license scope. Each item that already has an activation in License.Activations is marked by
 * matching the id field for that scope. After loading, activations not matched to any listed item
 * are counted as foreign. For example, 5 activations with 3 matched items give ForeignActivations
 * of 2. An unhandled scope lists nothing, so every activation counts as foreign.
 */
using System;
using System.Linq;

using System.ComponentModel;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Administration.Claims;

using Renrivan.Licensing;
using Renrivan.Licensing.SharePoint;

using Renrivan.SharePoint.Licensing;

namespace Renrivan.Licensing.Toolkit.Specific
{
    public class SelectionModel : Renrivan.Licensing.Toolkit.SelectionModel
    {
        protected override void LoadItems()
        {
            switch (License.Scope)
            {
                case ActivationScope.EntireFarm:
                    LoadFarm();
                    break;

                case ActivationScope.SingleServer:
                    LoadServer();
                    break;

                case ActivationScope.WebApplication:
                    LoadWebApp();
                    break;

                case ActivationScope.SiteCollection:
                    LoadSite();
                    break;
            }

            int total = License.Activations.Count();
            // Items are counted, not activations, so two activations for the same target count
            // once here and the extra one shows up as foreign.
            int listed = ViewModel.Items.Where(i => i.Activated).Count();
            ViewModel.ForeignActivations = total - listed;
            ViewModel.NotifyLoaded();
        }

        private void LoadFarm()
        {
            SPFarm farm = SPFarm.Local;

            SelectionViewItem item = new SelectionViewItem();
            item.Id = farm.Id;
            item.Name = farm.DisplayName;
            item.Description = "Your local farm.";

            // FirstOrDefault takes the first matching activation, and its Freed flag is the one
            // shown.
            ActivationData activation = License.Activations.Where(a => a.FarmId == item.Id).FirstOrDefault();

            if (activation != null)
            {
                // Activate preselects the item, while Activated records the current state used in
                // the foreign count.
                item.Activate = true;
                item.Activated = true;
                item.Freed = activation.Freed;
            }

            ViewModel.Items.Add(item);
        }

        private void LoadServer()
        {
            foreach (SPServer server in SPFarm.Local.Servers)
            {
                // Servers with the Invalid role are left out of the list, so activations for them
                // count as foreign.
                if (server.Role != SPServerRole.Invalid)
                {
                    SelectionViewItem item = new SelectionViewItem();
                    item.Id = server.Id;
                    item.Name = server.DisplayName;
                    item.Description = server.Address;

                    ActivationData activation = License.Activations.Where(a => a.ServerId == item.Id).FirstOrDefault();

                    if (activation != null)
                    {
                        item.Activate = true;
                        item.Activated = true;
                        item.Freed = activation.Freed;
                    }

                    ViewModel.Items.Add(item);
                }
            }
        }

        private void LoadWebApp()
        {
            foreach (SPWebApplication app in SPWebService.ContentService.WebApplications)
            {
                SelectionViewItem item = new SelectionViewItem();
                item.Id = app.Id;
                item.Name = app.DisplayName;
                // The default-zone public URL describes each web application.
                item.Description = app.GetResponseUri(SPUrlZone.Default).AbsoluteUri;

                ActivationData activation = License.Activations.Where(a => a.WebApplicationId == item.Id).FirstOrDefault();

                if (activation != null)
                {
                    item.Activate = true;
                    item.Activated = true;
                    item.Freed = activation.Freed;
                }

                ViewModel.Items.Add(item);
            }
        }

        private void LoadSite()
        {
            foreach (SPWebApplication app in SPWebService.ContentService.WebApplications)
            {
                foreach (SPSite site in app.Sites)
                {
                    // Only site collections whose root web grants the current user full
                    // permissions are listed; activations on the others count as foreign.
                    if (site.RootWeb.DoesUserHavePermissions(SPBasePermissions.FullMask))
                    {
                        SelectionViewItem item = new SelectionViewItem();
                        item.Id = site.ID;
                        item.Name = site.RootWeb.Title;
                        item.Description = site.Url;

                        ActivationData activation = License.Activations.Where(a => a.SiteCollectionId == item.Id).FirstOrDefault();

                        if (activation != null)
                        {
                            item.Activate = true;
                            item.Activated = true;
                            item.Freed = activation.Freed;
                        }

                        ViewModel.Items.Add(item);
                    }
                }
            }
        }
    }
}
