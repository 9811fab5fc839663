/*
 * Exposes a list of related queries and one command that raises RelatedQuerySelected with the
 * chosen input. It never queries anything itself; a subscriber decides what that input leads to.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using CyvaLor.Components.Extras;
using CyvaLor.Core;
using CyvaLor.Core.Events;

namespace CyvaLor.ViewModels
{
    /// <summary>
    /// The related queries offered as next steps. Choosing one raises RelatedQuerySelected with
    /// its input, which the result turns into a new query.
    /// </summary>
    public class RelatedQueriesViewModel : ObservableObject
    {
        private ObservableCollection<RelatedQuery> _relatedQueries = new ObservableCollection<RelatedQuery>();
        public ObservableCollection<RelatedQuery> RelatedQueries
        {
            get { return _relatedQueries; }
            set { SetBackingFieldAndNotify(ref _relatedQueries, value); }
        }

        public event StringParameterEvent.StringParameterEventHandler RelatedQuerySelected;

        /// <summary>
        /// Created on first read and then kept, so every binding gets the same command. Its string
        /// parameter is passed on unchanged, and with no subscriber the choice is dropped.
        /// </summary>
        private RelayCommand<string> _relatedQueryCommand;
        public ICommand RelatedQueryCommand
        {
            get
            {
                if (_relatedQueryCommand == null)
                {
                    _relatedQueryCommand = new RelayCommand<string>((input) =>
                    {
                        if (RelatedQuerySelected != null)
                        {
                            RelatedQuerySelected(this, new StringParameterEvent.StringParameterEventArgs(input));
                        }
                    });
                }
                return _relatedQueryCommand;
            }
        }
    }
}
