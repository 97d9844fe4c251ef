// Stand-in for Prism (Prism.Commands): Prism.Wpf and Prism.Core are not served here. Only the members the project calls.
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Input;

namespace Prism.Commands
{
    public abstract class DelegateCommandBase : ICommand
    {
        private readonly List<PropertyObserver> _observers = new();

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Handlers run at once on the calling thread in this stub, whereas Prism posts the event
        /// to the SynchronizationContext captured when the command was made if called from another
        /// context.
        /// </summary>
        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

        bool ICommand.CanExecute(object parameter) => CanExecuteCore(parameter);

        void ICommand.Execute(object parameter) => ExecuteCore(parameter);

        protected abstract bool CanExecuteCore(object parameter);

        protected abstract void ExecuteCore(object parameter);

        /// <summary>Follows a member chain such as () => Model.Name and raises CanExecuteChanged when any link changes.</summary>
        protected void Observe(LambdaExpression expression)
        {
            var chain = new List<MemberExpression>();
            var body = expression.Body is UnaryExpression u ? u.Operand : expression.Body;
            while (body is MemberExpression m)
            {
                chain.Insert(0, m);
                body = m.Expression;
            }
            if (body is not ConstantExpression root || chain.Count == 0)
                throw new NotSupportedException("Only member chains on a captured object can be observed.");
            _observers.Add(new PropertyObserver(chain, 0, root.Value, RaiseCanExecuteChanged));
        }

        private sealed class PropertyObserver
        {
            private readonly List<MemberExpression> _chain;
            private readonly int _index;
            private readonly Action _changed;
            private readonly INotifyPropertyChanged _source;
            private PropertyObserver _next;

            public PropertyObserver(List<MemberExpression> chain, int index, object owner, Action changed)
            {
                _chain = chain;
                _index = index;
                _changed = changed;
                _source = owner as INotifyPropertyChanged;
                if (_source != null) _source.PropertyChanged += OnPropertyChanged;
                AttachNext(owner);
            }

            private void AttachNext(object owner)
            {
                _next?.Detach();
                _next = null;
                if (_index + 1 < _chain.Count && owner != null)
                {
                    var value = _chain[_index].Member switch
                    {
                        System.Reflection.PropertyInfo p => p.GetValue(owner),
                        System.Reflection.FieldInfo f => f.GetValue(owner),
                        _ => null
                    };
                    _next = new PropertyObserver(_chain, _index + 1, value, _changed);
                }
            }

            private void Detach()
            {
                if (_source != null) _source.PropertyChanged -= OnPropertyChanged;
                _next?.Detach();
            }

            private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                if (e.PropertyName != _chain[_index].Member.Name) return;
                AttachNext(sender);
                _changed();
            }
        }
    }

    public class DelegateCommand : DelegateCommandBase
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public DelegateCommand(Action execute) : this(execute, () => true) { }

        /// <summary>
        /// Null delegates are accepted in this stub, whereas Prism's constructor throws
        /// ArgumentNullException for them.
        /// </summary>
        public DelegateCommand(Action execute, Func<bool> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public void Execute() => _execute();

        public bool CanExecute() => _canExecute();

        public DelegateCommand ObservesProperty<T>(Expression<Func<T>> propertyExpression)
        {
            // Observing the same expression twice adds a second observer in this stub, whereas
            // Prism throws an ArgumentException.
            Observe(propertyExpression);
            return this;
        }

        protected override bool CanExecuteCore(object parameter) => CanExecute();

        protected override void ExecuteCore(object parameter) => Execute();
    }

    public class DelegateCommand<T> : DelegateCommandBase
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public DelegateCommand(Action<T> execute) : this(execute, _ => true) { }

        /// <summary>
        /// A non-nullable value type for T is accepted here, and Convert changes the parameter to
        /// T. Prism's constructor throws InvalidCastException for such a T and casts the parameter
        /// directly.
        /// </summary>
        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public void Execute(T parameter) => _execute(parameter);

        public bool CanExecute(T parameter) => _canExecute(parameter);

        public DelegateCommand<T> ObservesProperty<TProperty>(Expression<Func<TProperty>> propertyExpression)
        {
            Observe(propertyExpression);
            return this;
        }

        protected override bool CanExecuteCore(object parameter) => CanExecute(Convert(parameter));

        protected override void ExecuteCore(object parameter) => Execute(Convert(parameter));

        private static T Convert(object parameter)
        {
            if (parameter is T t) return t;
            if (parameter == null) return default;
            var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return (T)(target.IsEnum ? Enum.Parse(target, parameter.ToString()) : System.Convert.ChangeType(parameter, target));
        }
    }
}
