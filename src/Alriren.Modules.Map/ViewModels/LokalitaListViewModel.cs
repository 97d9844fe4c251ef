/*
 * Loads every lokalita from the service each time the view is navigated to, maps them to
 * LokalitaInfo with the shared IMapper and exposes them for the list. Selecting one navigates
 * ContentRegion to ObjektListView and passes its id as lokalitaId. A null selection is ignored.
 */
using Alriren.Desktop.Business.Models.Lokality;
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
/// Seznam lokalit; výběr lokality zobrazí její objekty
/// </summary>
public class LokalitaListViewModel : ViewModelBase
{
    private readonly ILokalityService _lokalityService;
    private readonly IRegionManager _regionManager;
    private readonly IMapper _mapper;
    private readonly IDialogService _dialogService;
    private ObservableCollection<LokalitaInfo>? _lokality;
    private DelegateCommand<LokalitaInfo>? _selectedLokalitaCommand;

    public LokalitaListViewModel(ILokalityService lokalityService, IRegionManager regionManager, IMapper mapper, IDialogService dialogService)
    {
        _lokalityService = lokalityService;
        _regionManager = regionManager;
        _mapper = mapper;
        _dialogService = dialogService;
    }

    public ObservableCollection<LokalitaInfo>? Lokality
    {
        get => _lokality;
        set => SetProperty(ref _lokality, value);
    }

    public DelegateCommand<LokalitaInfo> SelectedLokalitaCommand => _selectedLokalitaCommand ??= new DelegateCommand<LokalitaInfo>(lokalita =>
    {
        if (lokalita != null)
        {
            _regionManager.RequestNavigate("ContentRegion", "ObjektListView", new NavigationParameters { { "lokalitaId", lokalita.Id } });
        }
    });

    /// <summary>
    /// async void is required by the Prism override, so errors are caught here. A failed load shows
    /// a dialog and leaves the previous Lokality in place.
    /// </summary>
    public override async void OnNavigatedTo(NavigationContext navigationContext)
    {
        base.OnNavigatedTo(navigationContext);
        try
        {
            Lokality = new ObservableCollection<LokalitaInfo>(_mapper.Map<IEnumerable<LokalitaInfo>>(await _lokalityService.GetLokality()));
        }
        catch (Exception)
        {
            _dialogService.ShowErrorMessageDialog("Lokality se nepodařilo načíst.");
        }
    }
}
