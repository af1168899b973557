/*
 * Keeps each package's expiry and activation key in the root web property bag of one site
 * collection and describes that site collection as activation data. LoadData has two forms, chosen
 * by the thread-static SandBox flag. Sandbox data carries the site URL and a fixed "BOX"
 * identifier without farm or web application ids. The other form carries the root web title, the
 * farm service account SID, and the farm and web application ids. SaveActivation writes both
 * entries and then persists the bag.
 */
using System;
using System.Security.Permissions;

using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Security;

using Renrivan.Licensing;
using Renrivan.Licensing.SharePoint;

namespace Renrivan.SharePoint.Licensing
{
    [SharePointPermission(SecurityAction.LinkDemand, ObjectModel = true)]
    [SharePointPermission(SecurityAction.InheritanceDemand, ObjectModel = true)]
    public sealed class SiteCollectionActivationProvider : ActivationProviderBase, IActivationProvider
    {
        /// <summary>
        /// ThreadStatic gives each thread its own flag. A value set on one thread is invisible to
        /// others and stays in effect for later providers on the same thread until changed.
        /// </summary>
        [ThreadStatic]
        private static bool _sandBox = false;
        private SPSite _site;

        public static bool SandBox
        {
            get { return _sandBox; }
            set { _sandBox = value; }
        }

        public SiteCollectionActivationProvider(SPSite site)
        {
            if (site == null)
            {
                throw new ArgumentNullException("site");
            }

            _site = site;
        }

        public SiteCollectionActivationProvider(SPContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            _site = context.Site;
        }

        #region IActivationProvider members

        public ActivationData LoadData(string identifier)
        {
            if (_site == null)
            {
                throw new InvalidOperationException("Site collection missing.");
            }

            if (string.IsNullOrEmpty(identifier))
            {
                throw new ArgumentNullException("identifier");
            }

            ActivationData data = new ActivationData();

            // The flag is read at call time, not at construction, so changing it after creating a
            // provider changes what LoadData returns.
            if (_sandBox)
            {
                data.Name = _site.Url;
                data.Identifier = identifier;
                data.SecurityIdentifier = "BOX";
                data.SiteCollectionId = _site.ID;
                data.Scope = ActivationScope.SiteCollection;
                // Expiry is read from the same root web entry in both forms.
                data.ValidUntil = GetValidUntilValue(_site.RootWeb.Properties[ActivationProviderBase.GetValidUntilKey(identifier)]);
            }
            else
            {
                data.Name = _site.RootWeb.Title;
                data.Identifier = identifier;
                data.SecurityIdentifier = GetSecurityIdentifier(_site.WebApplication.Farm);
                data.FarmId = _site.WebApplication.Farm.Id;
                data.WebApplicationId = _site.WebApplication.Id;
                data.SiteCollectionId = _site.ID;
                data.Scope = ActivationScope.SiteCollection;
                data.ValidUntil = GetValidUntilValue(_site.RootWeb.Properties[ActivationProviderBase.GetValidUntilKey(identifier)]);
            }

            return data;
        }

        public ActivationKey LoadKey(string identifier)
        {
            if (_site == null)
            {
                throw new InvalidOperationException("Site collection missing.");
            }

            if (string.IsNullOrEmpty(identifier))
            {
                throw new ArgumentNullException("identifier");
            }

            // A missing or empty entry gives null.
            return ActivationProviderBase.GetActivationValue(_site.RootWeb.Properties[ActivationProviderBase.GetActivationKey(identifier)]);
        }

        public void SaveActivation(string identifier, DateTime? validUntil, ActivationKey key)
        {
            if (_site == null)
            {
                throw new InvalidOperationException("Site collection missing.");
            }

            if (string.IsNullOrEmpty(identifier))
            {
                throw new ArgumentNullException("identifier");
            }

            // Both entries are written before the single Update that saves them; nulls passed in
            // are stored as empty strings.
            _site.RootWeb.Properties[ActivationProviderBase.GetValidUntilKey(identifier)] = ActivationProviderBase.FormatValidUntilValue(validUntil);
            _site.RootWeb.Properties[ActivationProviderBase.GetActivationKey(identifier)] = ActivationProviderBase.FormatActivationValue(key);
            _site.RootWeb.Properties.Update();
        }

        #endregion
    }
}
