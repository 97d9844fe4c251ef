/*
 * Asks the user for coordinates typed as text and for a location type, then returns them to the
 * caller as a CreateUsekInfo. The location type choices come from the lokTypy parameter. The
 * create command is enabled once both coordinate fields are filled and a non-zero type id is
 * chosen. Parsing happens only when the command executes, so text that doesn't parse leaves the
 * dialog open with no message.
 */
using Alriren.Desktop.Business.Models;
using Alriren.Desktop.Business.Models.LokTypy;
using Alriren.Desktop.Core.BaseClases;
using Prism.Commands;
using Prism.Services.Dialogs;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Versioning;

namespace Alriren.Modules.Map.Dialogs.ViewModels;

/// <inheritdoc />
[SupportedOSPlatform("windows10.0.19041.0")]
internal class InputUsekInfoDialogViewModel : DialogViewModelBase
{
    #region Fields
    private string _sirka;
    private string _delka;
    private ObservableCollection<LokTypFilter> _lokTypy;
    /// <summary>
    /// Zero means no type has been chosen, which keeps the create command disabled.
    /// </summary>
    private uint _lokTypId;
    #endregion
    #region Properties

    /// <summary>
    /// Šířka zadaná uživatelem
    /// </summary>
    public string Sirka
    {
        get => _sirka;
        set => SetProperty(ref _sirka, value);
    }

    /// <summary>
    /// Délka zadaná uživatelem
    /// </summary>
    public string Delka
    {
        get => _delka;
        set => SetProperty(ref _delka, value);
    }

    /// <summary>
    /// Typy lokalit zobrazitelné v editoru map
    /// </summary>
    public ObservableCollection<LokTypFilter> LokTypy
    {
        get => _lokTypy;
        set => SetProperty(ref _lokTypy, value);
    }
    

    /// <summary>
    /// Id zvoleného typu lokality
    /// </summary>
    public uint LokTypId
    {
        get => _lokTypId;
        set => SetProperty(ref _lokTypId, value);
    }

    #endregion
    
    #region Commands

    private DelegateCommand _createUsekCommand;

    /// <summary>
    /// Příkaz k vytvoření úseku
    /// </summary>
    public DelegateCommand CreateUsekCommand =>
        _createUsekCommand ?? (_createUsekCommand = new DelegateCommand(ExecuteCreateUsekCommand, CanExecuteCreateUsekCommand));

    /// <summary>
    /// Metoda, která ověřuje možnost spustění příkazu
    /// </summary>
    /// <returns></returns>
    private bool CanExecuteCreateUsekCommand()
    {
        return !string.IsNullOrEmpty(Delka) && !string.IsNullOrEmpty(Sirka) && LokTypId != 0;
    }
    #endregion

    /// <inheritdoc />
    public InputUsekInfoDialogViewModel()
    {
        // Observing these properties makes Prism re-check CanExecuteCreateUsekCommand whenever any
        // of them changes, so typing into either field or picking a type updates the command.
        CreateUsekCommand.ObservesProperty(()=> LokTypId);
        CreateUsekCommand.ObservesProperty(()=> Delka);
        CreateUsekCommand.ObservesProperty(()=> Sirka);
    }

    /// <summary>
    /// Metoda, která odešle data do dialogu k vytvoření úseku
    /// </summary>
    private void ExecuteCreateUsekCommand()
    {
        // double.TryParse without a culture uses the current culture. For example, "49,5" parses
        // as 49.5 under a Czech culture, while whether "49.5" parses depends on that culture's
        // decimal separator.
        bool parsedDelka = double.TryParse(Delka, out var fixedDelka);
        bool parsedSirka = double.TryParse(Sirka, out var fixedSirka);

        // Both values must parse. If either fails, nothing is returned and the dialog stays open.
        if (!parsedDelka || !parsedSirka)
        {
            return;
        }

        var parameters = new DialogParameters
        {
            {
                "createUsekInfo", new CreateUsekInfo
                {
                    Coordinates = new Coordinates(fixedSirka, fixedDelka),
                    LokTypId = LokTypId
                }
            }
        };
        RaiseRequestClose(new DialogResult(ButtonResult.OK, parameters));
    }

    #region Overrides

    /// <inheritdoc />
    public override void OnDialogOpened(IDialogParameters parameters)
    {
        base.OnDialogOpened(parameters);

        // A null lokTypy value yields an empty list, so the view never binds to a null collection.
        LokTypy = new ObservableCollection<LokTypFilter>(parameters.GetValue<IEnumerable<LokTypFilter>>("lokTypy") ?? Enumerable.Empty<LokTypFilter>());
    }
    #endregion
}
