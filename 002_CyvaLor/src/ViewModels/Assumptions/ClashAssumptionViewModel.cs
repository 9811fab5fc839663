/*
 * Container whose children's selections carry the clear-other-assumptions flag set to true.
 */
namespace CyvaLor.ViewModels.Assumptions
{
	public class ClashAssumptionViewModel : AssumptionContainerViewModel 
	{
		public ClashAssumptionViewModel()
		{
			ShouldClearOtherAssumptions = true;
		}
	}
}
