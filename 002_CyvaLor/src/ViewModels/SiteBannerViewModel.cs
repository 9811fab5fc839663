/*
 * Base for banners that show a site, a link, a text and a thumbnail, and that join the site and
 * the text into one DisplayText string.
 */
using System;

namespace CyvaLor.ViewModels
{
    public abstract class SiteBannerViewModel : BannerViewModel
    {
        #region Fields
        protected String _site;
        protected String _url;
        protected String _text;
        protected String _thumbnail;
        #endregion

        #region Properties

        public String Site 
        {
            get { return _site; }
            set
            {
                SetBackingFieldAndNotify(ref _site, value);
                // DisplayText is derived from Site and Text, so both setters also announce it.
                RaisePropertyChanged(() => DisplayText);
            }
        }

        public String Url
        {
            get { return _url; }
            set { SetBackingFieldAndNotify(ref _url, value); }
        }

        public String Text
        {
            get { return _text; }
            set
            {
                SetBackingFieldAndNotify(ref _text, value);
                RaisePropertyChanged(() => DisplayText);
            }
        }

        public String Thumbnail
        {
            get { return _thumbnail; }
            set { SetBackingFieldAndNotify(ref _thumbnail, value); }
        }

        /// <summary>
        /// Example: Site "News" with Text "Daily" gives "News - Daily"; a null or empty Site
        /// returns Text as it is, even when that is null, and an empty Text returns Site.
        /// </summary>
        public String DisplayText
        {
            get
            {
                if ((Site == null) || (Site == ""))
                {
                    return Text;
                }
                if ((Text == null) || (Text == ""))
                {
                    return Site;
                }
                return Site + " - " + Text; 
            }
        }

        #endregion
    }
}
