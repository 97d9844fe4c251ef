/*
 * Wraps a PasswordBox in a Border and mirrors its text into a Password dependency property,
 * copying changes in both directions.
 */
using System.Windows;
using System.Windows.Controls;

namespace Alriren.Desktop.CustomControls.CustomTextBoxes
{
    /// <summary>
    /// PasswordBox, jehož heslo lze vázat (vlastnost Password se váže obousměrně)
    /// </summary>
    public class PasswordTextBox : Border
    {
        /// <summary>
        /// Binds two-way by default, so a plain XAML binding pushes typed passwords back to the
        /// source.
        /// </summary>
        public static readonly DependencyProperty PasswordProperty =
            DependencyProperty.Register(nameof(Password), typeof(string), typeof(PasswordTextBox), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => (d as PasswordTextBox).OnPasswordChanged((string)e.NewValue)));

        private readonly PasswordBox _passwordBox = new PasswordBox();

        public string Password
        {
            get => (string)GetValue(PasswordProperty);
            set => SetValue(PasswordProperty, value);
        }

        public PasswordTextBox()
        {
            Child = _passwordBox;
            _passwordBox.PasswordChanged += (s, e) => Password = _passwordBox.Password;
        }

        private void OnPasswordChanged(string password)
        {
            // Guards the loop: setting the box raises PasswordChanged, which writes Password back,
            // and equal values stop it there.
            if (_passwordBox.Password != password)
            {
                _passwordBox.Password = password ?? string.Empty;
            }
        }
    }
}
