/*
 * Lists the objekty of the lokalita whose id arrives as the navigation parameter "lokalitaId". On
 * each navigation to the view it loads them from IObjektyService, maps them to ObjektInfo with
 * AutoMapper and publishes them through Objekty. Selecting one navigates ContentRegion to
 * UsekListView.
 */
using Alriren.Desktop.Business.Models.Objekty;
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
/// Objekty vybrané lokality; výběr objektu zobrazí jeho úseky
/// </summary>
public class ObjektListViewModel : ViewModelBase
{
    private readonly IObjektyService _objektyService;
    private readonly IRegionManager _regionManager;
    private readonly IMapper _mapper;
    private readonly IDialogService _dialogService;
    private ObservableCollection<ObjektInfo>? _objekty;
    private DelegateCommand<ObjektInfo>? _selectedObjektCommand;

    public ObjektListViewModel(IObjektyService objektyService, IRegionManager regionManager, IMapper mapper, IDialogService dialogService)
    {
        _objektyService = objektyService;
        _regionManager = regionManager;
        _mapper = mapper;
        _dialogService = dialogService;
    }

    public ObservableCollection<ObjektInfo>? Objekty
    {
        get => _objekty;
        set => SetProperty(ref _objekty, value);
    }

    /// <summary>
    /// The command is created on first use and cached in the field. A null objekt does nothing;
    /// otherwise UsekListView receives the objekt's id under the key "objektId".
    /// </summary>
    public DelegateCommand<ObjektInfo> SelectedObjektCommand => _selectedObjektCommand ??= new DelegateCommand<ObjektInfo>(objekt =>
    {
        if (objekt != null)
        {
            _regionManager.RequestNavigate("ContentRegion", "UsekListView", new NavigationParameters { { "objektId", objekt.Id } });
        }
    });

    /// <summary>
    /// An async void method has no task to carry exceptions back to a caller, so the base call runs
    /// first and any failure of the load is caught here.
    /// </summary>
    public override async void OnNavigatedTo(NavigationContext navigationContext)
    {
        base.OnNavigatedTo(navigationContext);
        try
        {
            // GetValue<uint> gives 0 when "lokalitaId" is absent, and that 0 is passed on to the
            // service.
            var objekty = await _objektyService.GetObjekty(navigationContext.Parameters.GetValue<uint>("lokalitaId"));
            Objekty = new ObservableCollection<ObjektInfo>(_mapper.Map<IEnumerable<ObjektInfo>>(objekty));
        }
        catch (Exception)
        {
            // On failure the list is cleared, so objekty of an earlier lokalita do not stay on
            // screen, and an error dialog is shown.
            Objekty = null;
            _dialogService.ShowErrorMessageDialog("Objekty lokality se nepodařilo načíst.");
        }
    }
}
