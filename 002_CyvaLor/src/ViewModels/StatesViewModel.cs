/*
 * Keeps the states offered by a pod, subpod or banner, read from XML as a mix of SingleState
 * ("state") and StateList ("statelist") items, and turns a choice among them into a StateSelected
 * event. A choice arrives in one of two ways: through StateCommand, whose parameter is the chosen
 * State, or through a change of a StateList's Value, which is heard only after BindEvents has
 * subscribed to the lists. BindEvents subscribes only the lists that are in States at that moment.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using System.Xml.Serialization;
using CyvaLor.Components.Pods.States;
using CyvaLor.Core;

namespace CyvaLor.ViewModels
{
    /// <summary>
    /// The states a pod, subpod or banner offers. Choosing a state, with StateCommand or by picking
    /// another entry of a state list, raises StateSelected; the owner then asks for that state.
    /// </summary>
    public class StatesViewModel : ObservableObject, IEventBinder
    {
        public class StateSelectedEventArgs : EventArgs
        {
            public State State { get; private set; }

            public StateSelectedEventArgs(State state)
            {
                State = state;
            }
        }

        public delegate void StateSelectedEventHandler(object sender, StateSelectedEventArgs e);
        public event StateSelectedEventHandler StateSelected;

        private ObservableCollection<State> _states = new ObservableCollection<State>();
        [XmlArrayItem("state", typeof(SingleState)), XmlArrayItem("statelist", typeof(StateList))]
        public ObservableCollection<State> States
        {
            get { return _states; }
            set { SetBackingFieldAndNotify(ref _states, value); }
        }

        /// <summary>
        /// This is kept out of the XML, so an instance built by deserializing starts out unbound
        /// and needs BindEvents before list changes are heard.
        /// </summary>
        [XmlIgnore]
        [ViewModelFactory.IgnoreCopy]
        public bool IsBound { get; set; }

        private RelayCommand<State> _stateCommand;
        public ICommand StateCommand
        {
            get
            {
                if (_stateCommand == null)
                {
                    // The command is built on first read and reused after that; a null parameter
                    // raises nothing.
                    _stateCommand = new RelayCommand<State>((state) => RaiseStateSelected(state));
                }
                return _stateCommand;
            }
        }

        private void RaiseStateSelected(State state)
        {
            if (state != null && StateSelected != null)
            {
                StateSelected(this, new StateSelectedEventArgs(state));
            }
        }

        public void BindEvents()
        {
            if (IsBound) { return; }
            // Only StateList entries are watched here, so a SingleState reaches StateSelected
            // through StateCommand alone.
            foreach (var list in States.OfType<StateList>())
            {
                list.PropertyChanged += StateList_PropertyChanged;
            }
            IsBound = true;
        }

        public void UnbindEvents()
        {
            if (!IsBound) { return; }
            foreach (var list in States.OfType<StateList>())
            {
                list.PropertyChanged -= StateList_PropertyChanged;
            }
            IsBound = false;
        }

        /// <summary>
        /// A list's Value follows the entry picked from it, so a new Value selects that entry.
        /// </summary>
        private void StateList_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var list = sender as StateList;
            // Only a change of Value counts. The first entry whose Value equals the list's new
            // Value is reported; when no entry matches, FirstOrDefault gives null and no event
            // follows.
            if (e.PropertyName == "Value" && list.States != null)
            {
                RaiseStateSelected(list.States.FirstOrDefault(s => s.Value == list.Value));
            }
        }
    }
}
