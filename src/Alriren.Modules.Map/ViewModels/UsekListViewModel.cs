/*
 * Shows a list of úseky that is loaded once and then narrowed according to navigation parameters.
 * OnNavigatedTo fetches and maps the full list into _usekyAll on the first arrival only, then
 * builds Useky from it by object id, by filter lists, or unfiltered. Selecting a row maps it into
 * a UsekMedailonek, adds the last evaluation and the thumbnail of its lowest-ordered photo, then
 * navigates the control region to the detail view. Deleting removes the item from both the cache
 * and the shown collection.
 */
using AutoMapper;

using Alriren.Desktop.Business.Enums;
using Alriren.Desktop.Business.Models.Useky;
using Alriren.Desktop.Business.Models.Vyhodnoceni;
using Alriren.Desktop.Core;
using Alriren.Desktop.Core.BaseClases;
using Alriren.Desktop.Extensions;
using Alriren.Desktop.Services.Interfaces;

using Prism.Commands;
using Prism.Regions;
using Prism.Services.Dialogs;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Windows.Media.Imaging;

namespace Alriren.Modules.Map.ViewModels;

public class UsekListViewModel : ViewModelBase
{
    #region Properties

    public ObservableCollection<UsekFullInfo> Useky
    {
        get => _useky;
        set => SetProperty(ref _useky, value);
    }

    public DelegateCommand<UsekFullInfo> SelectedRowCommand
    {
        // Created on first access and cached, so bindings get the same command instance each time.
        get => _selectedRowCommand ?? (_selectedRowCommand = new DelegateCommand<UsekFullInfo>(ExecuteSelectedRowCommand));
    }

    public DelegateCommand<UsekFullInfo> DeleteCommand
    {
        get => _deleteCommand ?? (_deleteCommand = new DelegateCommand<UsekFullInfo>(ExecuteDeleteCommand));
    }

    #endregion

    #region Constructor

    public UsekListViewModel(
        IMapper mapper,
        IUsekyService usekyService,
        IRegionManager regionManager,
        IVyhodnoceniService vyhodnoceniService,
        IDownloadService downloadService,
        IDialogService dialogService)
    {
        _mapper = mapper;
        _usekyService = usekyService;
        _regionManager = regionManager;
        _vyhodnoceniService = vyhodnoceniService;
        _downloadService = downloadService;
        _dialogService = dialogService;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Runs only after the user confirms. The item leaves _usekyAll and Useky only once DeleteUsek
    /// completes without throwing, so a failed delete leaves both lists intact and shows an error
    /// instead.
    /// </summary>
    private async void ExecuteDeleteCommand(UsekFullInfo usek)
    {
        if (_dialogService.ShowModalConfirmationDialog($"Opravdu chcete smazat úsek {usek.Nazev}."))
        {
            try
            {
                await _usekyService.DeleteUsek(usek.Id);
                _usekyAll.Remove(usek);
                Useky.Remove(usek);
            }
            catch
            {
                _dialogService.ShowErrorMessageDialog($"Úsek {usek.Nazev} se nepodařilo smazat.");
            }
        }
    }

    private async void ExecuteSelectedRowCommand(UsekFullInfo usek)
    {
        if (usek is null)
        {
            return;
        }

        UsekMedailonek usekMedailonek = _mapper.Map<UsekMedailonek>(usek);

        // An HttpRequestException with NotFound from any awaited call here sets the tooltip flag
        // and still navigates. Any other exception returns without navigating.
        try
        {
            VyhodnoceniModel vyhodnoceni = await _vyhodnoceniService.GetLastVyhodnoceni(usek.Id, true, Uzamceno.ReadOnly);
            usekMedailonek.VyhodnoceniLast = _mapper.Map<VyhodnoceniLast>(vyhodnoceni);

            IEnumerable<VyhodnoceniFoto> foto = await _vyhodnoceniService.GetFotoInfo(vyhodnoceni.Id);

            if (foto.Any())
            {
                // Sentinel with Poradi int.MaxValue, so the loop keeps the photo with the smallest
                // Poradi, and on ties the first one seen. Example: orders 3, 1, 2 select the item
                // with Poradi 1.
                VyhodnoceniFoto first = new VyhodnoceniFoto { Poradi = int.MaxValue };

                foreach (VyhodnoceniFoto item in foto)
                {
                    if (item.Poradi < first.Poradi)
                    {
                        first = item;
                    }
                }

                // Only the thumbnail variant is downloaded, and its bytes are converted to a
                // BitmapSource for display.
                BitmapSource bitmapSource = VisualHelper.ConvertBytesToBitmapSource(await _downloadService.DownloadFile(first.FotoId, FileType.Thumbnail));
                usekMedailonek.VyhodnoceniLast.BitmapImage = bitmapSource;
            }
        }
        catch (HttpRequestException ex)
        {
            if (ex.StatusCode == HttpStatusCode.NotFound)
            {
                usekMedailonek.VyhodnoceniToolTipChecked = true;
            }
        }
        catch
        {
            return;
        }

        // The enriched model travels to UsekDetailControlPanelView under the key "usek".
        _regionManager.RequestNavigate("ControlAndNavigationRegion", "UsekDetailControlPanelView", new NavigationParameters { { "usek", usekMedailonek } });
    }

    public override async void OnNavigatedTo(NavigationContext navigationContext)
    {
        base.OnNavigatedTo(navigationContext);

        // The full list is fetched only while the cache is null, so later navigations only
        // re-filter the cached list.
        if (_usekyAll is null)
        {
            try
            {
                var result = await _usekyService.GetUseky();
                _usekyAll = _mapper.Map<List<UsekFullInfo>>(result);
                Useky = new ObservableCollection<UsekFullInfo>(_usekyAll);
            }
            catch
            {
                _dialogService.ShowErrorMessageDialog("Úseky se nepodařilo načíst.");
                // Returning here keeps the filtering below from running against a null cache.
                return;
            }
        }

        // A zero id skips object filtering and falls through to the list filters.
        uint objektId = navigationContext.Parameters.GetValue<uint>("objektId");

        if (objektId != 0)
        {
            try
            {
                // Keeps items whose ObjektId matches. An exception while building the collection
                // is swallowed and leaves Useky unchanged.
                var showUsek = _usekyAll.Where(u => u.ObjektId == objektId);
                Useky = new ObservableCollection<UsekFullInfo>(showUsek);
            }
            catch
            { }
        }
        else if (!ProcessFilter(navigationContext))
        {
            // Neither an object id nor a filter list applied, so the whole cached list is shown.
            Useky = new ObservableCollection<UsekFullInfo>(_usekyAll);
        }
    }

    /// <summary>
    /// Returns true when it replaced Useky with a filtered view. Lok-type ids take priority: when
    /// chosenLokTypsIds is present, the group lists are not consulted.
    /// </summary>
    private bool ProcessFilter(NavigationContext navigationContext)
    {
        List<uint> chosenLokTypsIds = navigationContext.Parameters.GetValue<List<uint>>("chosenLokTypsIds");
        List<uint> chosenGroupsIds = navigationContext.Parameters.GetValue<List<uint>>("chosenGroupsIds");
        List<uint> automaticGroupsIds = navigationContext.Parameters.GetValue<List<uint>>("automaticGroupsIds");

        if (chosenLokTypsIds is not null)
        {
            var show = _usekyAll.Where(u => chosenLokTypsIds.Contains(u.LokTypInfo.Id));
            Useky = new ObservableCollection<UsekFullInfo>(show);
            return true;
        }

        if (chosenGroupsIds is not null)
        {
            // An item is shown when its SkupinaId is in either list, so automaticGroupsIds is
            // expected alongside chosenGroupsIds.
            var show = _usekyAll.Where(u => chosenGroupsIds.Contains(u.SkupinaId) || automaticGroupsIds.Contains(u.SkupinaId));
            Useky = new ObservableCollection<UsekFullInfo>(show);
            return true;
        }

        return false;
    }

    #endregion

    #region Fields

    private ObservableCollection<UsekFullInfo> _useky;
    /// <summary>
    /// Unfiltered cache of all mapped items. It stays null until the first successful load, and
    /// OnNavigatedTo uses that null as its load-once check.
    /// </summary>
    private List<UsekFullInfo> _usekyAll;
    private DelegateCommand<UsekFullInfo> _selectedRowCommand;
    private readonly IMapper _mapper;
    private readonly IUsekyService _usekyService;
    private readonly IRegionManager _regionManager;
    private readonly IVyhodnoceniService _vyhodnoceniService;
    private readonly IDownloadService _downloadService;
    private readonly IDialogService _dialogService;
    private DelegateCommand<UsekFullInfo> _deleteCommand;

    #endregion
}
