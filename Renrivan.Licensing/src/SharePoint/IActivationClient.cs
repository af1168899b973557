/*
 * Service contract with three operations: load a license by its key, create an activation key
 * string for activation data under a license, and delete such an activation.
 */
using System.ServiceModel;

namespace Renrivan.Licensing.SharePoint
{
    [ServiceContract(Name="ActivationClient", Namespace="http://schemas.renrivan.eu/Licensing/SharePoint/")]
    public interface IActivationClient
    {
        [OperationContract]
        LicenseData LoadLicense(string licenseKey);

        [OperationContract]
        string CreateActivationKey(string licenseKey, ActivationData data);

        [OperationContract]
        void DeleteActivation(string licenseKey, ActivationData data);
    }
}
