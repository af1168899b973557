using System;
using Microsoft.SharePoint.Administration;
using Renrivan.Licensing;
using Renrivan.Licensing.SharePoint;
using Renrivan.SharePoint.Licensing;

namespace Renrivan.Examples
{
    /// <summary>
    /// What a licensed add-on does on the (stand-in) local farm: an activation signed with the
    /// vendor's master key is stored for the farm, and the add-on finds and verifies it.
    /// </summary>
    static class Program
    {
        const string Identifier = "RenrivanExample";

        static void Main()
        {
            EntireFarmActivationProvider provider = new EntireFarmActivationProvider(SPFarm.Local);
            IActivationProvider[] providers = new IActivationProvider[] { provider };

            using (ActivationMasterKey masterKey = new ActivationMasterKey())
            using (ActivationMasterKey otherKey = new ActivationMasterKey())
            {
                Console.WriteLine("Before the activation:    {0}", Verify(providers, masterKey.PublicKey));

                Activate(provider, masterKey.PrivateKey, null);
                Console.WriteLine("After the activation:     {0}", Verify(providers, masterKey.PublicKey));
                Console.WriteLine("With another public key:  {0}", Verify(providers, otherKey.PublicKey));

                Activate(provider, masterKey.PrivateKey, DateTime.UtcNow.Date.AddDays(-1));
                Console.WriteLine("Valid until yesterday:    {0}", Verify(providers, masterKey.PublicKey));
            }
        }

        static void Activate(IActivationProvider provider, string privateKey, DateTime? validUntil)
        {
            ActivationData data = provider.LoadData(Identifier);
            data.ValidUntil = validUntil;

            using (ActivationManager manager = new ActivationManager(privateKey))
            {
                provider.SaveActivation(Identifier, validUntil, manager.GenerateActivationKey(data));
            }
        }

        static ActivationState Verify(IActivationProvider[] providers, string publicKey)
        {
            return Renrivan.Licensing.SharePoint.ActivationContext.DetectCurrentContext(providers, providers[0], Identifier).Verify(publicKey);
        }
    }
}
