/*
 * Holds one diagram image and hands the media-loading checks and the download to it. With no
 * image, loading never counts as complete and downloading does nothing.
 */
namespace CyvaLor.ViewModels.Assumptions
{
	public class FormulaDiagramViewModel : AssumptionViewModelBase
	{
		private ImageViewModel _image;

		public ImageViewModel Image
		{
			get { return _image; }
			set
			{
				SetBackingFieldAndNotify(ref _image, value);
			}
		}

		#region IMediaContentObject interface

		public override bool HasCompletedLoadingStructure()
		{
			if (Image == null)
			{
				return false;
			}
			return Image.HasCompletedLoadingStructure();
		}

		public override bool HasCompletedLoadingContent()
		{
			return ((Image != null) && (Image.HasCompletedLoadingContent()));
		}

		public override void Download()
		{
			if (Image == null)
			{
				return;
			}
			Image.Download();
		}

		#endregion
	}
}
