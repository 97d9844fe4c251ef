/*
 * Holds the registration form and keeps per-field validation errors for WPF binding. Every setter
 * that changes a value reruns Validate, which checks all five fields, updates the error dictionary
 * through Check, raises ErrorsChanged for fields that were or are invalid, and notifies HasErrors.
 * Validation also runs once in the constructor, so an empty form starts with errors.
 */
using Prism.Mvvm;
using System.Collections;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace Alriren.Desktop.Validation.Models
{
    /// <summary>
    /// Údaje registrace nového uživatele; chyby jednotlivých polí hlásí přes INotifyDataErrorInfo
    /// </summary>
    public class UserRegistrationModel : BindableBase, INotifyDataErrorInfo
    {
        public const int MinPasswordLength = 8;

        private readonly Dictionary<string, List<string>> _errors = new();
        private string _firstName = string.Empty;
        private string _lastName = string.Empty;
        private string _email = string.Empty;
        private string _password = string.Empty;
        private string _confirmPassword = string.Empty;

        public UserRegistrationModel()
        {
            // With every field empty, FirstName, LastName, Email and Password fail, while
            // ConfirmPassword matches the empty Password, so HasErrors starts true.
            Validate();
        }

        public string FirstName
        {
            get => _firstName;
            // SetProperty calls Validate only when the value actually changes.
            set => SetProperty(ref _firstName, value, Validate);
        }

        public string LastName
        {
            get => _lastName;
            set => SetProperty(ref _lastName, value, Validate);
        }

        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value, Validate);
        }

        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value, Validate);
        }

        public string ConfirmPassword
        {
            get => _confirmPassword;
            set => SetProperty(ref _confirmPassword, value, Validate);
        }

        public bool HasErrors => _errors.Count > 0;

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public IEnumerable GetErrors(string? propertyName)
        {
            // An unknown or null property name gives an empty sequence rather than null.
            return propertyName != null && _errors.TryGetValue(propertyName, out var errors) ? errors : Array.Empty<string>();
        }

        private void Validate()
        {
            Check(nameof(FirstName), string.IsNullOrWhiteSpace(FirstName), "Zadejte jméno.");
            Check(nameof(LastName), string.IsNullOrWhiteSpace(LastName), "Zadejte příjmení.");
            Check(nameof(Email), !Regex.IsMatch(Email ?? string.Empty, @"^[^@\s]+@[^@\s]+\.[^@\s]+$"), "Zadejte platný e-mail.");
            // For example, a 7-character password fails against the minimum of 8.
            Check(nameof(Password), (Password ?? string.Empty).Length < MinPasswordLength, $"Heslo musí mít alespoň {MinPasswordLength} znaků.");
            // This is checked on every pass, so changing Password alone also updates the
            // ConfirmPassword error.
            Check(nameof(ConfirmPassword), ConfirmPassword != Password, "Hesla se neshodují.");
            RaisePropertyChanged(nameof(HasErrors));
        }

        private void Check(string propertyName, bool isInvalid, string message)
        {
            // Each field holds at most one message; the old one is dropped before the field is
            // judged again.
            var hadError = _errors.Remove(propertyName);
            if (isInvalid)
            {
                _errors[propertyName] = new List<string> { message };
            }
            // The event fires when an error is added, replaced or cleared; a field that is valid
            // both before and after stays silent.
            if (hadError || isInvalid)
            {
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
            }
        }
    }
}
