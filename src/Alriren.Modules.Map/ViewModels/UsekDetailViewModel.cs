/*
 * Shows one úsek, passed as "usek" or kept from an earlier navigation, together with its locked
 * vyhodnocení. These are fetched on each navigation through IVyhodnoceniService and mapped to
 * PasportizaceInfo. Choosing one opens the modal dialog that generates its sestava.
 */
using Alriren.Desktop.Business.Enums;
using Alriren.Desktop.Business.Models.Useky;
using Alriren.Desktop.Business.Models.Vyhodnoceni;
using Alriren.Desktop.Core.BaseClases;
using Alriren.Desktop.Extensions;
using Alriren.Desktop.Services.Interfaces;
using AutoMapper;
using Prism.Commands;
using Prism.Regions;
using Prism.Services.Dialogs;
using System.Collections.ObjectModel;

namespace Alriren.Modules.Map.ViewModels;

/// <summary>
/// Detail úseku: medailonek a jeho uzamčené pasportizace s výstupními sestavami
/// </summary>
public class UsekDetailViewModel : ViewModelBase
{
    private readonly IVyhodnoceniService _vyhodnoceniService;
    private readonly IDialogService _dialogService;
    private readonly IMapper _mapper;
    private UsekMedailonek? _usek;
    private ObservableCollection<PasportizaceInfo>? _pasportizace;
    private DelegateCommand<PasportizaceInfo>? _showSestavaCommand;

    public UsekDetailViewModel(IVyhodnoceniService vyhodnoceniService, IDialogService dialogService, IMapper mapper)
    {
        _vyhodnoceniService = vyhodnoceniService;
        _dialogService = dialogService;
        _mapper = mapper;
    }

    public UsekMedailonek? Usek
    {
        get => _usek;
        set => SetProperty(ref _usek, value);
    }

    public ObservableCollection<PasportizaceInfo>? Pasportizace
    {
        get => _pasportizace;
        set => SetProperty(ref _pasportizace, value);
    }

    /// <summary>
    /// Only the pasportizace id is handed over; the dialog opened by ShowModalGenerateSestavaDialog
    /// works from that id.
    /// </summary>
    public DelegateCommand<PasportizaceInfo> ShowSestavaCommand => _showSestavaCommand ??= new DelegateCommand<PasportizaceInfo>(pasportizace =>
        _dialogService.ShowModalGenerateSestavaDialog(pasportizace.Id));

    public override async void OnNavigatedTo(NavigationContext navigationContext)
    {
        base.OnNavigatedTo(navigationContext);
        Usek = navigationContext.Parameters.GetValue<UsekMedailonek>("usek") ?? Usek;
        // Cleared before the await, so the previous úsek's list is not shown during the load.
        // After a failure it stays null.
        Pasportizace = null;
        try
        {
            // Queried by the úsek id with Uzamceno.ReadOnly, so only read-only locked results are
            // requested; AutoMapper turns each into a PasportizaceInfo.
            var vyhodnoceni = await _vyhodnoceniService.GetVyhodnoceni(Usek!.Id, true, Uzamceno.ReadOnly);
            Pasportizace = new ObservableCollection<PasportizaceInfo>(_mapper.Map<IEnumerable<PasportizaceInfo>>(vyhodnoceni));
        }
        catch (Exception)
        {
            _dialogService.ShowErrorMessageDialog("Pasportizace úseku se nepodařilo načíst.");
        }
    }
}
