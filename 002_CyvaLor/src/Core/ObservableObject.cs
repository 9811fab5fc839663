using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace CyvaLor.Core
{
    /// <summary>
    /// Base of the models and view models: raises PropertyChanged when a setter changes its
    /// backing field. It has no public properties, so subclasses stay XML-serializable.
    /// </summary>
    public class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Stores value and, when it differs from the field and notify is true, raises
        /// PropertyChanged for the calling property and then for alsoNotify. With notify false
        /// the field is only stored, and the caller raises the change itself.
        /// </summary>
        protected bool SetBackingFieldAndNotify<T>(ref T field, T value, Expression<Func<object>> alsoNotify = null, bool notify = true, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }
            field = value;
            if (notify)
            {
                OnPropertyChanged(propertyName);
                if (alsoNotify != null)
                {
                    RaisePropertyChanged(alsoNotify);
                }
            }
            return true;
        }

        protected void RaisePropertyChanged(Expression<Func<object>> property)
        {
            OnPropertyChanged(Utilities.GetPropertyNameFromExpression(property));
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
