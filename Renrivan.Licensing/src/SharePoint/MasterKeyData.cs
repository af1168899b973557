/*
 * Serializable pair holding a public key string and a private key string.
 */
using System.Runtime.Serialization;

namespace Renrivan.Licensing.SharePoint
{
    [DataContract(Namespace = "http://schemas.renrivan.eu/Licensing/SharePoint/")]
    public class MasterKeyData
    {
        [DataMember]
        public string PublicKey { get; set; }

        [DataMember]
        public string PrivateKey { get; set; }
    }
}
