/*
 * Backs the map toolbar. On first load it fetches location types and non-automatic groups into
 * checkable filter lists, navigates the content region to the map view, and then checks every
 * filter. Each later filter check, uncheck or reset is published as a PointFilterChangedEvent for
 * the map to apply, and area selection, zoom and skajon polygon toggles are also relayed as
 * aggregator events rather than handled here. The skajon list is loaded when ShouldShowSkajons
 * turns true: from the development options at construction, and again whenever a
 * DevelopmentOptionsChangedEvent reports that option. Adding a usek chains two dialogs, the second
 * fed by the first's coordinates and type id, before calling the usek service.
 */
using AutoMapper;

using Alriren.Desktop.Business.Enums;
using Alriren.Desktop.Business.Events;
using Alriren.Desktop.Business.Events.EventArgs;
using Alriren.Desktop.Business.Models;
using Alriren.Desktop.Business.Models.LokTypy;
using Alriren.Desktop.Business.Models.Map;
using Alriren.Desktop.Business.Models.Skupiny;
using Alriren.Desktop.Business.Models.Useky;
using Alriren.Desktop.Core.BaseClases;
using Alriren.Desktop.Extensions;
using Alriren.Desktop.Services.Interfaces;
using Alriren.Modules.Map.Events;
using Alriren.Modules.Map.Events.EventArgs;

using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Versioning;
using System.Windows.Controls;

namespace Alriren.Modules.Map.ViewModels;

[SupportedOSPlatform("windows10.0.19041.0")]
public class MapControlViewModel : ViewModelBase
{
    private readonly IEventAggregator _ea;
    private readonly ILokTypyService _lokTypService;
    private readonly IRegionManager _regionManager;
    private readonly ISkajonyService _skajonService;
    private readonly IMapper _mapper;
    private readonly DevelopmentOptions _developmentOptions;
    private readonly ISkupinyService _skupinyService;
    private readonly IDialogService _dialogService;
    private readonly IUsekyService _usekyService;

    private bool _isSelectAreaChecked;
    private DelegateCommand? _onLoadedCommand;
    private DelegateCommand<ContextMenu>? _showFiltrSkupinCommand;
    private DelegateCommand? _addUsekCommand;
    private ObservableCollection<LokTypFilter>? _lokTyps;
    private ObservableCollection<SkupinaFilter>? _groups;
    private DelegateCommand? _resetFilterCommand;
    private DelegateCommand<uint?>? _checkedLokTypCommand;
    private DelegateCommand<uint?>? _uncheckedLokTypCommand;
    private DelegateCommand<uint?>? _checkedSkupinaCommand;
    private DelegateCommand<uint?>? _uncheckedSkupinaCommand;
    private DelegateCommand<ZoomType?>? _changeZoomCommand;
    private bool _shouldShowSkajons;
    private ObservableCollection<SkajonInfo>? _skajons;
    private DelegateCommand<SkajonInfo>? _skajonCheckedToggledCommand;

    /// <summary>
    /// Any change to the value, from the view or from code, publishes SelectAreaChangedEvent with
    /// the new state through OnSelectAreaChanged.
    /// </summary>
    public bool IsSelectAreaChecked
    {
        get => _isSelectAreaChecked;
        set => SetProperty(ref _isSelectAreaChecked, value, OnSelectAreaChanged);
    }

    /// <summary>
    /// Commands are created lazily on first access and then reused, so the view always binds to the
    /// same instance.
    /// </summary>
    public DelegateCommand AddUsekCommand => _addUsekCommand
        ??= new(ExecuteAddUsekCommand);

    public DelegateCommand OnLoadedCommand => _onLoadedCommand ??= new(ExecuteOnLoadedCommand);

    public DelegateCommand<ContextMenu> ShowFiltrSkupinCommand
        => _showFiltrSkupinCommand ??= new(ExecuteShowFiltrSkupinCommand);

    /// <summary>
    /// Looked up by skajon id in ExecuteSkajonCheckedToggledCommand before the service is asked for
    /// that skajon's polygons.
    /// </summary>
    private readonly Dictionary<int, List<SkajonPolygon>> _skajonPolygons = new();

    public MapControlViewModel(
        IEventAggregator ea,
        ILokTypyService lokTypService,
        IRegionManager regionManager,
        ISkajonyService skajonService,
        IMapper mapper,
        DevelopmentOptions developmentOptions,
        ISkupinyService skupinyService,
        IDialogService dialogService,
        IUsekyService usekyService)
    {
        _ea = ea;
        _lokTypService = lokTypService;
        _regionManager = regionManager;
        _skajonService = skajonService;
        _mapper = mapper;
        _developmentOptions = developmentOptions;
        _skupinyService = skupinyService;
        _dialogService = dialogService;
        _usekyService = usekyService;

        // Assigned through the property so SetProperty can run OnShouldCheckSkajonsChanged. The
        // backing field starts false, so the skajon list starts loading here only when the option
        // is already on.
        ShouldShowSkajons = _developmentOptions.ShouldCheckSkajons;

        _ea.GetEvent<DevelopmentOptionsChangedEvent>().Subscribe(ExecuteDevelopmentOptionsChangedEvent);
    }

    /// <summary>
    /// async void: any failure from CreateUsek has to be caught inside, because no caller can
    /// observe it.
    /// </summary>
    private async void ExecuteAddUsekCommand()
    {
        var createInfo = _dialogService.ShowInputUsekInfoDialog(LokTyps!);
        // A null result ends the flow before the second dialog opens.
        if (createInfo is null)
        {
            return;
        }

        // Only the coordinates and location type id gathered by the first dialog go into the
        // second one; a null post model means nothing is created.
        var postModel = _dialogService.ShowCreateSectionViewDialog(createInfo.Coordinates!, createInfo.LokTypId);
        if (postModel is not null)
        {
            try
            {
                await _usekyService.CreateUsek(postModel);
            }
            catch (Exception)
            {
                _dialogService.ShowErrorMessageDialog("Úsek se nepodařilo založit.", "Založení úseku");
            }
        }
    }

    /// <summary>
    /// Each list is fetched only while it is still null, so reloading the view does not refetch. On
    /// such later loads the local variables stay null, and the navigation parameters then carry
    /// null for both entries.
    /// </summary>
    private async void ExecuteOnLoadedCommand()
    {
        IEnumerable<LokTypModel>? lokTypy = null;
        IEnumerable<Skupina>? groups = null;
        if (LokTyps is null)
        {
            try
            {
                lokTypy = await _lokTypService.GetLokTypy();
                LokTyps = new(_mapper.Map<IEnumerable<LokTypFilter>>(lokTypy));
            }
            catch (Exception) { }
        }

        if (Groups is null)
        {
            try
            {
                groups = await _skupinyService.GetSkupiny();
                // Groups flagged Automaticka are left out of the filter list, but the unfiltered
                // groups sequence is what goes to the map view.
                Groups = new(_mapper.Map<IEnumerable<SkupinaFilter>>(groups.Where(g => !g.Automaticka)));
            }
            catch (Exception) { }
        }

        // Navigation runs before the default filters, so the Add events published by those calls
        // follow the request to show MapView.
        _regionManager.RequestNavigate("ContentRegion", "MapView", new NavigationParameters { { "lokTypy", lokTypy }, { "groups", groups } });

        SetDefaultLokTypFilter();
        SetDefaultGroupFilter();
    }

    /// <summary>
    /// Acts as a toggle: an open menu is closed, otherwise it is opened. ItemsSource is assigned
    /// only while it is null, so if Groups is still null at the first open, the binding is
    /// attempted again on the next open.
    /// </summary>
    private void ExecuteShowFiltrSkupinCommand(ContextMenu contextMenu)
    {
        if (contextMenu.IsOpen)
        {
            contextMenu.IsOpen = false;
            return;
        }
        if (contextMenu.ItemsSource is null)
        {
            contextMenu.ItemsSource = Groups;
        }
        contextMenu.IsOpen = true;
    }

    private void OnSelectAreaChanged()
    {
        _ea.GetEvent<SelectAreaChangedEvent>().Publish(IsSelectAreaChecked);
    }

    public ObservableCollection<LokTypFilter>? LokTyps
    {
        get => _lokTyps;
        set => SetProperty(ref _lokTyps, value);
    }

    public ObservableCollection<SkupinaFilter>? Groups
    {
        get => _groups;
        set => SetProperty(ref _groups, value);
    }

    public DelegateCommand<uint?> CheckedLokTypCommand
        => _checkedLokTypCommand ??= new(ExecuteCheckedLokTypCommand);

    public DelegateCommand<uint?> UncheckedLokTypCommand
        => _uncheckedLokTypCommand ??= new(ExecuteUncheckedLokTypCommand);

    public DelegateCommand ResetFilterCommand
        => _resetFilterCommand ??= new(SetDefaultLokTypFilter);

    public DelegateCommand<uint?> CheckedSkupinaCommand
        => _checkedSkupinaCommand ??= new(ExecuteCheckedSkupinaCommand);

    public DelegateCommand<uint?> UncheckedSkupinaCommand
        => _uncheckedSkupinaCommand ??= new(ExecuteUncheckedSkupinaCommand);

    /// <summary>
    /// Checks every unchecked location type and publishes one Add event holding just the ids it
    /// changed. Example: ids 1, 2 and 3 with only 2 unchecked gives ChangedValues {2}. If
    /// everything is already checked, the event is still published with an empty set.
    /// ResetFilterCommand calls only this method, so group filters are not reset.
    /// </summary>
    private void SetDefaultLokTypFilter()
    {
        if (LokTyps is null)
        {
            return; // typy lokalit se nepodařilo načíst
        }
        var valuesToChange = new HashSet<uint>();
        foreach (var lt in LokTyps!)
        {
            if (!lt.IsChecked)
            {
                lt.IsChecked = true;
                valuesToChange.Add(lt.Id);
            }
        }
        _ea.GetEvent<PointFilterChangedEvent>()
            .Publish(new()
            {
                FilterChangeType = ChangeType.Add,
                ChangedValues = valuesToChange,
                FilterType = FilterType.LokTyp
            });
    }

    /// <summary>
    /// Same pattern as SetDefaultLokTypFilter, applied to the group list and tagged
    /// FilterType.Skupina.
    /// </summary>
    private void SetDefaultGroupFilter()
    {
        if (Groups is null)
        {
            return; // skupiny se nepodařilo načíst
        }
        var valuesToChange = new HashSet<uint>();
        foreach (var group in Groups!)
        {
            if (!group.IsChecked)
            {
                group.IsChecked = true;
                valuesToChange.Add(group.Id);
            }
        }
        _ea.GetEvent<PointFilterChangedEvent>()
            .Publish(new()
            {
                FilterChangeType = ChangeType.Add,
                ChangedValues = valuesToChange,
                FilterType = FilterType.Skupina
            });
    }

    /// <summary>
    /// The command parameter must carry a value; id!.Value throws InvalidOperationException for
    /// null. Each check or uncheck publishes a one-element set, while the default filters publish a
    /// batch.
    /// </summary>
    private void ExecuteUncheckedLokTypCommand(uint? id)
    {
        _ea.GetEvent<PointFilterChangedEvent>()
           .Publish(new()
           {
               FilterChangeType = ChangeType.Remove,
               ChangedValues = new() { id!.Value },
               FilterType = FilterType.LokTyp
           });
    }

    private void ExecuteCheckedLokTypCommand(uint? id)
    {
        _ea.GetEvent<PointFilterChangedEvent>()
           .Publish(new()
           {
               FilterChangeType = ChangeType.Add,
               ChangedValues = new() { id!.Value },
               FilterType = FilterType.LokTyp
           });
    }

    private void ExecuteCheckedSkupinaCommand(uint? id)
    {
        _ea.GetEvent<PointFilterChangedEvent>()
           .Publish(new()
           {
               ChangedValues = new() { id!.Value },
               FilterChangeType = ChangeType.Add,
               FilterType = FilterType.Skupina
           });
    }

    private void ExecuteUncheckedSkupinaCommand(uint? id)
    {
        _ea.GetEvent<PointFilterChangedEvent>()
           .Publish(new()
           {
               ChangedValues = new() { id!.Value },
               FilterChangeType = ChangeType.Remove,
               FilterType = FilterType.Skupina
           });
    }

    public DelegateCommand<ZoomType?> ChangeZoomCommand => _changeZoomCommand ??= new(ExecuteChangeZoomCommand);

    private void ExecuteChangeZoomCommand(ZoomType? zoomType)
    {
        // The zoom type is forwarded unchanged; a null parameter throws at .Value.
        _ea.GetEvent<ChangeZoomEvent>().Publish(zoomType!.Value);
    }

    public ObservableCollection<SkajonInfo>? Skajons
    {
        get => _skajons;
        set => SetProperty(ref _skajons, value);
    }

    public bool ShouldShowSkajons
    {
        get => _shouldShowSkajons;
        set => SetProperty(ref _shouldShowSkajons, value, OnShouldCheckSkajonsChanged);
    }

    public DelegateCommand<SkajonInfo> SkajonCheckedToggledCommand => _skajonCheckedToggledCommand ??=
        new(ExecuteSkajonCheckedToggledCommand);

    /// <summary>
    /// Only a change to true triggers loading. Turning the option off returns immediately and
    /// leaves Skajons as it was. Each call replaces the whole collection, sorted by Symbol.
    /// </summary>
    private async void OnShouldCheckSkajonsChanged()
    {
        if (!ShouldShowSkajons)
        {
            return;
        }
        IEnumerable<Skajon> skajons;
        try
        {
            skajons = (await _skajonService.GetSkajons()).OrderBy(s => s.Symbol);
        }
        catch (Exception)
        {
            // On failure Skajons keeps its previous value, which may be null.
            _dialogService.ShowErrorMessageDialog("Skajony se nepodařilo načíst.");
            return;
        }
        var skajonItems = new List<SkajonInfo>();
        foreach (var skajon in skajons)
        {
            skajonItems.Add(SkajonInfo.CreateSkajonInfo(skajon));
        }

        Skajons = new(skajonItems);
    }

    /// <summary>
    /// Every toggle, whether on or off, needs the skajon's polygons, because the event carries them
    /// together with the visibility flag.
    /// </summary>
    private async void ExecuteSkajonCheckedToggledCommand(SkajonInfo skajon)
    {
        IEnumerable<SkajonPolygon> polys;
        if (_skajonPolygons.ContainsKey(skajon.Id))
        {
            polys = _skajonPolygons[skajon.Id];
        }
        else
        {
            try
            {
                polys = await _skajonService.GetSkajonPolygons(skajon.Id);
            }
            catch (Exception)
            {
                // Returning here means no ToggleSkajonEvent is published, so the map does not
                // change for this toggle.
                _dialogService.ShowErrorMessageDialog("Polygony skajonu se nepodařilo načíst.");
                return;
            }
        }
        _ea.GetEvent<ToggleSkajonEvent>()
            .Publish(new() { ShouldShow = skajon.IsChecked, SkajonPolygons = polys });
    }

    private void ExecuteDevelopmentOptionsChangedEvent(DevelopmentOptionsChangedEventArgs e)
    {
        // Reacts only when ChangedOptions holds exactly the pair ("ShouldCheckSkajons", true); the
        // same key paired with false is ignored. The new state is then read from the injected
        // options object, not from the event.
        if (e.ChangedOptions.Contains(new KeyValuePair<string, bool>("ShouldCheckSkajons", true)))
        {
            ShouldShowSkajons = _developmentOptions.ShouldCheckSkajons;

            // Turning the option off clears IsChecked on every loaded item. This sets the property
            // directly and does not run SkajonCheckedToggledCommand, so no ToggleSkajonEvent is
            // published from here.
            if (!ShouldShowSkajons && Skajons is not null)
            {
                foreach (var skajon in Skajons)
                {
                    skajon.IsChecked = false;
                }
            }
        }
    }
}
