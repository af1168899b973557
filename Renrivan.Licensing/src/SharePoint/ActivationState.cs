/*
 * Results of ActivationContext.Verify, which checks for a missing key first.
 */
namespace Renrivan.Licensing.SharePoint
{
    public enum ActivationState
    {
        Valid = 0,
        MissingKey = 1,
        InvalidKey = 2,
        TrialExpired = 3
    }
}
