/*
 * Holds one nullable string whose setter, through Prism SetProperty, raises PropertyChanged only
 * when the value actually changes.
 */
using Prism.Mvvm;

namespace Alriren.Desktop.Business.Models
{
    public class RegistrationError : BindableBase
    {
        private string? _firstName;

        public string? FirstName
        {
            get => _firstName;
            set => SetProperty(ref _firstName, value);
        }
    }
}
