/*
 * Serializable list of ActivationData, used as the Activations member of LicenseData.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace Renrivan.Licensing.SharePoint
{
    [CollectionDataContract(Namespace = "http://schemas.renrivan.eu/Licensing/SharePoint/")]
    public class ActivationDataCollection : Collection<ActivationData>
    {
    }
}
