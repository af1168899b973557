/*
 * Storage used by ActivationContext; a null key from LoadKey counts as no activation there.
 */
using System;

namespace Renrivan.Licensing.SharePoint
{
    public interface IActivationProvider
    {
        ActivationData LoadData(string identifier);
        ActivationKey LoadKey(string identifier);
        void SaveActivation(string identifier, DateTime? validUntil, ActivationKey key);

    }
}
