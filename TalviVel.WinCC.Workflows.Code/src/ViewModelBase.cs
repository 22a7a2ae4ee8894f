using System;
using System.ComponentModel;
using System.Threading;

namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// Base of every wizard page model: change notification, the shared wizard model and the
    /// report of failures that happen on worker threads.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        protected ViewModelBase()
        {
        }

        /// <summary>
        /// Keeps the wizard model instance itself, so what a page writes through ParentModel is
        /// what the wizard reads.
        /// </summary>
        protected ViewModelBase(WinCCWizardModel wizardModel)
        {
            ParentModel = wizardModel;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised with a failure caught on a worker thread, on that thread, so the wizard can show it.
        /// </summary>
        public event ThreadExceptionEventHandler ExceptionCaught;

        /// <summary>
        /// Null for a model built without a wizard.
        /// </summary>
        public WinCCWizardModel ParentModel { get; private set; }

        /// <summary>
        /// Dirty flag; the wizard sets it to false to accept the current state.
        /// </summary>
        public virtual bool IsChanged { get; set; }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnExceptionCaught(Exception exception)
        {
            ExceptionCaught?.Invoke(this, new ThreadExceptionEventArgs(exception));
        }
    }
}
