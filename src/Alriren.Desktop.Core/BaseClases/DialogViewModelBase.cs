/*
 * Gives dialog view models a bindable Title and default IDialogAware behaviour: closing is always
 * allowed, and nothing happens on open or close.
 */
using Prism.Mvvm;
using Prism.Services.Dialogs;

namespace Alriren.Desktop.Core.BaseClases
{
    /// <summary>
    /// Základ view modelů dialogů
    /// </summary>
    public abstract class DialogViewModelBase : BindableBase, IDialogAware
    {
        private string _title = string.Empty;

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public event Action<IDialogResult> RequestClose;

        public virtual bool CanCloseDialog() => true;

        public virtual void OnDialogClosed()
        {
        }

        public virtual void OnDialogOpened(IDialogParameters parameters)
        {
        }

        /// <summary>
        /// Derived classes call this to close the dialog; the dialog service subscribed to
        /// RequestClose receives the result.
        /// </summary>
        protected void RaiseRequestClose(IDialogResult dialogResult) => RequestClose?.Invoke(dialogResult);
    }
}
