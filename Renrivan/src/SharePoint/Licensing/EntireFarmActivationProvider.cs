/*
 * Stores and reads activation state for a licensed item in the SharePoint farm's persisted
 * property bag, so one activation covers the whole farm. Either constructor fixes the farm, taken
 * directly or from the current context's site. LoadData and LoadKey then read entries for an
 * identifier, under property names built by the base class helpers. SaveActivation writes both
 * entries and persists them.
 */
using System;
using System.Security.Permissions;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Security;
using Renrivan.Licensing;
using Renrivan.Licensing.SharePoint;

namespace Renrivan.SharePoint.Licensing
{
	[SharePointPermission(SecurityAction.InheritanceDemand, ObjectModel = true)]
	[SharePointPermission(SecurityAction.LinkDemand, ObjectModel = true)]
	public sealed class EntireFarmActivationProvider : ActivationProviderBase, IActivationProvider
	{
		private SPFarm _farm;

		public EntireFarmActivationProvider(SPFarm farm)
		{
			if (farm == null)
			{
				throw new ArgumentNullException("farm");
			}

			_farm = farm;
		}

		public EntireFarmActivationProvider(SPContext context)
		{
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}

			// Resolves the farm through the context's site and its web application.
			_farm = context.Site.WebApplication.Farm;
		}

		public ActivationData LoadData(string identifier)
		{
			if (_farm == null)
			{
				throw new InvalidOperationException("Farm missing.");
			}

			if (string.IsNullOrEmpty(identifier))
			{
				throw new ArgumentNullException("identifier");
			}

			// Name, farm id and security identifier describe the farm; only the expiry comes from
			// the property bag.
			return new ActivationData()
			{
				Name = _farm.DisplayName,
				Identifier = identifier,
				SecurityIdentifier = GetSecurityIdentifier(_farm),
				FarmId = _farm.Id,
				Scope = ActivationScope.EntireFarm,
				ValidUntil = GetValidUntilValue(_farm.Properties[GetValidUntilKey(identifier)])
			};
		}

		public ActivationKey LoadKey(string identifier)
		{
			if (_farm == null)
			{
				throw new InvalidOperationException("Farm missing.");
			}

			if (string.IsNullOrEmpty(identifier))
			{
				throw new ArgumentNullException("identifier");
			}

			return GetActivationValue(_farm.Properties[GetActivationKey(identifier)]);
		}

		public void SaveActivation(string identifier, DateTime? validUntil, ActivationKey key)
		{
			if (_farm == null)
			{
				throw new InvalidOperationException("Farm missing.");
			}

			if (string.IsNullOrEmpty(identifier))
			{
				throw new ArgumentNullException("identifier");
			}

			// Both entries are set before a single Update call, which saves the farm's property
			// bag; without Update the values would stay in memory only.
			_farm.Properties[GetValidUntilKey(identifier)] = FormatValidUntilValue(validUntil);
			_farm.Properties[GetActivationKey(identifier)] = FormatActivationValue(key);
			_farm.Update();
		}
	}
}
