/*
 * Selection step model: its view model, a settable license, a read-only target, plus Init and
 * Apply.
 */
namespace Renrivan.Licensing.Toolkit
{
    public interface ISelectionModel
    {
        SelectionViewModel ViewModel { get; set; }

        Renrivan.Licensing.SharePoint.LicenseData License { get; set; }

        TargetData Target { get; }

        void Init();

        void Apply();
    }
}
