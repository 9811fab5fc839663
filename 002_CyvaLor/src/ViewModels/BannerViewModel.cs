using System;


using Windows.UI;
using System.Xml.Serialization;
using CyvaLor.Core;


////////////////////////////////////////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////
///                 Shared Banner View Model Stuffs
//////////////////////////////////////////////////////////////
////////////////////////////////////////////////////////////////////////////////////////////////////


//This is the base class for banner results in both Surface and Windows Phone.
namespace CyvaLor.ViewModels
{
    /// <summary>
    /// The possible View Models for banners- typically displayed near the top
    /// of the WelviLiaPro pane
    /// </summary>
    public class BannerViewModel: 
        ObservableObject, IDisposable, IEventBinder, IMediaContentObject
    {
        /// <summary>
        /// Left out of XML serialization and of copies because it is runtime state, not banner data.
        /// </summary>
        [XmlIgnore]
        [ViewModelFactory.IgnoreCopy]
        public bool IsBound
        {
            get;
            set;
        }
        
        // protected are for properties that appear in the JSON.
        protected string _type; // Use the Type property to access this field.
        public string Type
        {
            get { return _type; }
            set { this.SetBackingFieldAndNotify(ref _type, value); }
        }
        /// <summary>
        /// Binds any events that this ViewModel has
        /// </summary>
        public virtual void BindEvents()
        {
            // Overrides should call the base so IsBound tracks the real state.
            IsBound = true;
        }

        /// <summary>
        /// Unbinds any events that this ViewModel has
        /// </summary>
        public virtual void UnbindEvents()
        {
            IsBound = false;
        }


        /// <summary>
        /// Releases all resources associated with this BannerViewModel.
        /// </summary>
        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Returns whether this BannerViewModel has completed loading its structure.
        /// Structure is defined differently depending on each type of
        /// Banner
        /// </summary>
        public virtual bool HasCompletedLoadingStructure()
        {
            // The base banner has no structure to load. Overrides that load later return false
            // until they finish.
            return true;
        }

        /// <summary>
        /// Returns whether this BannerViewModel has completed loading its content.
        /// </summary>
        public virtual bool HasCompletedLoadingContent()
        {
            // The base BannerViewModel doesn't do any loading in DownloadContent, so it'll always
            // be done loading.
            return true;
        }

        /// <summary>
        /// Downloads any extra content that is required for this BannerViewModel to function.
        /// </summary>
        public virtual void Download()
        {
            //this method is overridden by some banner classes
            //which are associated with downloading resources.
        }
    }
}
