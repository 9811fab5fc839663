// Stand-in for Windows.ApplicationModel.Email: composing a mail prints it on standard output.
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation;
using Windows.Storage;
using Windows.Storage.Streams;

namespace Windows.ApplicationModel.Email
{
    public sealed class EmailRecipient
    {
        public EmailRecipient(string address) { Address = address; }
        public string Address { get; }
    }

    public sealed class EmailAttachment
    {
        public EmailAttachment(string fileName, IRandomAccessStreamReference data) { FileName = fileName; Data = data; }
        public string FileName { get; }
        internal IRandomAccessStreamReference Data { get; }
    }

    public sealed class EmailMessage
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public IList<EmailRecipient> To { get; } = new List<EmailRecipient>();
        public IList<EmailAttachment> Attachments { get; } = new List<EmailAttachment>();
    }

    public static class EmailManager
    {
        /// <summary>
        /// Windows opens a mail compose window for the user, but this stub only writes the message
        /// to the console and returns an action that has already completed, so a caller never waits
        /// on anyone.
        /// </summary>
        public static IAsyncAction ShowComposeNewEmailAsync(EmailMessage message)
        {
            Console.WriteLine("[email] to: " + string.Join(", ", message.To.Select(r => r.Address)));
            Console.WriteLine("[email] subject: " + message.Subject);
            foreach (var attachment in message.Attachments)
            {
                var file = attachment.Data as IStorageItem;
                Console.WriteLine("[email] attachment: " + attachment.FileName + (file != null ? " (" + file.Path + ")" : ""));
            }
            Console.WriteLine("[email] body: " + (message.Body ?? "").Replace("\n", "\n[email]   "));
            return AsyncInfo.Completed();
        }
    }
}
