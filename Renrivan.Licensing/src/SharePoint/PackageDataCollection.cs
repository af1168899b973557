/*
 * Serializable list of PackageData, used as the Packages member of LicenseData.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace Renrivan.Licensing.SharePoint
{
    [CollectionDataContract(Namespace = "http://schemas.renrivan.eu/Licensing/SharePoint/")]
    public class PackageDataCollection : Collection<PackageData>
    {
    }
}
