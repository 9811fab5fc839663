/*
 * Holds the warnings, tips and did-you-mean suggestions for a query, plus an optional future
 * topic, and keeps a flag saying whether a "did not understand" message should show. The
 * constructor routes collection changes and property changes into UpdateShowDidNotUnderstand, so
 * adding items or assigning a new collection re-checks the flag. DidYouMeanCommand passes a chosen
 * suggestion string on to subscribers through the DidYouMeanSelected event. Dispose detaches the
 * handlers from whichever collections the properties hold at that moment.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Input;
using System.Xml.Serialization;
using CyvaLor.Components.Warnings;
using CyvaLor.Core;
using CyvaLor.Core.Events;

namespace CyvaLor.ViewModels
{
    public class QueryInformationViewModel : ObservableObject, IDisposable
    {
        private RelayCommand<string> _didYouMeanCommand;

        public ICommand DidYouMeanCommand
        {
            get
            {
                if (_didYouMeanCommand == null)
                {
                    // The command is built on first access and reused after that. Its string
                    // parameter goes unchanged to RaiseDidYouMean.
                    _didYouMeanCommand = new RelayCommand<string>((param) => { RaiseDidYouMean(param); });
                }
                return _didYouMeanCommand;
            }
        }

        public event StringParameterEvent.StringParameterEventHandler DidYouMeanSelected;

        protected void RaiseDidYouMean(string param)
        { 
            // With no subscribers the selection is dropped, and the check avoids invoking a null
            // delegate.
            if(DidYouMeanSelected != null)
            {
                DidYouMeanSelected(this, new StringParameterEvent.StringParameterEventArgs(param));
            }
        }

        private ObservableCollection<DidYouMean> _didyoumeans = new ObservableCollection<DidYouMean>();
        private ObservableCollection<Tip> _tips = new ObservableCollection<Tip>();
        private ObservableCollection<Warning> _warnings = new ObservableCollection<Warning>();

        /// <summary>
        /// Each element name is tied to a Warning subtype for XML serialization. For example, a
        /// spellcheck element inside warnings maps to Spellcheck. A new Warning subtype needs its
        /// own XmlArrayItem entry here to serialize under this property.
        /// </summary>
        [XmlArray("warnings"), XmlArrayItem("spellcheck", typeof(Spellcheck)), XmlArrayItem("reinterpret", typeof(Reinterpret)), XmlArrayItem("delimiters", typeof(Delimiters)), XmlArrayItem("translation", typeof(Translation)), XmlArrayItem("languagemessage", typeof(LanguageMessage))]
        public ObservableCollection<Warning> Warnings
        {
            get { return _warnings; }
            // Assigning a new collection raises PropertyChanged, and the handler below uses that
            // to subscribe to the new instance.
            set { SetBackingFieldAndNotify(ref _warnings, value); }
        }

        public ObservableCollection<Tip> Tips
        {
            get { return _tips; }
            set { SetBackingFieldAndNotify(ref _tips, value); }
        }

        public ObservableCollection<DidYouMean> DidYouMeans
        {
            get { return _didyoumeans; }
            set { SetBackingFieldAndNotify(ref _didyoumeans, value); }
        }

        private FutureTopicViewModel _futureTopic;
        public FutureTopicViewModel FutureTopic
        {
            get { return _futureTopic; }
            set { SetBackingFieldAndNotify(ref _futureTopic, value);  }
        }

        public QueryInformationViewModel()
        {
            this.PropertyChanged += QueryInformationViewModel_PropertyChanged;
            // Warnings is watched even though its count never affects the flag, so any change to
            // it only triggers a re-check.
            Warnings.CollectionChanged += CollectionChanged;
            Tips.CollectionChanged += CollectionChanged;
            DidYouMeans.CollectionChanged += CollectionChanged;
        }

        private void QueryInformationViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A collection assigned after construction gets its CollectionChanged handler here
            // (the constructor attaches it to the first ones); the handler is attached to
            // whatever instance the property holds when the notification arrives.
            if(e.PropertyName == nameof(Warnings))
            {
                Warnings.CollectionChanged += CollectionChanged;
            } else if (e.PropertyName == nameof(Tips))
            {
                Tips.CollectionChanged += CollectionChanged;
            } else if (e.PropertyName == nameof(DidYouMeans))
            {
                DidYouMeans.CollectionChanged += CollectionChanged;
            }

            // Setting ShowDidNotUnderstand raises PropertyChanged itself, so skipping it keeps
            // UpdateShowDidNotUnderstand from re-entering through its own notification.
            if(e.PropertyName != nameof(ShowDidNotUnderstand))
                UpdateShowDidNotUnderstand();
        }

        private void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateShowDidNotUnderstand();
        }

        /// <summary>
        /// The flag is only ever set to true here, never back to false. For example, adding one Tip
        /// makes the count 1 and turns the flag on, and clearing Tips afterwards leaves it on.
        /// Warnings and FutureTopic play no part in this check.
        /// </summary>
        private void UpdateShowDidNotUnderstand()
        {
            if ((DidYouMeans != null && DidYouMeans.Count > 0) || (Tips != null && Tips.Count > 0))
            {
                ShowDidNotUnderstand = true;
            }
        }

        public void Dispose()
        {
            this.PropertyChanged -= QueryInformationViewModel_PropertyChanged;

            // The setters accept null, so each collection is checked before its handler is
            // removed.
            if(Warnings != null)
                Warnings.CollectionChanged -= CollectionChanged;
            if (Tips != null)
                Tips.CollectionChanged -= CollectionChanged;
            if (DidYouMeans != null)
                DidYouMeans.CollectionChanged -= CollectionChanged;

        }

        /// <summary>
        /// Reports whether there is anything to display, treating a null collection as empty. For
        /// example, with empty Warnings and one Tip, this returns true at the Tips check.
        /// FutureTopic alone is enough, even when every collection is empty.
        /// </summary>
        public bool HasContent()
        {
            if (Warnings != null)
            {
                if(Warnings.Count > 0)
                {
                    return true;
                }
            }

            if (Tips != null)
            {
                if (Tips.Count > 0)
                {
                    return true;
                }
            }

            if (DidYouMeans != null)
            {
                if (DidYouMeans.Count > 0)
                {
                    return true;
                }
            }

            if(FutureTopic != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only UpdateShowDidNotUnderstand sets this within the class, and the property-changed
        /// handler ignores this property's own notification.
        /// </summary>
        private bool _showDidNotUnderstand;
        public bool ShowDidNotUnderstand
        {
            get { return _showDidNotUnderstand; }
            set { SetBackingFieldAndNotify(ref _showDidNotUnderstand, value); }
        }
    }
}
