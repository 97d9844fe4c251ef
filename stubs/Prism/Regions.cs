// Stand-in for Prism (Prism.Regions, Prism.Navigation.IDestructible): Prism.Wpf and Prism.Core are not served here. Only the members the project calls.
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Prism.Ioc;
using Prism.Navigation;

[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Regions")]

namespace Prism.Regions
{
    public class NavigationParameters : IEnumerable<KeyValuePair<string, object>>
    {
        private readonly List<KeyValuePair<string, object>> _entries = new();

        public void Add(string key, object value) => _entries.Add(new(key, value));

        /// <summary>The value under the key, or default when the key is missing.</summary>
        public T GetValue<T>(string key)
        {
            // A stored value of another type gives default in this stub, whereas Prism's GetValue
            // tries to convert it, for example with Convert.ChangeType.
            foreach (var entry in _entries)
            {
                if (entry.Key == key)
                    return entry.Value is T t ? t : default;
            }
            return default;
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _entries.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class NavigationContext
    {
        public NavigationContext(NavigationParameters parameters) => Parameters = parameters ?? new NavigationParameters();

        public NavigationParameters Parameters { get; }
    }

    public interface INavigationAware
    {
        void OnNavigatedTo(NavigationContext navigationContext);

        bool IsNavigationTarget(NavigationContext navigationContext);

        void OnNavigatedFrom(NavigationContext navigationContext);
    }

    public interface IRegionMemberLifetime
    {
        bool KeepAlive { get; }
    }

    public interface IRegion
    {
        void RemoveAll();
    }

    public interface IRegionCollection
    {
        IRegion this[string regionName] { get; }
    }

    public interface IRegionManager
    {
        IRegionCollection Regions { get; }

        void RequestNavigate(string regionName, string source);

        void RequestNavigate(string regionName, string source, NavigationParameters navigationParameters);
    }

    public class RegionManager : IRegionManager, IRegionCollection
    {
        public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached(
            "RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(null, OnRegionNameChanged));

        /// <summary>
        /// Static, so every RegionManager instance shares one set of regions, whereas Prism keeps
        /// the regions per region manager.
        /// </summary>
        private static readonly Dictionary<string, Region> _regions = new();

        public static string GetRegionName(DependencyObject d) => (string)d.GetValue(RegionNameProperty);

        public static void SetRegionName(DependencyObject d, string value) => d.SetValue(RegionNameProperty, value);

        private static void OnRegionNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ContentControl host && e.NewValue is string name)
            {
                var pending = _regions.TryGetValue(name, out var old) && old.Host == null ? old.Pending : null;
                _regions[name] = new Region { Host = host };
                pending?.Invoke(_regions[name]);
            }
        }

        public IRegionCollection Regions => this;

        /// <summary>A region whose ContentControl exists; KeyNotFoundException otherwise, as in Prism.</summary>
        public IRegion this[string regionName] => _regions[regionName].Host != null ? _regions[regionName] : throw new KeyNotFoundException(regionName);

        public void RequestNavigate(string regionName, string source) => RequestNavigate(regionName, source, null);

        public void RequestNavigate(string regionName, string source, NavigationParameters navigationParameters)
        {
            var context = new NavigationContext(navigationParameters);
            if (_regions.TryGetValue(regionName, out var region) && region.Host != null)
                region.Navigate(source, context);
            else
                _regions[regionName] = new Region { Pending = r => r.Navigate(source, context) };
        }

        private class Region : IRegion
        {
            private readonly List<(string Name, FrameworkElement View)> _views = new();

            public ContentControl Host { get; init; }

            public Action<Region> Pending { get; init; }

            public void Navigate(string source, NavigationContext context)
            {
                if (Host.Content is FrameworkElement current)
                {
                    (current.DataContext as INavigationAware)?.OnNavigatedFrom(context);
                    // Only the view model is checked for IRegionMemberLifetime and
                    // INavigationAware, and a view dropped for KeepAlive false is not destroyed.
                    // Prism also checks the view itself and destroys IDestructible views that it
                    // removes.
                    if (current.DataContext is IRegionMemberLifetime { KeepAlive: false })
                        _views.RemoveAll(v => v.View == current);
                }

                var view = _views.FirstOrDefault(v => v.Name == source
                    && (v.View.DataContext as INavigationAware)?.IsNavigationTarget(context) != false).View;
                if (view == null)
                {
                    view = (FrameworkElement)ContainerLocator.Container.Resolve(typeof(object), source);
                    ViewModelLocator.AutoWire(view);
                    _views.Add((source, view));
                }

                Host.Content = view;
                (view.DataContext as INavigationAware)?.OnNavigatedTo(context);
            }

            /// <summary>Removes every view without navigating from it; a removed view or view model that is IDestructible is destroyed, as in Prism.</summary>
            public void RemoveAll()
            {
                Host.Content = null;
                foreach (var (_, view) in _views)
                {
                    (view as IDestructible)?.Destroy();
                    (view.DataContext as IDestructible)?.Destroy();
                }
                _views.Clear();
            }
        }
    }

    /// <summary>Gives a view its view model by convention: …Views.X → …ViewModels.XViewModel (…View → …ViewModel).</summary>
    public static class ViewModelLocator
    {
        public static void AutoWire(FrameworkElement view)
        {
            var type = view.GetType();
            var name = type.FullName!.Replace(".Views.", ".ViewModels.");
            name += name.EndsWith("View") ? "Model" : "ViewModel";
            var viewModelType = type.Assembly.GetType(name);
            if (viewModelType != null)
                view.DataContext = ContainerLocator.Container.Resolve(viewModelType);
        }
    }
}

namespace Prism.Navigation
{
    public interface IDestructible
    {
        void Destroy();
    }
}
