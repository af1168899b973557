/*
 * Runs one deployment for a license and target on a background thread. It calls abstract steps
 * supplied by subclasses and reports each step's text and progress to a DeploymentViewModel. Init
 * starts the run, and ViewModel, License and Target must be set before it. The steps run in a
 * fixed order: deactivations, activations, downloads, then begin and end passes for retracting and
 * deploying each file, then manuals. An exception from any step stops the run and is rethrown as
 * BackgroundException on the thread that called Init, leaving DeploymentValid unset.
 */
namespace Renrivan.Licensing.Toolkit
{
    using Renrivan.Licensing.SharePoint;
    using System;
    
    public abstract class DeploymentModel : IDeploymentModel
    {
        public DeploymentViewModel ViewModel
        {
            get;
            set;
        }
        
        public LicenseData License
        {
            get;
            set;
        }
        
        public TargetData Target
        {
            get;
            set;
        }

        protected abstract void Deactivate(Guid id);
        protected abstract void Activate(Guid id);
        protected abstract void Download(string name);
        protected abstract string CreateNoteLink();
        protected abstract void BeginRetract(string name);
        protected abstract void EndRetract(string name);
        protected abstract void BeginDeploy(string name);
        protected abstract void EndDeploy(string name);
        protected abstract void Manual(string name);

        public void Init()
        {
            // Created on the calling thread, so that thread's synchronization context is the one
            // that receives failures.
            BackgroundWork backgroundWork = new BackgroundWork();
            
            backgroundWork.DoWork(Deploy);
        }
        
        public void Apply()
        {
        }

        void Deploy()
        {
            int deactivateCount = Target.DeactivateIds.Count;
            int activateCount = Target.ActivateIds.Count;
            int filesCountX2 = License.Files.Count * 2;
            // Counts one unit per item in the loops below. For 2 deactivations, 1 activation, 3
            // files and 1 manual: 2 + 1 + 4 downloads + 6 retract + 6 deploy + 1 = 20.
            int totalActions =
                deactivateCount + activateCount +
                (License.Files.Count + License.Manuals.Count) +
                filesCountX2 + filesCountX2 + License.Manuals.Count;

            ViewModel.ProgressMax = totalActions;
            ViewModel.ProgressValue = 0;
            
            foreach (Guid id in Target.DeactivateIds)
            {
                ViewModel.DeploymentInfo = string.Format("Deactivating {0}...", id);
                Deactivate(id);
                ViewModel.ProgressValue++;
            }
            
            foreach (Guid id in Target.ActivateIds)
            {
                ViewModel.DeploymentInfo = string.Format("Activating {0}...", id);
                Activate(id);
                ViewModel.ProgressValue++;
            }
            
            foreach (FileData file in License.Files)
            {
                ViewModel.DeploymentInfo = string.Format("Downloading {0}...", file.Name);
                Download(file.Name);
                ViewModel.ProgressValue++;
            }
            
            foreach (ManualData manual in License.Manuals)
            {
                ViewModel.DeploymentInfo = string.Format("Downloading {0}...", manual.Name);
                Download(manual.Name);
                ViewModel.ProgressValue++;
            }
            
            foreach (FileData file in License.Files)
            {
                // Retraction is skipped only when NoDeployment is set without DoUninstall.
                // Progress still advances, so the bar reaches ProgressMax either way.
                if (!MainViewModel.NoDeployment || MainViewModel.DoUninstall)
                {
                    // A fresh link is requested before each file's retraction and cleared once the
                    // deploy passes finish.
                    ViewModel.DeploymentNoteLink = CreateNoteLink();
                    ViewModel.DeploymentInfo = string.Format("Begin retracting {0}...", file.Name);
                    BeginRetract(file.Name);
                }
                
                ViewModel.ProgressValue++;
            }
            
            foreach (FileData file in License.Files)
            {
                if (!MainViewModel.NoDeployment || MainViewModel.DoUninstall)
                {
                    ViewModel.DeploymentInfo = string.Format("End retracting {0}...", file.Name);
                    EndRetract(file.Name);
                }
                
                ViewModel.ProgressValue++;
            }
            
            foreach (FileData file in License.Files)
            {
                // Unlike retraction, DoUninstall does not force deployment; NoDeployment alone
                // skips it.
                if (!MainViewModel.NoDeployment)
                {
                    ViewModel.DeploymentInfo = string.Format("Begin deploying {0}...", file.Name);
                    BeginDeploy(file.Name);
                }
                
                ViewModel.ProgressValue++;
            }

            foreach (FileData file in License.Files)
            {
                if (!MainViewModel.NoDeployment)
                {
                    ViewModel.DeploymentInfo = string.Format("End deploying {0}...", file.Name);
                    EndDeploy(file.Name);
                }
                
                ViewModel.ProgressValue++;
            }
            
            ViewModel.DeploymentNoteLink = null;
            
            foreach (ManualData manual in License.Manuals)
            {
                if (!MainViewModel.NoDeployment)
                {
                    ViewModel.DeploymentInfo = string.Format("Fetching {0}...", manual.Name);
                }
                
                // Manual runs even when NoDeployment is set; only the status text depends on the
                // flag.
                Manual(manual.Name);
                ViewModel.ProgressValue++;
            }
            
            ViewModel.DeploymentInfo = "To continue, click Next.";
            // Set only after every step has returned, so it marks a complete run.
            ViewModel.DeploymentValid = true;
        }
    }
}
