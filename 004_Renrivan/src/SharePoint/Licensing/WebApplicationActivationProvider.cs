using System;
using System.Security.Permissions;
using Renrivan.Licensing;
using Renrivan.Licensing.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Security;
using SPContext = Microsoft.SharePoint.SPContext;

namespace Renrivan.SharePoint.Licensing {
    [SharePointPermission( SecurityAction.LinkDemand, ObjectModel = true )]
    [SharePointPermission( SecurityAction.InheritanceDemand, ObjectModel = true )]
    public sealed class WebApplicationActivationProvider : ActivationProviderBase, IActivationProvider {
        private SPWebApplication _app;
        public WebApplicationActivationProvider( SPWebApplication app ) {
            if ( app == null )
                throw new ArgumentNullException( "app" );
            _app = app;
        }
        public WebApplicationActivationProvider( SPContext context ) {
            if ( context == null )
                throw new ArgumentNullException( "context" );
            _app = context.Site.WebApplication;
        }
        public ActivationData LoadData( string identifier ) {
            if ( _app == null )
                throw new System.InvalidOperationException( "Web application missing." );
            if ( String.IsNullOrEmpty( identifier ) )
                throw new ArgumentNullException( "identifier" );
            return new ActivationData {
                Name = _app.DisplayName,
                Identifier = identifier,
                SecurityIdentifier = GetSecurityIdentifier( _app.Farm ),
                FarmId = _app.Farm.Id,
                WebApplicationId = _app.Id,
                Scope = ActivationScope.WebApplication,
                ValidUntil = GetValidUntilValue( _app.Properties[GetValidUntilKey( identifier )] )
            };
        }
        public ActivationKey LoadKey( string identifier ) {
            if ( _app == null )
                throw new System.InvalidOperationException( "Web application missing." );
            if ( String.IsNullOrEmpty( identifier ) )
                throw new ArgumentNullException( "identifier" );
            return GetActivationValue( _app.Properties[GetActivationKey( identifier )] );
        }
        public void SaveActivation( string identifier, Nullable<DateTime> validUntil, ActivationKey key ) {
            if ( _app == null )
                throw new System.InvalidOperationException( "Web application missing." );
            if ( String.IsNullOrEmpty( identifier ) )
                throw new ArgumentNullException( "identifier" );
            _app.Properties[GetValidUntilKey( identifier )] = FormatValidUntilValue( validUntil );
            _app.Properties[GetActivationKey( identifier )] = FormatActivationValue( key );
            _app.Update();
        }
    }
}
