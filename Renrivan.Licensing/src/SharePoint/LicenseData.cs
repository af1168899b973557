/*
 * Serializable license record: key, name, description, seat count, scope, optional expiry, and
 * collections of packages, activations, files and manuals.
 */
using System;
using System.Runtime.Serialization;

namespace Renrivan.Licensing.SharePoint
{
    [DataContract(Namespace = "http://schemas.renrivan.eu/Licensing/SharePoint/")]
    public class LicenseData
    {
        /// <summary>
        /// Objects built in code start with empty, non-null collections; the private setters leave
        /// replacement to the serializer, since DataContractSerializer does not run this
        /// constructor.
        /// </summary>
        public LicenseData()
        {
            Packages = new PackageDataCollection();
            Activations = new ActivationDataCollection();
            Files = new FileDataCollection();
            Manuals = new ManualDataCollection();
        }

        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public PackageDataCollection Packages { get; private set; }

        [DataMember]
        public int Count { get; set; }

        [DataMember]
        public ActivationScope Scope { get; set; }

        [DataMember]
        public DateTime? ValidUntil { get; set; }

        [DataMember]
        public ActivationDataCollection Activations { get; private set; }
        
        [DataMember]
        public FileDataCollection Files { get; private set; }

        [DataMember]
        public ManualDataCollection Manuals { get; private set; }

    }
}
