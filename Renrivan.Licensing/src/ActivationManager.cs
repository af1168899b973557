/*
 * Signs and verifies activation text with an RSA key loaded from its XML form.
 * GenerateActivationKey signs the UTF-8 bytes of the text from IActivationData with SHA-256 and
 * wraps the signature in an ActivationKey. VerifyActivationKey checks a key against the same text.
 * Signing needs the private parameters, such as ActivationMasterKey.PrivateKey, while verifying
 * works with the public XML alone.
 */
namespace Renrivan.Licensing
{
    using System;
    using System.Security.Cryptography;
    using System.Text;

    public sealed class ActivationManager : IDisposable
    {
        readonly RSACryptoServiceProvider _signatureProvider;
        
        public ActivationManager(string masterKey)
        {
            if (string.IsNullOrEmpty(masterKey))
            {
                throw new ArgumentNullException("masterKey");
            }
            
            _signatureProvider = new RSACryptoServiceProvider();
            // Loading public-only XML succeeds here; SignData then throws CryptographicException
            // because there is no private key.
            _signatureProvider.FromXmlString(masterKey);
        }
        
        public ActivationKey GenerateActivationKey(IActivationData data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            
            string value = data.LoadActivationText();
            
            if (string.IsNullOrEmpty(value))
            {
                throw new InvalidOperationException("Invalid activation data.");
            }
            
            // The verifying side must produce exactly the same text, character for character, or
            // the UTF-8 bytes differ and verification fails.
            byte[] signatureData = Encoding.UTF8.GetBytes(value);
            byte[] signature = _signatureProvider.SignData(signatureData, "SHA256");
            
            return new ActivationKey(signature);
        }

        public bool VerifyActivationKey(IActivationData data, ActivationKey key)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            
            byte[] signature = key.LoadSignature();
            
            if (signature == null)
            {
                throw new InvalidOperationException("Invalid activation key.");
            }
            
            string value = data.LoadActivationText();
            
            if (string.IsNullOrEmpty(value))
            {
                throw new InvalidOperationException("Invalid activation data.");
            }
            
            byte[] signatureData = Encoding.UTF8.GetBytes(value);
            
            // Returns false, rather than throwing, when the signature does not match the text's
            // SHA-256 hash under this key.
            return _signatureProvider.VerifyData(signatureData, "SHA256", signature);
        }

        public void Dispose()
        {
            _signatureProvider.Dispose();
        }
    }
}
