/*
 * Forwards view events to CreateSectionDialogViewModel. Loading triggers initialization, a
 * location change reloads objects, and a variant change re-checks whether the section can be
 * created.
 */
using Alriren.Modules.Map.Dialogs.ViewModels;
using System.Windows.Controls;

namespace Alriren.Modules.Map.Dialogs.Views;

/// <summary>
/// Interaction logic for CreateSectionDialog.xaml
/// </summary>
public partial class CreateSectionDialog
{
    public CreateSectionDialog()
    {
        InitializeComponent();
        Loaded += (s, e) => ViewModel.InitializeCommand.Execute();
    }

    /// <summary>
    /// DataContext must be a CreateSectionDialogViewModel, or this cast throws when any handler
    /// runs.
    /// </summary>
    private CreateSectionDialogViewModel ViewModel => (CreateSectionDialogViewModel)DataContext;

    private void Lokalita_SelectionChanged(object sender, SelectionChangedEventArgs e) => ViewModel.LoadObjektyCommand.Execute();

    private void Varianta_SelectionChanged(object sender, SelectionChangedEventArgs e) => ViewModel.AssignedVariantSelectedCommand.Execute();
}
