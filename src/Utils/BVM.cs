/*
 * Base for view models that raise PropertyChanged, from either a name string or a lambda such as
 * () => HasErrors, which Extension.Prop turns into the name.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace CYTENIA.Advance.TDP.DT.Utils
{
    public abstract class BVM : INotifyPropertyChanged
    {
        protected virtual void OnPropertyChanged(Expression<Func<object>> property)
        {
            OnPropertyChanged(Extension.Prop(property));
        }

        protected virtual void OnPropertyChanged(string property)
        {
            // Copying the delegate to a local keeps the call working if the last handler
            // unsubscribes between the check and the call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(property));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Empty hook that view models override to release discovery and service resources.
        /// </summary>
        public virtual void Dispose()
        {
        }
    }
}
