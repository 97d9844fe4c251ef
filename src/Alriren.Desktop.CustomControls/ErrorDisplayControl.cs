/*
 * Defines a lookless WPF control that holds error state for its template to draw: whether an error
 * exists, whether errors should be shown, and the ValidationError items. The static constructor
 * points the default style key at this type, so the look comes from a theme style keyed on
 * ErrorDisplayControl.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Alriren.Desktop.CustomControls
{
    public class ErrorDisplayControl : Control
    {
        public static readonly DependencyProperty HasErrorProperty =
            DependencyProperty.Register("HasError", typeof(bool), typeof(ErrorDisplayControl), new PropertyMetadata(false));

        /// <summary>
        /// Defaults to true and binds two-way by default, so a value set on the control flows back
        /// to the bound source.
        /// </summary>
        public static readonly DependencyProperty ShouldDisplayErrorsProperty =
            DependencyProperty.Register(nameof(ShouldDisplayErrors), typeof(bool), typeof(ErrorDisplayControl), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty ErrorsProperty =
            DependencyProperty.Register(nameof(Errors), typeof(IEnumerable<ValidationError>), typeof(ErrorDisplayControl), new PropertyMetadata(null));

        public bool HasError
        {
            get => (bool)GetValue(HasErrorProperty);
            set => SetValue(HasErrorProperty, value);
        }

        public bool ShouldDisplayErrors
        {
            get => (bool)GetValue(ShouldDisplayErrorsProperty);
            set => SetValue(ShouldDisplayErrorsProperty, value);
        }

        public IEnumerable<ValidationError> Errors
        {
            get => (IEnumerable<ValidationError>)GetValue(ErrorsProperty);
            set => SetValue(ErrorsProperty, value);
        }

        static ErrorDisplayControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ErrorDisplayControl), new FrameworkPropertyMetadata(typeof(ErrorDisplayControl)));
        }

        public ErrorDisplayControl()
        {
            // The control cannot take keyboard focus, so tabbing and clicks do not stop on this
            // display element.
            Focusable = false;
        }
    }
}
