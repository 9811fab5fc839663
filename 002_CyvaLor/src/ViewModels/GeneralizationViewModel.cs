/*
 * Holds one offer of wider results as observable values: its topic, description and address, and
 * the Id and Server that go with it. GeneralizationCommand is made on first read and reused after
 * that. Running it raises GeneralizationSelected with empty arguments, or does nothing when no
 * handler is attached. The event carries no data, so a handler learns which offer was chosen from
 * the sender.
 */
using System;
using System.Windows.Input;
using CyvaLor.Common;
using CyvaLor.Core;

namespace CyvaLor.ViewModels
{
    /// <summary>
    /// Offers the general results for a wider topic. Choosing it raises GeneralizationSelected;
    /// the result then fetches Url and adds the pods it gives.
    /// </summary>
    public class GeneralizationViewModel : ObservableObject
    {
        private string _topic;
        public string Topic
        {
            get { return _topic; }
            set { SetBackingFieldAndNotify(ref _topic, value); }
        }

        private string _description;
        public string Description
        {
            get { return _description; }
            set { SetBackingFieldAndNotify(ref _description, value); }
        }

        private string _url;
        public string Url
        {
            get { return _url; }
            set { SetBackingFieldAndNotify(ref _url, value); }
        }

        private string _id;
        public string Id
        {
            get { return _id; }
            set { SetBackingFieldAndNotify(ref _id, value); }
        }

        private int _server;
        public int Server
        {
            get { return _server; }
            set { SetBackingFieldAndNotify(ref _server, value); }
        }

        public event EventHandler GeneralizationSelected;

        private RelayCommand _generalizationCommand;
        public ICommand GeneralizationCommand
        {
            get
            {
                // The command is built lazily and kept, so every read of GeneralizationCommand
                // returns the same object.
                if (_generalizationCommand == null)
                {
                    _generalizationCommand = new RelayCommand(() =>
                    {
                        // Checking for a subscriber first keeps the command from throwing a
                        // NullReferenceException when nobody listens.
                        if (GeneralizationSelected != null)
                        {
                            GeneralizationSelected(this, EventArgs.Empty);
                        }
                    });
                }
                return _generalizationCommand;
            }
        }
    }
}
