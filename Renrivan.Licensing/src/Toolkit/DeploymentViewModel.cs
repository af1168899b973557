/*
 * Holds the deployment screen's progress, status text, note link and completion flag. Each
 * property is backed by an ObservablePropery created in the constructor. The factory receives a
 * way to reach the PropertyChanged event, and each backing object gets a lambda that refers to its
 * public property.
 */
namespace Renrivan.Licensing.Toolkit
{
    using System;
    using System.ComponentModel;
    using System.Linq.Expressions;

    public class DeploymentViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Assigned only in the constructor; reading or writing a property goes straight to its
        /// backing object.
        /// </summary>
        ObservablePropery<int> _progressMax;
        ObservablePropery<int> _progressValue;
        ObservablePropery<string> _deploymentInfo;
        ObservablePropery<string> _deploymentNoteLink;
        ObservablePropery<bool> _deploymentValid;
        
        public int ProgressMax
        {
            get
            {
                return _progressMax.Value;
            }
            
            set
            {
                _progressMax.Value = value;
            }
        }
        
        public int ProgressValue
        {
            get
            {
                return _progressValue.Value;
            }
            
            set
            {
                _progressValue.Value = value;
            }
        }
        
        public string DeploymentInfo
        {
            get
            {
                return _deploymentInfo.Value;
            }
            
            set
            {
                _deploymentInfo.Value = value;
            }
        }
        
        public string DeploymentNoteLink
        {
            get
            {
                return _deploymentNoteLink.Value;
            }

            set
            {
                _deploymentNoteLink.Value = value;
            }
        }
        
        public bool DeploymentValid
        {
            get
            {
                return _deploymentValid.Value;
            }
            
            set
            {
                _deploymentValid.Value = value;
            }
        }

        public DeploymentViewModel()
        {
            // The lambda reads the event's delegate each time it runs, so handlers subscribed
            // after construction are still seen.
            Func<PropertyChangedEventHandler> getPropertyChanged = () => this.PropertyChanged;
            ObservableProperyFactory factory = new ObservableProperyFactory(getPropertyChanged);
            
            // Each lambda names the property its field backs, so keep each pair matched when
            // adding or renaming a property.
            _progressMax = factory.Create<int>(() => this.ProgressMax);
            _progressValue = factory.Create<int>(() => this.ProgressValue);
            _deploymentInfo = factory.Create<string>(() => this.DeploymentInfo);
            _deploymentNoteLink = factory.Create<string>(() => this.DeploymentNoteLink);
            _deploymentValid = factory.Create<bool>(() => this.DeploymentValid);
        }
    }
}
