/*
 * Collects the fields of a feedback form as bindable dependency properties and sends them when
 * SubmitFeedbackCommand runs. SubmitForm packs every field into a single Uri via
 * BuildFeedbackFormLink, then awaits SubmitFormRequest with the app's user agent. Listeners follow
 * progress through FeedbackSubmissionStateChanged: Pending is raised before the request starts,
 * then exactly one of Sent or Failed, depending on the boolean the request returns. The
 * two-argument constructor pre-fills Input and Assumptions, and every other field starts as the
 * registered default of an empty string.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;
using CyvaLor.WebCore;
using Windows.UI.Xaml;
using CyvaLor.Common;

namespace WelviLia.ViewModels
{
    public class FeedbackPageViewModel : DependencyObject
    {
        /// <summary>
        /// Each property is registered once for the type with an empty-string default, so a getter
        /// returns "" rather than null until a value is set.
        /// </summary>
        private static DependencyProperty AssumptionsProperty = DependencyProperty.Register("Assumptions", typeof(string), typeof(FeedbackPageViewModel), new PropertyMetadata(""));
        private static DependencyProperty CommentsProperty = DependencyProperty.Register("Comments", typeof(string), typeof(FeedbackPageViewModel), new PropertyMetadata(""));
        private static DependencyProperty CountryProperty = DependencyProperty.Register("Country", typeof(string), typeof(FeedbackPageViewModel), new PropertyMetadata(""));
        private static DependencyProperty EmailProperty = DependencyProperty.Register("Email", typeof(string), typeof(FeedbackPageViewModel), new PropertyMetadata(""));
        private static DependencyProperty InputProperty = DependencyProperty.Register("Input", typeof(string), typeof(FeedbackPageViewModel), new PropertyMetadata(""));
        private static DependencyProperty NameProperty = DependencyProperty.Register("Name", typeof(string), typeof(FeedbackPageViewModel), new PropertyMetadata(""));
        private static DependencyProperty OccupationProperty = DependencyProperty.Register("Occupation", typeof(string), typeof(FeedbackPageViewModel), new PropertyMetadata(""));
        private static DependencyProperty OrganizationProperty = DependencyProperty.Register("Organization", typeof(string), typeof(FeedbackPageViewModel), new PropertyMetadata(""));

        /// <summary>
        /// Pending marks a request in flight; Sent and Failed report the outcome of
        /// SubmitFormRequest.
        /// </summary>
        public enum FeedbackSubmissionState
        {
            Pending, Sent, Failed
        }

        public delegate void FeedbackSubmissionEventHandler(object sender, FeedbackSubmissionState state);
        public event FeedbackSubmissionEventHandler FeedbackSubmissionStateChanged;

        public FeedbackPageViewModel()
        {

        }

        /// <summary>
        /// Only the two given fields are set; the user-entered fields keep their empty defaults.
        /// </summary>
        public FeedbackPageViewModel(string input, string assumptions)
        {
            Assumptions = assumptions;
            Input = input;
        }

        public string Assumptions
        {
            get { return (string)GetValue(AssumptionsProperty); }
            set { SetValue(AssumptionsProperty, value); }
        }

        public string Comments
        {
            get { return (string)GetValue(CommentsProperty); }
            set { SetValue(CommentsProperty, value); }
        }

        public string Country
        {
            get { return (string)GetValue(CountryProperty); }
            set { SetValue(CountryProperty, value); }
        }

        public string Email
        {
            get { return (string)GetValue(EmailProperty); }
            set { SetValue(EmailProperty, value); }
        }

        public string Input
        {
            get { return (string)GetValue(InputProperty); }
            set { SetValue(InputProperty, value); }
        }

        public string Name
        {
            get { return (string)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }

        public string Occupation
        {
            get { return (string)GetValue(OccupationProperty); }
            set { SetValue(OccupationProperty, value); }
        }

        public string Organization
        {
            get { return (string)GetValue(OrganizationProperty); }
            set { SetValue(OrganizationProperty, value); }
        }

        /// <summary>
        /// Being async void, this can be started by the parameterless command delegate without
        /// being awaited, so callers learn the result only through the event.
        /// </summary>
        protected async void SubmitForm()
        {
            Uri feedbackLink = CyvaLor.WebCore.WebUtility.BuildFeedbackFormLink(Input, Assumptions, Name, Email, Country, Occupation, Organization, Comments);
            // The event is checked for subscribers before each raise, since invoking it with none
            // attached would throw NullReferenceException.
            if(FeedbackSubmissionStateChanged != null)
            {
                FeedbackSubmissionStateChanged(this, FeedbackSubmissionState.Pending);
            }
            // Control resumes here once the request completes, and the returned boolean alone
            // picks the final state.
            if(await CyvaLor.WebCore.WebUtility.SubmitFormRequest(feedbackLink, AppEnvironment.GetAppUserAgent()))
            {
                if(FeedbackSubmissionStateChanged != null)
                {
                    FeedbackSubmissionStateChanged(this, FeedbackSubmissionState.Sent);
                }
            }
            else
            {
                if(FeedbackSubmissionStateChanged != null)
                {
                    FeedbackSubmissionStateChanged(this, FeedbackSubmissionState.Failed);
                }
            }
        }

        /// <summary>
        /// Created on the first read of SubmitFeedbackCommand and reused afterwards, so every
        /// binding shares one command.
        /// </summary>
        private RelayCommand _submitFeedback;
        /// <summary>
        /// XmlIgnore keeps XmlSerializer from treating the command as data.
        /// </summary>
        [XmlIgnore]
        public RelayCommand SubmitFeedbackCommand
        {
            get
            {
                return _submitFeedback ??
                    (_submitFeedback = new RelayCommand(() => { SubmitForm(); }));
            }
        }
    }
}
