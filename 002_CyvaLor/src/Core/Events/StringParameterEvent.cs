/*
 * Event argument type and matching handler delegate for events that carry a single string value,
 * nested together under one class.
 */
using System;

namespace CyvaLor.Core.Events
{
    public class StringParameterEvent
    {
        public class StringParameterEventArgs : EventArgs
        {
            public string Value { get; set; }
            public StringParameterEventArgs(string s)
            {
                Value = s;
            }
        }

        public delegate void StringParameterEventHandler(object sender, StringParameterEventArgs e);
    }
}
