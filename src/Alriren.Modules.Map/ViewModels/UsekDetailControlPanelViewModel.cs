/*
 * Control panel for one úsek, a UsekMedailonek passed as "usek". Each navigation here opens the
 * úsek's detail in ContentRegion and reloads the analyses for its lokalita type.
 * StartAnalysisCommand is enabled only while an analysis is selected; it sends that analysis and a
 * UsekBasicInfo mapped from the úsek to AnalysisControlView in ControlAndNavigationRegion.
 * MojeVyhodnoceniCommand opens MojeVyhodnoceniView with the same mapped info. A navigation flagged
 * "shouldRedirectToMojeVyhodnoceni" skips all loading and goes straight to that view with the úsek
 * already held.
 */
using Alriren.Desktop.Business.Models.Analyzy;
using Alriren.Desktop.Business.Models.Useky;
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
/// Ovládací panel vybraného úseku: analýzy jeho typu lokality, moje vyhodnocení a detail
/// </summary>
public class UsekDetailControlPanelViewModel : ViewModelBase
{
    private readonly IAnalyzaService _analyzaService;
    private readonly IRegionManager _regionManager;
    private readonly IMapper _mapper;
    private readonly IDialogService _dialogService;
    private UsekMedailonek? _usek;
    private ObservableCollection<AnalyzaModel>? _analyzy;
    private AnalyzaModel? _selectedAnalyza;
    private DelegateCommand? _startAnalysisCommand;
    private DelegateCommand? _mojeVyhodnoceniCommand;
    private DelegateCommand? _detailCommand;

    public UsekDetailControlPanelViewModel(IAnalyzaService analyzaService, IRegionManager regionManager, IMapper mapper, IDialogService dialogService)
    {
        _analyzaService = analyzaService;
        _regionManager = regionManager;
        _mapper = mapper;
        _dialogService = dialogService;
    }

    public UsekMedailonek? Usek
    {
        get => _usek;
        set => SetProperty(ref _usek, value);
    }

    public ObservableCollection<AnalyzaModel>? Analyzy
    {
        get => _analyzy;
        set => SetProperty(ref _analyzy, value);
    }

    public AnalyzaModel? SelectedAnalyza
    {
        get => _selectedAnalyza;
        set => SetProperty(ref _selectedAnalyza, value);
    }

    /// <summary>
    /// ObservesProperty re-evaluates CanExecute whenever SelectedAnalyza raises PropertyChanged, so
    /// the command enables and disables with the selection. The NavigationParameters are built at
    /// execute time, so they carry the current selection and úsek.
    /// </summary>
    public DelegateCommand StartAnalysisCommand => _startAnalysisCommand ??= new DelegateCommand(() =>
        _regionManager.RequestNavigate("ControlAndNavigationRegion", "AnalysisControlView", new NavigationParameters
        {
            { "analysis", SelectedAnalyza },
            { "usek", _mapper.Map<UsekBasicInfo>(Usek) }
        }), () => SelectedAnalyza != null).ObservesProperty(() => SelectedAnalyza);

    public DelegateCommand MojeVyhodnoceniCommand => _mojeVyhodnoceniCommand ??= new DelegateCommand(() =>
        _regionManager.RequestNavigate("ContentRegion", "MojeVyhodnoceniView", new NavigationParameters { { "usek", _mapper.Map<UsekBasicInfo>(Usek) } }));

    public DelegateCommand DetailCommand => _detailCommand ??= new DelegateCommand(() =>
        _regionManager.RequestNavigate("ContentRegion", "UsekDetailView", new NavigationParameters { { "usek", Usek } }));

    public override async void OnNavigatedTo(NavigationContext navigationContext)
    {
        base.OnNavigatedTo(navigationContext);
        // This is checked before "usek" is read, so on this branch Usek stays as an earlier
        // navigation left it and the analyses are not reloaded.
        if (navigationContext.Parameters.GetValue<bool>("shouldRedirectToMojeVyhodnoceni"))
        {
            MojeVyhodnoceniCommand.Execute();
            return;
        }

        // A navigation without a "usek" parameter keeps the úsek already held; the Usek! below
        // relies on one of the two being set.
        Usek = navigationContext.Parameters.GetValue<UsekMedailonek>("usek") ?? Usek;
        // The detail opens before the analyses load, so ContentRegion shows the úsek even if the
        // load fails.
        DetailCommand.Execute();
        Analyzy = null; // analýzy předchozího úseku nelze spustit
        SelectedAnalyza = null;
        try
        {
            // Analyses are looked up by the id of the úsek's lokalita type, not by the úsek id. On
            // failure Analyzy stays null after the error dialog.
            Analyzy = new ObservableCollection<AnalyzaModel>(await _analyzaService.GetAnalyzy(Usek!.LokTypInfo.Id));
        }
        catch (Exception)
        {
            _dialogService.ShowErrorMessageDialog("Analýzy úseku se nepodařilo načíst.");
        }
    }
}
