using System.Runtime.Serialization;

namespace Renrivan.Licensing.SharePoint
{
    /// <summary>
    /// The SharePoint product a package is built for. Values are serialized by name.
    /// </summary>
    [DataContract(Namespace = "http://schemas.renrivan.eu/Licensing/SharePoint/")]
    public enum PackagePlatform
    {
        [EnumMember]
        SPF = 0,

        [EnumMember]
        SPS = 1,

        [EnumMember]
        Sandbox = 2
    }
}
