// Stand-in for Prism (Prism.Ioc, Prism.Modularity): Prism.Wpf and Prism.Core are not served here. Only the members the project calls.
using Unity;

namespace Prism.Ioc
{
    public interface IContainerProvider
    {
        T Resolve<T>();

        object Resolve(Type type);

        object Resolve(Type type, string name);
    }

    public interface IContainerRegistry
    {
        IContainerRegistry Register<TFrom, TTo>() where TTo : TFrom;

        IContainerRegistry RegisterSingleton<TFrom, TTo>() where TTo : TFrom;

        IContainerRegistry RegisterSingleton<T>();

        IContainerRegistry RegisterInstance<T>(T instance);

        IContainerRegistry RegisterForNavigation<TView>();

        IContainerRegistry RegisterDialog<TView>();
    }

    /// <summary>Hands every call on to a Unity container.</summary>
    public class UnityContainerExtension : IContainerProvider, IContainerRegistry
    {
        public IUnityContainer Instance { get; } = new UnityContainer();

        public T Resolve<T>() => Instance.Resolve<T>();

        public object Resolve(Type type) => Instance.Resolve(type);

        public object Resolve(Type type, string name) => Instance.Resolve(type, name);

        public IContainerRegistry Register<TFrom, TTo>() where TTo : TFrom
        {
            Instance.RegisterType<TFrom, TTo>();
            return this;
        }

        public IContainerRegistry RegisterSingleton<TFrom, TTo>() where TTo : TFrom
        {
            Instance.RegisterSingleton<TFrom, TTo>();
            return this;
        }

        public IContainerRegistry RegisterSingleton<T>()
        {
            Instance.RegisterSingleton<T>();
            return this;
        }

        public IContainerRegistry RegisterInstance<T>(T instance)
        {
            Instance.RegisterInstance(instance);
            return this;
        }

        // Views and dialogs are registered under their class name, as Prism does.
        public IContainerRegistry RegisterForNavigation<TView>()
        {
            Instance.RegisterType(typeof(object), typeof(TView), typeof(TView).Name);
            return this;
        }

        public IContainerRegistry RegisterDialog<TView>() => RegisterForNavigation<TView>();
    }

    public static class ContainerLocator
    {
        /// <summary>
        /// A plain settable property that stays null until assigned; Prism's ContainerLocator has
        /// no public setter and builds the container lazily from SetContainerExtension.
        /// </summary>
        public static IContainerProvider Container { get; set; }
    }
}

namespace Prism.Modularity
{
    using Prism.Ioc;

    public interface IModule
    {
        void RegisterTypes(IContainerRegistry containerRegistry);

        void OnInitialized(IContainerProvider containerProvider);
    }

    public interface IModuleCatalog
    {
        IModuleCatalog AddModule<T>() where T : IModule;
    }

    public class ModuleCatalog : IModuleCatalog
    {
        public List<Type> Modules { get; } = new();

        public IModuleCatalog AddModule<T>() where T : IModule
        {
            // Only records the type; Prism wraps it in a ModuleInfo with an initialization mode.
            Modules.Add(typeof(T));
            return this;
        }
    }
}
