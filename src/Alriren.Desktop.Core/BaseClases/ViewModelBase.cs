using Prism.Mvvm;
using Prism.Regions;

namespace Alriren.Desktop.Core.BaseClases
{
    /// <summary>
    /// Základ view modelů, na které se naviguje v regionech
    /// </summary>
    public abstract class ViewModelBase : BindableBase, INavigationAware
    {
        public virtual void OnNavigatedTo(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// Returning true lets Prism reuse an existing instance instead of creating a new view.
        /// </summary>
        public virtual bool IsNavigationTarget(NavigationContext navigationContext) => true;

        public virtual void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
    }
}
