/*
 * Proxy step model: a view model with Init and Apply.
 */
namespace Renrivan.Licensing.Toolkit
{
    public interface IProxyModel
    {
        ProxyViewModel ViewModel { get; set; }

        void Init();

        void Apply();
    }

}
