/*
 * Retracts and deploys a SharePoint farm solution and its language packs through the local farm's
 * solution store. Deployment unpacks a zip from MainViewModel.LocalDirectory, adds and deploys the
 * base .wsp, then adds and deploys English (1033) and German (1031) packs taken from the "en" and
 * "de" folders. Retraction runs in reverse: packs with a nonzero locale first, then the solution,
 * each removed from the store once its timer job is gone. Both paths block the calling thread,
 * polling once a second, and throw InvalidOperationException when a job vanishes before the
 * expected state is reached.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using System.Threading;
using Microsoft.SharePoint.Administration;

namespace Renrivan.Licensing.Toolkit.Specific {
    public partial class DeploymentModel : Toolkit.DeploymentModel {
        protected override void BeginRetract( string name ) {
            var farm = SPFarm.Local;
            // A name such as "Tools.zip" becomes "Tools.wsp", which is matched against the store's
            // solution names ignoring case.
            var file = System.IO.Path.ChangeExtension( name, ".wsp" );
            SPSolution solution = null;
            foreach ( SPSolution s in farm.Solutions )
                if ( file.Equals( s.Name, StringComparison.OrdinalIgnoreCase ) ) {
                    solution = s;
                    break;
                }
            // When no stored solution matches, the method returns without doing anything.
            if ( solution != null ) {
                foreach ( SPSolutionLanguagePack pack in solution.LanguagePacks ) {
                    // Each deployed pack is retracted from the web applications it is deployed to,
                    // or globally if it has none, with a start time one day before now so the job
                    // is already due.
                    if ( pack.LocaleId != 0 && pack.Deployed ) {
                        if ( ( pack.DeploymentState & SPSolutionDeploymentState.WebApplicationDeployed ) != 0 )
                            pack.Retract( DateTime.Now - System.TimeSpan.FromDays( 1d ), pack.DeployedWebApplications );
                        else pack.Retract( DateTime.Now - System.TimeSpan.FromDays( 1d ) );
                    }
                }
                // The packs are copied into a list because removing entries from LanguagePacks
                // while enumerating that collection directly would disturb the enumeration.
                foreach ( SPSolutionLanguagePack pack in new List<SPSolutionLanguagePack>( solution.LanguagePacks ) ) {
                    if ( pack.LocaleId == 0 )
                        continue;
                    // Waits for the retraction job to finish; a pack still deployed with no job
                    // left means the retraction failed.
                    while ( pack.Deployed || pack.JobExists ) {
                        if ( !pack.JobExists )
                            throw new InvalidOperationException( string.Format( "Retracting {0} failed.", file ) );
                        Thread.Sleep( System.TimeSpan.FromSeconds( 1d ) );
                    }
                    // A pack is removed only after its retraction has completed.
                    solution.LanguagePacks.Remove( pack.LocaleId );
                }
                // The solution is retracted only after all its language packs with a nonzero
                // locale are gone.
                if ( solution.Deployed ) {
                    if ( ( solution.DeploymentState & SPSolutionDeploymentState.WebApplicationDeployed ) != 0 )
                        solution.Retract( DateTime.Now - System.TimeSpan.FromDays( 1d ), solution.DeployedWebApplications );
                    else solution.Retract( DateTime.Now - System.TimeSpan.FromDays( 1d ) );
                }
                while ( solution.Deployed || solution.JobExists ) {
                    if ( !solution.JobExists )
                        throw new InvalidOperationException( string.Format( "Retracting {0} failed.", file ) );
                    Thread.Sleep( System.TimeSpan.FromSeconds( 1d ) );
                }
                // Removal happens only after the wait loop confirms the solution is neither
                // deployed nor has a pending job.
                farm.Solutions.Remove( solution.SolutionId );
            }
        }
        protected override void EndRetract( string name ) {
        }
        protected override void BeginDeploy( string name ) {
            // For "Tools.zip" the archive is extracted into LocalDirectory\Tools, overwriting
            // files left from an earlier run.
            var path = System.IO.Path.Combine( MainViewModel.LocalDirectory, name );
            var dir = System.IO.Path.Combine( MainViewModel.LocalDirectory, System.IO.Path.GetFileNameWithoutExtension( name ) );

            using ( var archive = new Ionic.Zip.ZipFile( path ) ) {
                archive.ExtractAll( dir, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently );
            }

            var farm = SPFarm.Local;
            var file = System.IO.Path.ChangeExtension( name, ".wsp" );
            var package = System.IO.Path.Combine( dir, "Package" );
            var solutionPath = System.IO.Path.Combine( package, file );
            // The language packs sit at Package\en\Tools.wsp and Package\de\Tools.wsp beside the
            // base Package\Tools.wsp.
            var englishPackPath = System.IO.Path.Combine( System.IO.Path.Combine( package, "en" ), file );
            var germanPackPath = System.IO.Path.Combine( System.IO.Path.Combine( package, "de" ), file );
            var solution = farm.Solutions.Add( solutionPath );
            // Solutions with web application resources are deployed to every web application of
            // the content service; others are deployed globally.
            if ( solution.ContainsWebApplicationResource ) {
                var applications = new Collection<SPWebApplication>();
                foreach ( SPWebApplication app in SPWebService.ContentService.WebApplications )
                    applications.Add( app );
                solution.Deploy( DateTime.Now - System.TimeSpan.FromDays( 1d ), true, applications, true );
            }
            else solution.Deploy( DateTime.Now - System.TimeSpan.FromDays( 1d ), true, true );
            // Loops until the solution is deployed and its job has finished; a missing job before
            // deployment counts as failure.
            while ( !( solution.Deployed && !solution.JobExists ) ) {
                if ( !solution.JobExists )
                    throw new InvalidOperationException( string.Format( "Deploying {0} failed.", file ) );
                Thread.Sleep( System.TimeSpan.FromSeconds( 1d ) );
            }
            // Language packs are added only after the base solution is fully deployed.
            var englishPack = solution.LanguagePacks.Add( englishPackPath, 1033u );
            var germanPack = solution.LanguagePacks.Add( germanPackPath, 1031u );
            // The English pack's resource check decides the deployment target for both packs.
            if ( englishPack.ContainsWebApplicationResource ) {
                var applications = new Collection<SPWebApplication>();
                foreach ( SPWebApplication app in SPWebService.ContentService.WebApplications )
                    applications.Add( app );
                englishPack.Deploy( DateTime.Now - System.TimeSpan.FromDays( 1d ), true, applications, true );
                germanPack.Deploy( DateTime.Now - System.TimeSpan.FromDays( 1d ), true, applications, true );
            }
            else {
                englishPack.Deploy( DateTime.Now - System.TimeSpan.FromDays( 1d ), true, true );
                germanPack.Deploy( DateTime.Now - System.TimeSpan.FromDays( 1d ), true, true );
            }
            while ( !( englishPack.Deployed && !englishPack.JobExists && germanPack.Deployed && !germanPack.JobExists ) ) {
                // Fails as soon as either pack is neither deployed nor has a job still running.
                if ( !englishPack.Deployed && !englishPack.JobExists || !germanPack.Deployed && !germanPack.JobExists )
                    throw new InvalidOperationException( string.Format( "Deploying {0} failed.", file ) );
                Thread.Sleep( System.TimeSpan.FromSeconds( 1d ) );
            }
        }
        protected override void EndDeploy( string name ) {
        }
    }
}
