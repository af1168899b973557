/*
 * Shared helpers for the activation providers. They name the per-package property bag entries and
 * convert stored strings to and from values, using an empty string to mean no value. Dates
 * round-trip as yyyyMMdd text, and keys go through ActivationKey.ToString and Parse.
 */
using System;
using System.Text;
using System.Security.Permissions;
using System.Security.Principal;
using System.Globalization;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Security;

using Renrivan.Licensing;
using Renrivan.Licensing.SharePoint;

namespace Renrivan.SharePoint.Licensing
{
    [SharePointPermission(SecurityAction.LinkDemand, ObjectModel = true)]
    [SharePointPermission(SecurityAction.InheritanceDemand, ObjectModel = true)]
    public abstract class ActivationProviderBase
    {
        protected static string GetSecurityIdentifier(SPFarm farm)
        {
            if (farm == null)
            {
                throw new ArgumentNullException("farm");
            }

            // The service account SID is written as uppercase hex, two characters per byte, so the
            // string is twice BinaryLength long; a byte of 10 becomes "0A".
            SecurityIdentifier id = farm.DefaultServiceAccount.SecurityIdentifier;
            Byte[] bytes = new Byte[id.BinaryLength];
            id.GetBinaryForm(bytes, 0);
            StringBuilder builder = new StringBuilder();

            for (int i = 0; i < bytes.Length; i++)
            {
                builder.Append(bytes[i].ToString("X2", CultureInfo.InvariantCulture));
            }

            return builder.ToString();
        }

        protected static string FormatValidUntilValue(DateTime? value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            // Only the date part is kept, so a value read back is at midnight.
            return value.Value.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
        }

        protected static DateTime? GetValidUntilValue(object data)
        {
            // Non-string data and empty strings both read as no expiry. A non-empty string not in
            // yyyyMMdd form makes ParseExact throw.
            string value = data as string;

            if (string.IsNullOrEmpty(value))
            {
                return null;
            }

            return DateTime.ParseExact(value, "yyyyMMdd", CultureInfo.InvariantCulture);
        }

        protected static string GetValidUntilKey(string identifier)
        {
            if (string.IsNullOrEmpty(identifier))
            {
                throw new ArgumentNullException("identifier");
            }

            // For identifier "abc" this gives "hps_lic_abc_ValidUntil".
            return string.Format(CultureInfo.InvariantCulture, "hps_lic_{0}_ValidUntil", identifier);
        }

        protected static string FormatActivationValue(ActivationKey value)
        {
            if (value != null)
            {
                return value.ToString();
            }

            return string.Empty;
        }

        protected static ActivationKey GetActivationValue(object data)
        {
            // A missing entry or empty string reads as no key, matching the empty string written
            // for a null key.
            string value = data as string;

            if (string.IsNullOrEmpty(value))
            {
                return null;
            }

            return ActivationKey.Parse(value);
        }

        protected static string GetActivationKey(string identifier)
        {
            if (string.IsNullOrEmpty(identifier))
            {
                throw new ArgumentNullException("identifier");
            }

            // For identifier "abc" this gives "hps_lic_abc", distinct from the expiry entry of the
            // same package.
            return string.Format(CultureInfo.InvariantCulture, "hps_lic_{0}", identifier);
        }
    }
}
