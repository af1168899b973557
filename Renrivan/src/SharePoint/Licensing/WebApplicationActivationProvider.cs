/*
 * Keeps each package's expiry and activation key in the property collection of one web
 * application. It describes that web application as activation data for web application scope,
 * with the farm service account SID and the farm and web application ids. A provider built from a
 * context uses the web application of the context's site. SaveActivation writes both entries and
 * then calls Update on the web application to persist them.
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
    public sealed class WebApplicationActivationProvider : ActivationProviderBase, IActivationProvider
    {
        private SPWebApplication _app;

        public WebApplicationActivationProvider(SPWebApplication app)
        {
            if (app == null)
            {
                throw new ArgumentNullException("app");
            }

            _app = app;
        }

        public WebApplicationActivationProvider(SPContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            _app = context.Site.WebApplication;
        }

        #region IActivationProvider members

        public ActivationData LoadData(string identifier)
        {
            if (_app == null)
            {
                throw new InvalidOperationException("Web application missing.");
            }

            if (string.IsNullOrEmpty(identifier))
            {
                throw new ArgumentNullException("identifier");
            }

            // Only farm and web application ids are filled; the site collection id keeps its
            // default.
            ActivationData data = new ActivationData();
            data.Name = _app.DisplayName;
            data.Identifier = identifier;
            data.SecurityIdentifier = GetSecurityIdentifier(_app.Farm);
            data.FarmId = _app.Farm.Id;
            data.WebApplicationId = _app.Id;
            data.Scope = ActivationScope.WebApplication;
            // A missing entry gives null, which reads as no expiry.
            data.ValidUntil = GetValidUntilValue(_app.Properties[ActivationProviderBase.GetValidUntilKey(identifier)]);

            return data;
        }

        public ActivationKey LoadKey(string identifier)
        {
            if (_app == null)
            {
                throw new InvalidOperationException("Web application missing.");
            }

            if (string.IsNullOrEmpty(identifier))
            {
                throw new ArgumentNullException("identifier");
            }

            // A missing or empty entry gives null rather than a parsed key.
            return ActivationProviderBase.GetActivationValue(_app.Properties[ActivationProviderBase.GetActivationKey(identifier)]);
        }

        public void SaveActivation(string identifier, DateTime? validUntil, ActivationKey key)
        {
            if (_app == null)
            {
                throw new InvalidOperationException("Web application missing.");
            }

            if (string.IsNullOrEmpty(identifier))
            {
                throw new ArgumentNullException("identifier");
            }

            // Both entries are changed in memory first, and Update then saves the whole web
            // application object at once. Nulls passed in end up stored as empty strings.
            _app.Properties[ActivationProviderBase.GetValidUntilKey(identifier)] = ActivationProviderBase.FormatValidUntilValue(validUntil);
            _app.Properties[ActivationProviderBase.GetActivationKey(identifier)] = ActivationProviderBase.FormatActivationValue(key);
            _app.Update();
        }

        #endregion
    }
}
