/*
 * Serializable record of one activation: its identifiers, the farm, web application, site
 * collection or server it is bound to, the scope choosing among those, and an optional expiry.
 * Through IActivationData it builds a single canonical string from these values, uppercased and
 * culture-invariant, so the same data gives the same text on any machine.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Renrivan.Licensing;
using System.Globalization;

namespace Renrivan.Licensing.SharePoint
{
    [DataContract(Namespace = "http://schemas.renrivan.eu/Licensing/SharePoint/")]
    public sealed class ActivationData : IActivationData
    {
        [DataMember]
        public string Identifier { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public Guid FarmId { get; set; }

        [DataMember]
        public Guid WebApplicationId { get; set; }

        [DataMember]
        public Guid SiteCollectionId { get; set; }

        [DataMember]
        public Guid ServerId { get; set; }

        [DataMember]
        public string SecurityIdentifier { get; set; }

        [DataMember]
        public ActivationScope Scope { get; set; }

        [DataMember]
        public DateTime? ValidUntil { get; set; }

        [DataMember]
        public bool Freed { get; set; }

        /// <summary>
        /// Explicit implementation, reachable only through an IActivationData reference. Both
        /// identifiers must be non-empty, or it throws before building anything.
        /// </summary>
        string IActivationData.LoadActivationText()
        {
            if (string.IsNullOrEmpty(Identifier))
                throw new InvalidOperationException("Invalid identifier.");

            if (string.IsNullOrEmpty(SecurityIdentifier))
                throw new InvalidOperationException("Invalid security identifier.");

            var builder = new StringBuilder();

            builder.Append(Identifier.ToUpperInvariant());
            builder.Append(SecurityIdentifier.ToUpperInvariant());

            // Each scope appends the farm ID plus the IDs that narrow it; "N" gives 32 hex digits
            // without hyphens. For example, SiteCollection adds 96 characters after the
            // identifiers and EntireFarm 32. IDs outside the scope are ignored, and an undefined
            // scope value throws.
            switch (Scope)
            {
                case ActivationScope.EntireFarm:
                    builder.Append(FarmId.ToString("N", CultureInfo.InvariantCulture).ToUpperInvariant());
                    break;

                case ActivationScope.WebApplication:
                    builder.Append(FarmId.ToString("N", CultureInfo.InvariantCulture).ToUpperInvariant());
                    builder.Append(WebApplicationId.ToString("N", CultureInfo.InvariantCulture).ToUpperInvariant());
                    break;

                case ActivationScope.SiteCollection:
                    builder.Append(FarmId.ToString("N", CultureInfo.InvariantCulture).ToUpperInvariant());
                    builder.Append(WebApplicationId.ToString("N", CultureInfo.InvariantCulture).ToUpperInvariant());
                    builder.Append(SiteCollectionId.ToString("N", CultureInfo.InvariantCulture).ToUpperInvariant());
                    break;

                case ActivationScope.SingleServer:
                    builder.Append(FarmId.ToString("N", CultureInfo.InvariantCulture).ToUpperInvariant());
                    builder.Append(ServerId.ToString("N", CultureInfo.InvariantCulture).ToUpperInvariant());
                    break;

                default:
                    throw new InvalidOperationException("Invalid scope.");

            }

            // The expiry adds eight digits, year, month, day; time of day is dropped. Name and
            // Freed never enter the text.
            if (ValidUntil != null)
                builder.Append(ValidUntil.Value.ToString("yyyyMMdd", CultureInfo.InvariantCulture));

            return builder.ToString();
        }
    }
}
