namespace CyvaLor.Core
{
    /// <summary>
    /// Objects whose content (e.g. images) is downloaded after their structure is built.
    /// </summary>
    public interface IMediaContentObject
    {
        bool HasCompletedLoadingStructure();
        bool HasCompletedLoadingContent();
        void Download();
    }
}
