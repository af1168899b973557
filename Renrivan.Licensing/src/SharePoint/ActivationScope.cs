/*
 * Levels an activation can be bound to; each value selects which IDs ActivationData puts into its
 * activation text.
 */
using System.Runtime.Serialization;

namespace Renrivan.Licensing.SharePoint
{
    [DataContract(Namespace = "http://schemas.renrivan.eu/Licensing/SharePoint/")]
    public enum ActivationScope
    {
        [EnumMember]
        EntireFarm = 0,

        [EnumMember]
        WebApplication = 1,

        [EnumMember]
        SiteCollection = 2,

        [EnumMember]
        SingleServer = 3
    }
}
