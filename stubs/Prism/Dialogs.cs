// Stand-in for Prism (Prism.Services.Dialogs): Prism.Wpf and Prism.Core are not served here. Only the members the project calls.
using System.Collections;
using System.Windows;
using Prism.Ioc;
using Prism.Regions;

namespace Prism.Services.Dialogs
{
    public enum ButtonResult
    {
        Abort = 3,
        Cancel = 2,
        Ignore = 5,
        No = 7,
        None = 0,
        OK = 1,
        Retry = 4,
        Yes = 6
    }

    public interface IDialogParameters
    {
        T GetValue<T>(string key);
    }

    public class DialogParameters : IDialogParameters, IEnumerable<KeyValuePair<string, object>>
    {
        private readonly NavigationParameters _entries = new();

        public void Add(string key, object value) => _entries.Add(key, value);

        public T GetValue<T>(string key) => _entries.GetValue<T>(key);

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _entries.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public interface IDialogResult
    {
        ButtonResult Result { get; }

        IDialogParameters Parameters { get; }
    }

    public class DialogResult : IDialogResult
    {
        public DialogResult() { }

        public DialogResult(ButtonResult result) => Result = result;

        public DialogResult(ButtonResult result, IDialogParameters parameters) : this(result) => Parameters = parameters;

        public ButtonResult Result { get; }

        public IDialogParameters Parameters { get; } = new DialogParameters();
    }

    public interface IDialogAware
    {
        string Title { get; }

        event Action<IDialogResult> RequestClose;

        bool CanCloseDialog();

        void OnDialogClosed();

        void OnDialogOpened(IDialogParameters parameters);
    }

    public interface IDialogService
    {
        void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback);
    }

    /// <summary>Shows the dialog registered under the name in a modal window titled by its view model.</summary>
    public class DialogService : IDialogService
    {
        public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
        {
            var view = (FrameworkElement)ContainerLocator.Container.Resolve(typeof(object), name);
            ViewModelLocator.AutoWire(view);
            var aware = (IDialogAware)view.DataContext;
            // A plain Window is built here, whereas Prism resolves its registered IDialogWindow.
            var window = new Window
            {
                Content = view,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Owner = Application.Current?.MainWindow
            };
            IDialogResult result = new DialogResult();
            Action<IDialogResult> requestClose = r =>
            {
                result = r;
                window.Close();
            };
            aware.RequestClose += requestClose;
            window.Closing += (_, e) => e.Cancel = !aware.CanCloseDialog();
            window.Closed += (_, _) =>
            {
                aware.RequestClose -= requestClose;
                aware.OnDialogClosed();
                callback?.Invoke(result);
            };
            aware.OnDialogOpened(parameters ?? new DialogParameters());
            // The title is read once, after OnDialogOpened, so later changes to Title do not show.
            // Prism's dialog window binds its title to the view model's Title.
            window.Title = aware.Title;
            window.ShowDialog();
        }
    }
}
