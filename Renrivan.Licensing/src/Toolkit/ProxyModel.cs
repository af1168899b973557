/*
 * Apply replaces the process-wide default web proxy from the page's fields, throwing
 * ModelException before any change when the address is missing or not a valid URI, so the old
 * default stays.
 */
namespace Renrivan.Licensing.Toolkit
{
    using System;
    using System.Net;

    /// <summary>
    /// Model behind the proxy page. Apply sets the proxy that later connections to the licensing
    /// service and its downloads use.
    /// </summary>
    public class ProxyModel : IProxyModel
    {
        public ProxyViewModel ViewModel { get; set; }

        public void Init()
        {
        }

        public void Apply()
        {
            // Without a custom proxy the address and credentials are ignored and the system
            // settings are used.
            if (!ViewModel.CustomProxy)
            {
                WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
                return;
            }

            if (string.IsNullOrEmpty(ViewModel.Address))
            {
                throw new ModelException("Proxy address missing.");
            }

            WebProxy proxy;

            try
            {
                proxy = new WebProxy(ViewModel.Address);
            }
            catch (UriFormatException e)
            {
                throw new ModelException("Invalid proxy address.", e);
            }

            // No user name means no credentials; a password alone is dropped.
            if (!string.IsNullOrEmpty(ViewModel.UserName))
            {
                proxy.Credentials = new NetworkCredential(ViewModel.UserName, ViewModel.Password);
            }

            WebRequest.DefaultWebProxy = proxy;
        }
    }
}
