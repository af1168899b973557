/*
 * Validates a typed license key for the key-entry step and reports progress through
 * LicenseViewModel. Init resets the view model with its change handler detached, then reattaches
 * it. After that, a Key change matching the six-group pattern locks key entry and hands
 * ValidateLicense to BackgroundWork; any other value clears the status. ValidateLicense loads the
 * license through ActivationClient, stores it in License and sets the message, icon, KeyValid and
 * KeyAllowed from the outcome.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;



namespace Renrivan.Licensing.Toolkit
{
	public class LicenseModel : ILicenseModel 
	{		
		public LicenseViewModel ViewModel { get; set; }

        public Renrivan.Licensing.SharePoint.LicenseData License { get; private set; }

		public void Init()
		{		
			ViewModel.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(ViewModel_PropertyChanged);
			
			ViewModel.Key = null;
			ViewModel.KeyValid = false;

			ViewModel.Info = null;
			ViewModel.Icon = Properties.Resources.BlankIcon;

			ViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ViewModel_PropertyChanged);			
		}

        public void Apply()
        {
        }


        
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{           
			// KeyValid is cleared first, so an accepted key stops counting as valid once edited;
			// Key must not be null here, since Regex.IsMatch throws ArgumentNullException on null
			// input.
			if (e.PropertyName == "Key")
			{				
				ViewModel.KeyValid = false;
				
				if(_fullKey.IsMatch(ViewModel.Key))
				{
					ViewModel.KeyAllowed = false;
					
                    ViewModel.Info = "Validating key...";
					ViewModel.Icon = Properties.Resources.CheckIcon;
					
					BackgroundWork work = new BackgroundWork();
					work.DoWork(ValidateLicense);
				}
				else
				{
					ViewModel.Info = null;
					ViewModel.Icon = Properties.Resources.BlankIcon;
				}
			}			
		}

		private void ValidateLicense()
		{
            using (var activationClient = new ActivationClient())
            {
                try
                {
                    License = activationClient.LoadLicense(ViewModel.Key);
                }
                catch (Exception e)
                {
                    License = null;

                    ViewModel.Info = "Unable to validate key.";
                    ViewModel.Icon = Properties.Resources.WarnIcon;
                    ViewModel.KeyAllowed = true;

                    // The rethrow leaves the method before the code after the using block runs, so
                    // the status and KeyAllowed reset above are the only cleanup on failure.
                    throw new ModelException("Unable to load license.", e);
                }
            }

            if (License != null)
            {
                ViewModel.Info = "Key is valid.";
                ViewModel.Icon = Properties.Resources.OkIcon;

                ViewModel.KeyValid = true;
            }
            else
            {
                ViewModel.Info = "Key is not valid.";
                ViewModel.Icon = Properties.Resources.FailIcon;
            }

			ViewModel.KeyAllowed = true;
		}

        /// <summary>
        /// Matches exactly six groups of five ASCII letters or digits joined by hyphens, 35
        /// characters in all, for example ABCDE-12345-abcde-FGHIJ-67890-KLMNO.
        /// </summary>
        private Regex _fullKey = new Regex(@"^([0-9A-Za-z]{5}-){5}[0-9A-Za-z]{5}$");
	}
}
