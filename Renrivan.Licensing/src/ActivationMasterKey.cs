/*
 * Generates a new 1024-bit RSA key pair and exposes it as XML. PublicKey omits the private
 * parameters and PrivateKey includes them; either string can be passed to ActivationManager.
 */
namespace Renrivan.Licensing
{
    using System;
    using System.Security.Cryptography;

    public sealed class ActivationMasterKey : IDisposable
    {
        readonly RSACryptoServiceProvider _signatureProvider;

        public string PublicKey
        {
            get
            {
                return _signatureProvider.ToXmlString(false);
            }
        }

        public string PrivateKey
        {
            get
            {
                return _signatureProvider.ToXmlString(true);
            }
        }

        public ActivationMasterKey()
        {
            // A new pair is created for each instance, so read both properties from the same
            // instance.
            _signatureProvider = new RSACryptoServiceProvider(1024);
        }

        public void Dispose()
        {
            _signatureProvider.Dispose();
        }
    }
}
