/*
 * Serializable entry naming one file, listed in LicenseData's Files collection.
 */
using System.Runtime.Serialization;

namespace Renrivan.Licensing.SharePoint
{
    [DataContract(Namespace = "http://schemas.renrivan.eu/Licensing/SharePoint/")]
    public class FileData
    {
        [DataMember]
        public string Name { get; set; }
    }
}
