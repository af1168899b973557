/*
 * Serializable package entry: identifier, target platform and name, listed in LicenseData's
 * Packages collection.
 */
using System.Runtime.Serialization;

namespace Renrivan.Licensing.SharePoint
{
    [DataContract(Namespace = "http://schemas.renrivan.eu/Licensing/SharePoint/")]
    public class PackageData
    {
        [DataMember]
        public string Identifier { get; set; }

        [DataMember]
        public PackagePlatform Platform { get; set; }

        [DataMember]
        public string Name { get; set; }
    }
}
