/*
 * Caption node view model; adds nothing beyond the inherited Text.
 */
namespace CyvaLor.ViewModels.Examples
{
    public class CaptionViewModel : TextExampleViewModel
    {
    }
}
