/*
 * Serializable list of LicenseData records, sharing the same contract namespace as the others.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace Renrivan.Licensing.SharePoint
{
    [CollectionDataContract(Namespace = "http://schemas.renrivan.eu/Licensing/SharePoint/")]
    public class LicenseDataCollection : Collection<LicenseData>
    {
    }
}
