// Stand-in for Windows.UI.Popups: a message dialog is printed by the phone shell and waits for the shell's `answer LABEL`.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.UI.Core;

namespace Windows.UI.Popups
{
    public enum Placement { Default = 0, Above = 1 }

    public delegate void UICommandInvokedHandler(IUICommand command);

    public interface IUICommand
    {
        object Id { get; set; }
        UICommandInvokedHandler Invoked { get; set; }
        string Label { get; set; }
    }

    public sealed class UICommand : IUICommand
    {
        public UICommand(string label) { Label = label; }
        public UICommand(string label, UICommandInvokedHandler action) { Label = label; Invoked = action; }
        public object Id { get; set; }
        public UICommandInvokedHandler Invoked { get; set; }
        public string Label { get; set; }
    }

    public sealed class MessageDialog
    {
        /// <summary>Dialogs shown and not yet answered, the newest last.</summary>
        internal static readonly List<MessageDialog> Open = new List<MessageDialog>();
        private TaskCompletionSource<IUICommand> _answer;

        public MessageDialog(string content) : this(content, "") { }
        public MessageDialog(string content, string title) { Content = content; Title = title; }

        public string Content { get; set; }
        public string Title { get; set; }
        public IList<IUICommand> Commands { get; } = new List<IUICommand>();
        public uint CancelCommandIndex { get; set; } = uint.MaxValue;
        public uint DefaultCommandIndex { get; set; }

        /// <summary>The commands offered: a dialog without commands has a single "Close".</summary>
        internal IList<IUICommand> Choices => Commands.Count > 0 ? Commands : new List<IUICommand> { new UICommand("Close") };

        /// <summary>What the back button does to the dialog: the cancel command, or dismissal.</summary>
        internal IUICommand CancelCommand => CancelCommandIndex < Commands.Count ? Commands[(int)CancelCommandIndex] : null;

        internal string Describe() =>
            (string.IsNullOrEmpty(Title) ? "" : Title + ": ") + Content + " [" + string.Join("] [", Choices.Select(c => c.Label)) + "]";

        public IAsyncOperation<IUICommand> ShowAsync()
        {
            _answer = new TaskCompletionSource<IUICommand>(TaskCreationOptions.RunContinuationsAsynchronously);
            Open.Add(this);
            Console.WriteLine("[dialog] " + Describe());
            return AsyncInfo.Run(ct => _answer.Task);
        }

        /// <summary>The user picks a command (null: dismissed): its handler runs, then ShowAsync completes with it.</summary>
        internal void Answer(IUICommand command)
        {
            Open.Remove(this);
            command?.Invoked?.Invoke(command);
            _answer.TrySetResult(command);
        }
    }
}
