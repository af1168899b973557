/*
 * Holds one identifier's stored activation data and key together with the provider they were
 * loaded from, and checks that key against a public key. DetectCurrentContext picks the provider;
 * Verify reports a state, Load copies stored fields out, and Save writes a new key and expiry
 * through the same provider.
 */
using System;
using System.Collections.Generic;

namespace Renrivan.Licensing.SharePoint
{
    public sealed class ActivationContext
    {
        /// <summary>
        /// Save writes back through this provider, so data returns to wherever it was read.
        /// </summary>
        private IActivationProvider _provider;
        private ActivationData _data;
        private ActivationKey _key;

        /// <summary>
        /// Data and key are both loaded here and either may be null; Load, Save and Verify check
        /// for that when called.
        /// </summary>
        public ActivationContext(IActivationProvider provider, string identifier)
        {
            if (provider == null)
                throw new ArgumentNullException("provider");

            if (string.IsNullOrEmpty(identifier))
                throw new ArgumentNullException("identifier");

            _data = provider.LoadData(identifier);
            _key = provider.LoadKey(identifier);
            _provider = provider;
        }

        /// <summary>
        /// DetectCurrentContext passes the key it already loaded, so LoadKey is not called a second
        /// time for that provider.
        /// </summary>
        private ActivationContext(IActivationProvider provider, string identifier, ActivationKey key)
        {
            if (key == null)
                throw new ArgumentNullException("key");

            if (provider == null)
                throw new ArgumentNullException("provider");

            if (string.IsNullOrEmpty(identifier))
                throw new ArgumentNullException("identifier");

            _data = provider.LoadData(identifier);
            _provider = provider;
            _key = key;
        }

        public static ActivationContext DetectCurrentContext(IEnumerable<IActivationProvider> availableProviders, IActivationProvider fallbackProvider, string identifier)
        {
            if (availableProviders == null)
                throw new ArgumentNullException("availableProviders");

            if (fallbackProvider == null)
                throw new ArgumentNullException("fallbackProvider");

            if (string.IsNullOrEmpty(identifier))
                throw new ArgumentNullException("identifier");

            // Enumeration order sets priority: the first provider returning a non-null key wins.
            // An empty sequence goes straight to the fallback.
            foreach (var provider in availableProviders)
            {
                var key = provider.LoadKey(identifier);

                if (key != null)
                    return new ActivationContext(provider, identifier, key);
            }

            // The fallback's key may be null, and Verify then returns MissingKey.
            return new ActivationContext(fallbackProvider, identifier);
        }

        public void Load(ActivationData data)
        {
            if (_data == null)
                throw new InvalidOperationException("Data missing.");

            if (data == null)
                throw new ArgumentNullException("data");

            // Only identity and scope are copied; the target's ValidUntil and Freed stay
            // unchanged.
            data.Name = _data.Name;

            data.Identifier = _data.Identifier;
            data.SecurityIdentifier = _data.SecurityIdentifier;

            data.FarmId = _data.FarmId;
            data.WebApplicationId = _data.WebApplicationId;
            data.SiteCollectionId = _data.SiteCollectionId;
            data.ServerId = _data.ServerId;

            data.Scope = _data.Scope;
        }

        public void Save(DateTime? validUntil, ActivationKey key)
        {
            if (_provider == null)
                throw new InvalidOperationException("Provider missing.");

            if (_data == null)
                throw new InvalidOperationException("Data missing.");

            // The provider is called first, so if it throws, the cached ValidUntil keeps its old
            // value.
            _provider.SaveActivation(_data.Identifier, validUntil, key);

            _data.ValidUntil = validUntil;
        }

        public ActivationState Verify(string publicKey)
        {
            if (string.IsNullOrEmpty(publicKey))
                throw new ArgumentNullException("publicKey");

            if (_data == null)
                throw new InvalidOperationException("Data missing.");

            if (_key == null)
                return ActivationState.MissingKey;

            using (var manager = new ActivationManager(publicKey))
            {
                if (manager.VerifyActivationKey(_data, _key))
                {
                    // Expiry is checked only after the key verifies, so an invalid key with a past
                    // date gives InvalidKey. A null ValidUntil never expires.
                    if (_data.ValidUntil.HasValue)
                    {
                        if (_data.ValidUntil.Value < DateTime.UtcNow)
                            return ActivationState.TrialExpired;
                    }

                    return ActivationState.Valid;
                }
                else
                    return ActivationState.InvalidKey; 
            }
        }
    }
}
