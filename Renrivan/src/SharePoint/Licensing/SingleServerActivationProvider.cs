/*
 * Stores and reads activation state for a licensed item in one SharePoint server's persisted
 * property bag, so the activation is tied to that server rather than the farm. LoadData still
 * needs the farm, taking the security identifier and farm id from it, while the name, server id
 * and expiry come from the server. LoadKey and SaveActivation touch only the server, so they check
 * just _server.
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
	[SharePointPermission(SecurityAction.LinkDemand, ObjectModel = true)]
	[SharePointPermission(SecurityAction.InheritanceDemand, ObjectModel = true)]
	public sealed class SingleServerActivationProvider : ActivationProviderBase, IActivationProvider
	{
		private SPServer _server;
		private SPFarm _farm;

		public SingleServerActivationProvider(SPFarm farm, SPServer server)
		{
			if (farm == null)
			{
				throw new ArgumentNullException("farm");
			}

			if (server == null)
			{
				throw new ArgumentNullException("server");
			}

			_farm = farm;
			_server = server;
		}

		/// <summary>
		/// The farm comes from the context's site and web application, while the server is supplied
		/// by the caller.
		/// </summary>
		public SingleServerActivationProvider(SPContext context, SPServer server)
		{
			if (context == null)
			{
				throw new ArgumentNullException("context");
			}

			if (server == null)
			{
				throw new ArgumentNullException("server");
			}

			_farm = context.Site.WebApplication.Farm;
			_server = server;
		}

		public ActivationData LoadData(string identifier)
		{
			if (_server == null)
			{
				throw new InvalidOperationException("Server missing.");
			}

			if (_farm == null)
			{
				throw new InvalidOperationException("Farm missing.");
			}

			if (string.IsNullOrEmpty(identifier))
			{
				throw new ArgumentNullException("identifier");
			}

			// ValidUntil is read from this server's properties under the same key SaveActivation
			// writes, so a value saved on another server is not seen here.
			return new ActivationData()
			{
				Name = _server.DisplayName,
				Identifier = identifier,
				SecurityIdentifier = GetSecurityIdentifier(_farm),
				FarmId = _farm.Id,
				ServerId = _server.Id,
				Scope = ActivationScope.SingleServer,
				ValidUntil = GetValidUntilValue(_server.Properties[GetValidUntilKey(identifier)])
			};
		}

		public ActivationKey LoadKey(string identifier)
		{
			if (_server == null)
			{
				throw new InvalidOperationException("Server missing.");
			}

			if (string.IsNullOrEmpty(identifier))
			{
				throw new ArgumentNullException("identifier");
			}

			return GetActivationValue(_server.Properties[GetActivationKey(identifier)]);
		}

		public void SaveActivation(string identifier, DateTime? validUntil, ActivationKey key)
		{
			if (_server == null)
			{
				throw new InvalidOperationException("Server missing.");
			}

			if (string.IsNullOrEmpty(identifier))
			{
				throw new ArgumentNullException("identifier");
			}

			// Both entries are written to the server object, then Update persists them together
			// for that server only.
			_server.Properties[GetValidUntilKey(identifier)] = FormatValidUntilValue(validUntil);
			_server.Properties[GetActivationKey(identifier)] = FormatActivationValue(key);
			_server.Update();
		}
	}
}
