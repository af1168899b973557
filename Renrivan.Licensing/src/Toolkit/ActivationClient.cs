/*
 * Calls the remote activation service through a WCF channel over HTTPS with no client credentials.
 * Loading a license, creating an activation key and deleting an activation each forward directly
 * to the service contract. The service address comes from an environment variable or a fixed
 * default, and it also yields the download location.
 */
namespace Renrivan.Licensing.Toolkit
{
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using Renrivan.Licensing.SharePoint;

    public class ActivationClient : ClientBase<IActivationClient>, IActivationClient
    {
        /// <summary>
        /// The service's base address; the environment variable RENRIVAN_LICENSING_SERVICE points
        /// it at another service, such as a local stand-in.
        /// </summary>
        static readonly Uri ServiceAddress = new Uri(Environment.GetEnvironmentVariable("RENRIVAN_LICENSING_SERVICE") ?? "https://licensing.vendor.example/");
        /// <summary>
        /// Relative resolution replaces the base's last path segment when the base has no trailing
        /// slash. A base ending in "/lic" rather than "/lic/" loses "lic" from both addresses.
        /// </summary>
        public static readonly Uri EndpointAddress = new Uri(ServiceAddress, "ActivationClient.svc");
        public static readonly Uri DownloadAddress = new Uri(ServiceAddress, "Download/");
        
        static Binding ActivationBinding
        {
            get
            {
                BasicHttpBinding binding = new BasicHttpBinding();
                
                // Transport security needs an https address; an http base address is rejected when
                // the channel is built.
                binding.Security.Mode = BasicHttpSecurityMode.Transport;
                binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
                
                return binding;
            }
        }

        static EndpointAddress ActivationAddress
        {
            get
            {
                return new EndpointAddress(EndpointAddress);
            }
        }
        
        public ActivationClient()
            : base(ActivationBinding, ActivationAddress)
        {
        }
        
        public LicenseData LoadLicense(string licenseKey)
        {
            return this.Channel.LoadLicense(licenseKey);
        }

        public string CreateActivationKey(string licenseKey, ActivationData data)
        {
            return this.Channel.CreateActivationKey(licenseKey, data);
        }
        
        public void DeleteActivation(string licenseKey, ActivationData data)
        {
            this.Channel.DeleteActivation(licenseKey, data);
        }
    }
}
