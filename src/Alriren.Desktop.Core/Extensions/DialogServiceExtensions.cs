/*
 * Opens the map module's dialogs by their registered names through Prism's dialog service and
 * hands back typed results. Dialogs that return data go through ShowDialog<T>, which reads one
 * named parameter from an OK result. Confirmation and error prompts use a WPF MessageBox directly
 * and never touch dialogService.
 */
using Alriren.Desktop.Business.Models;
using Alriren.Desktop.Business.Models.LokTypy;
using Alriren.Desktop.Business.Models.Useky;
using Prism.Services.Dialogs;
using System.Windows;

namespace Alriren.Desktop.Extensions
{
    /// <summary>
    /// Otevírání dialogů modulu mapy podle jejich registrovaných jmen
    /// </summary>
    public static class DialogServiceExtensions
    {
        /// <summary>
        /// Dialog pro zadání souřadnic a typu lokality nového úseku
        /// </summary>
        public static CreateUsekInfo? ShowInputUsekInfoDialog(this IDialogService dialogService, IEnumerable<LokTypFilter> lokTypy)
        {
            // Returns null when the dialog closes without OK.
            return ShowDialog<CreateUsekInfo>(dialogService, "InputUsekInfoDialog", new DialogParameters { { "lokTypy", lokTypy } }, "createUsekInfo");
        }

        /// <summary>
        /// Dialog pro vyplnění údajů nového úseku
        /// </summary>
        public static PostUsek? ShowCreateSectionViewDialog(this IDialogService dialogService, Coordinates location, uint lokTypId)
        {
            return ShowDialog<PostUsek>(dialogService, "CreateSectionDialog", new DialogParameters { { "location", location }, { "lokTypId", lokTypId } }, "postUsek");
        }

        /// <summary>
        /// Dialog pro vytvoření výstupní sestavy vyhodnocení
        /// </summary>
        public static void ShowModalGenerateSestavaDialog(this IDialogService dialogService, uint vyhodnoceniId)
        {
            // The result is ignored; the empty callback only satisfies the signature.
            dialogService.ShowDialog("GenerateSestavaDialog", new DialogParameters { { "vyhodnoceniId", vyhodnoceniId } }, _ => { });
        }

        public static bool ShowModalConfirmationDialog(this IDialogService dialogService, string message)
        {
            // Only the Yes button gives true.
            return MessageBox.Show(message, "Potvrzení", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }

        public static void ShowErrorMessageDialog(this IDialogService dialogService, string message, string title = "Chyba")
        {
            MessageBox.Show(message, title, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        private static T? ShowDialog<T>(IDialogService dialogService, string name, IDialogParameters parameters, string resultKey) where T : class
        {
            T? result = null;
            // This works because ShowDialog is modal: the callback runs on close, before
            // ShowDialog returns, so result is filled in by the time it is returned. The resultKey
            // must match the key the dialog puts into its result parameters.
            dialogService.ShowDialog(name, parameters, r =>
            {
                if (r.Result == ButtonResult.OK)
                {
                    result = r.Parameters.GetValue<T>(resultKey);
                }
            });
            return result;
        }
    }
}
