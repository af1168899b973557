namespace Renrivan.Licensing
{
    /// <summary>
    /// Supplies the canonical text that an activation key is checked against.
    /// </summary>
    public interface IActivationData
    {
        string LoadActivationText();
    }
}
