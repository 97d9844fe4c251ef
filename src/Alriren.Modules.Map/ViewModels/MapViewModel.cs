/*
 * Holds the map's view state and turns mouse input and aggregated events into screen positions of
 * tiles, points and skajon polygons. Geography, data and saved position are left to MapManager.
 * The view's top-left corner, _center minus half of _viewSize, is subtracted from each element's
 * whole-map pixel to give its Left and Top. Load computes the tile rectangle, fetches tiles, saves
 * the position and loads points, and _loadVersion discards results overtaken by a newer Load. A
 * drag shifts existing elements at once and reloads only on release. A one-minute timer refreshes
 * changed useky and points while the view is active.
 */
using Alriren.Desktop.Business;
using Alriren.Desktop.Business.Enums;
using Alriren.Desktop.Business.Models;
using Alriren.Desktop.Business.Models.LokTypy;
using Alriren.Desktop.Business.Models.Map;
using Alriren.Desktop.Business.Models.Skupiny;
using Alriren.Desktop.Business.Models.Vyhodnoceni;
using Alriren.Desktop.Business.Models.Useky;
using Alriren.Desktop.Core;
using Alriren.Desktop.Core.BaseClases;
using Alriren.Desktop.Extensions;
using Alriren.Desktop.Services.Interfaces;
using Alriren.Modules.Map.Events;
using Alriren.Modules.Map.Events.EventArgs;
using Alriren.Modules.Map.Logic;
using AutoMapper;
using Prism.Commands;
using Prism.Events;
using Prism.Navigation;
using Prism.Regions;
using Prism.Services.Dialogs;
using System.Collections.ObjectModel;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Threading;

namespace Alriren.Modules.Map.ViewModels;

/// <summary>
/// Mapa: dlaždice, body úseků, polygony skajonů; posun, zoom, výběr oblasti a založení úseku. Veškerou logiku mapy drží MapManager.
/// Pozice se počítají v pixelech celé mapy při aktuálním zoomu (dlaždice * velikost dlaždice + posun v ní).
/// </summary>
[SupportedOSPlatform("windows10.0.19041.0")]
public class MapViewModel : ViewModelBase, IDestructible
{
    #region Fields

    private readonly MapManager _mapManager;
    private readonly IRegionManager _regionManager;
    private readonly IDialogService _dialogService;
    private readonly IVyhodnoceniService _vyhodnoceniService;
    private readonly IDownloadService _downloadService;
    private readonly ISkajonyService _skajonyService;
    private readonly IMapper _mapper;
    private readonly DevelopmentOptions _developmentOptions;
    /// <summary>
    /// Runs only between OnNavigatedTo and OnNavigatedFrom or Destroy. Each tick asks MapManager
    /// for changed useky and then reloads points.
    /// </summary>
    private readonly DispatcherTimer _updateTimer = new() { Interval = TimeSpan.FromMinutes(1) };
    /// <summary>
    /// Keyed by polygon id, so showing the same polygon twice keeps one copy. PlaceSkajonPolygons
    /// rebuilds the screen polygons from these values.
    /// </summary>
    private readonly Dictionary<uint, SkajonPolygon> _shownSkajonPolygons = new();

    /// <summary>
    /// Acts as the initialized flag. It is null before the first navigation that carries lokTypy
    /// and groups, and again after Destroy. While it is null, Load, LoadPoints, zooming and
    /// dragging return early.
    /// </summary>
    private MapConfiguration? _mapConfiguration;
    private int _zoom;
    /// <summary>
    /// Center of the view in whole-map pixels at _zoom.
    /// </summary>
    private Point _center;
    private Size _viewSize;
    /// <summary>
    /// Tile rectangle of the last Load; LoadPoints and filter changes reuse it so points match the
    /// tiles shown.
    /// </summary>
    private TilePosition _leftTopTile = new();
    private SizeInTiles _sizeInTiles = new(1, 1);
    /// <summary>
    /// Set after the first successful point load; filter changes are ignored until then.
    /// </summary>
    private bool _pointsLoaded;
    /// <summary>
    /// Incremented by each Load. Tile and point results are applied only if no newer Load started
    /// while they were awaited.
    /// </summary>
    private int _loadVersion;
    /// <summary>
    /// Last mouse position while the left button is held, or null when it is not. _dragged tells a
    /// drag from a click on release.
    /// </summary>
    private Point? _dragStart;
    private bool _dragged;
    /// <summary>
    /// In view pixels, as received on right click; ExecuteCreateUsekCommand converts it to
    /// whole-map pixels.
    /// </summary>
    private Point _contextMenuPosition;
    private bool _isSelectAreaOn;
    private MapAreaInfo? _mapAreaInfo;
    private ObservableCollection<TileInfo> _tiles = new();
    private ObservableCollection<PointInfo> _points = new();
    private ObservableCollection<SkajonPolygonInfo> _skajonPolygons = new();
    private ObservableCollection<LokTypModel> _lokTypy = new();
    private DelegateCommand<PointInfo>? _pointClickCommand;
    private DelegateCommand<LokTypModel>? _createUsekCommand;

    #endregion

    public MapViewModel(MapManager mapManager, IRegionManager regionManager, IDialogService dialogService, IVyhodnoceniService vyhodnoceniService,
        IDownloadService downloadService, ISkajonyService skajonyService, IMapper mapper, DevelopmentOptions developmentOptions, IEventAggregator ea)
    {
        _mapManager = mapManager;
        _regionManager = regionManager;
        _dialogService = dialogService;
        _vyhodnoceniService = vyhodnoceniService;
        _downloadService = downloadService;
        _skajonyService = skajonyService;
        _mapper = mapper;
        _developmentOptions = developmentOptions;

        // DispatcherTimer raises Tick on the UI thread, so the handler can replace the bound
        // collections directly.
        _updateTimer.Tick += async (s, e) =>
        {
            await _mapManager.UpdateChangedUseky();
            await LoadPoints();
        };
        ea.GetEvent<ChangeZoomEvent>().Subscribe(ExecuteChangeZoom);
        ea.GetEvent<PointFilterChangedEvent>().Subscribe(ExecutePointFilterChanged);
        ea.GetEvent<ToggleSkajonEvent>().Subscribe(ExecuteToggleSkajon);
        ea.GetEvent<SelectAreaChangedEvent>().Subscribe(isOn => IsSelectAreaOn = isOn);
    }

    #region Properties

    public ObservableCollection<TileInfo> Tiles
    {
        get => _tiles;
        set => SetProperty(ref _tiles, value);
    }

    public ObservableCollection<PointInfo> Points
    {
        get => _points;
        set => SetProperty(ref _points, value);
    }

    public ObservableCollection<SkajonPolygonInfo> SkajonPolygons
    {
        get => _skajonPolygons;
        set => SetProperty(ref _skajonPolygons, value);
    }

    public ObservableCollection<SkajonTestPointInfo> SkajonTestPoints { get; } = new();

    /// <summary>
    /// Typy lokalit, pro které lze na mapě založit úsek (kontextová nabídka)
    /// </summary>
    public ObservableCollection<LokTypModel> LokTypy
    {
        get => _lokTypy;
        set => SetProperty(ref _lokTypy, value);
    }

    /// <summary>
    /// Until a configuration is loaded, tiles are taken as 256 pixels.
    /// </summary>
    public int TileSize => _mapConfiguration?.TileSize ?? 256;

    public bool IsSelectAreaOn
    {
        get => _isSelectAreaOn;
        set => SetProperty(ref _isSelectAreaOn, value);
    }

    /// <summary>
    /// Oblast vybraná nástrojem výběru: mapa se na ni vycentruje v nejvyšším zoomu, ve kterém se vejde
    /// </summary>
    public MapAreaInfo? MapAreaInfo
    {
        get => _mapAreaInfo;
        // Prism's SetProperty calls ZoomToSelectedArea only when the value actually changes.
        set => SetProperty(ref _mapAreaInfo, value, ZoomToSelectedArea);
    }

    public DelegateCommand<PointInfo> PointClickCommand => _pointClickCommand ??= new DelegateCommand<PointInfo>(async point =>
    {
        // Loading comes first, so the detail view gets a Medailonek that already has
        // VyhodnoceniLast set when such a record exists.
        await LoadVyhodnoceniLast(point.Medailonek);
        _regionManager.RequestNavigate("ControlAndNavigationRegion", "UsekDetailControlPanelView", new NavigationParameters { { "usek", point.Medailonek } });
    });

    public DelegateCommand<LokTypModel> CreateUsekCommand => _createUsekCommand ??= new DelegateCommand<LokTypModel>(ExecuteCreateUsekCommand);

    #endregion

    #region Navigation

    public override async void OnNavigatedTo(NavigationContext navigationContext)
    {
        base.OnNavigatedTo(navigationContext);
        var lokTypy = navigationContext.Parameters.GetValue<IEnumerable<LokTypModel>>("lokTypy");
        var groups = navigationContext.Parameters.GetValue<IEnumerable<Skupina>>("groups");
        // The timer restarts on every navigation here, including returns from other views.
        _updateTimer.Start();

        // Only the first navigation with lokTypy and groups sets the map up. A later one keeps
        // position and zoom and only refreshes changed useky and points.
        if (_mapConfiguration == null && lokTypy != null && groups != null)
        {
            _mapManager.Initialize(lokTypy.Select(l => l.Id), groups);
            LokTypy = new ObservableCollection<LokTypModel>(lokTypy);
            _mapConfiguration = _mapManager.GetMapConfiguration();
            var initialPosition = _mapManager.GetInitialMapPosition();
            _zoom = initialPosition.Zoom;
            // The initial center arrives as tile plus offset and becomes whole-map pixels at the
            // initial zoom.
            _center = ToPixels(initialPosition.CenterPosition);
            // If the view size is still zero, Load does nothing, and the first SetViewSize call
            // loads instead.
            await Load();
        }
        else if (_mapConfiguration != null)
        {
            await _mapManager.UpdateChangedUseky();
            await LoadPoints();
        }
    }

    public override void OnNavigatedFrom(NavigationContext navigationContext)
    {
        base.OnNavigatedFrom(navigationContext);
        _updateTimer.Stop();
    }

    /// <summary>
    /// Mapa odebraná z regionu (odhlášení) už nenačítá ani neukládá pozici, i když odebíraným událostem dál naslouchá
    /// </summary>
    public void Destroy()
    {
        _updateTimer.Stop();
        _mapConfiguration = null;
    }

    #endregion

    #region View events (forwarded by MapView's code-behind)

    public async void SetViewSize(Size size)
    {
        _viewSize = size;
        // The center is kept, so a resize grows or shrinks the visible area around it before tiles
        // are fetched for the new extent.
        await Load();
    }

    public void MouseLeftButtonDown(Point position)
    {
        _dragStart = position;
        _dragged = false;
    }

    /// <summary>
    /// Posun mapy tažením: střed zůstává uvnitř hranic státu, dlaždice a body se posunou hned, načtou se po puštění
    /// </summary>
    public void MouseMove(Point position)
    {
        if (_dragStart is not { } start || _mapConfiguration == null)
        {
            return;
        }
        // Edge lines are asked for at the current zoom because their pixel positions scale with
        // zoom.
        var edges = _mapManager.ReloadEdgeLines(_zoom);
        // Turns an edge given as tile plus offset into whole-map pixels.
        double Pixels(LineInMap line) => line.Tile * TileSize + line.Offset;
        // Dragging the mouse right by 10 px moves the center left by 10 px. The clamp keeps the
        // center between the West/East and North/South edges, so pulling past an edge gives a
        // smaller shift or none.
        var newCenter = new Point(
            Math.Clamp(_center.X - (position.X - start.X), Pixels(edges.West), Pixels(edges.East)),
            Math.Clamp(_center.Y - (position.Y - start.Y), Pixels(edges.North), Pixels(edges.South)));
        // How far content moves on screen: the old center minus the new one.
        var shift = _center - newCenter;
        // A move fully blocked at an edge does not set _dragged, so releasing can still count as a
        // click.
        if (shift.Length == 0)
        {
            return;
        }
        _dragged = true;
        _center = newCenter;
        // The next move is measured from here rather than from the press, which keeps each shift
        // incremental.
        _dragStart = position;
        foreach (var tile in Tiles) (tile.Left, tile.Top) = (tile.Left + shift.X, tile.Top + shift.Y);
        foreach (var point in Points) (point.Left, point.Top) = (point.Left + shift.X, point.Top + shift.Y);
        foreach (var testPoint in SkajonTestPoints) (testPoint.Left, testPoint.Top) = (testPoint.Left + shift.X, testPoint.Top + shift.Y);
        // Polygons are not shifted but rebuilt from their coordinates using the new _center.
        PlaceSkajonPolygons();
    }

    public async void MouseLeftButtonUp(Point position)
    {
        if (_dragStart == null)
        {
            return;
        }
        // After a real drag, tiles and points are loaded for the new area. A plain click only
        // tests skajons, and only when that development option is on.
        _dragStart = null;
        if (_dragged)
        {
            await Load();
        }
        else if (_developmentOptions.ShouldCheckSkajons)
        {
            await CheckSkajonOnPoint(position);
        }
    }

    public void MouseRightButtonDown(Point position)
    {
        _contextMenuPosition = position;
    }

    #endregion

    #region Loading

    /// <summary>
    /// Example: center (1000, 800) with a 400 x 300 view gives top-left (800, 650).
    /// </summary>
    private Point ViewLeftTop => new(_center.X - _viewSize.Width / 2, _center.Y - _viewSize.Height / 2);

    /// <summary>
    /// Načte dlaždice pokrývající pohled, body v něm a znovu umístí zobrazené polygony
    /// </summary>
    private async Task Load()
    {
        // Before setup or before the first size arrives there is nothing to cover.
        if (_mapConfiguration == null || _viewSize.Width == 0)
        {
            return;
        }
        // The version is taken before any await, so a Load started later makes this one stale.
        var version = ++_loadVersion;
        var leftTop = ViewLeftTop;
        // Example with TileSize 256 and top-left (800, 650): tile (3, 2). Floor keeps negative
        // pixels in negative tiles instead of rounding them toward zero.
        _leftTopTile = new TilePosition { X = (int)Math.Floor(leftTop.X / TileSize), Y = (int)Math.Floor(leftTop.Y / TileSize) };
        // Counts both partly visible edge tiles. Continuing the example with a 400 x 300 view:
        // right edge 1200 lies in tile 4, so width is 4 - 3 + 1 = 2; bottom edge 950 lies in tile
        // 3, so height is 2.
        _sizeInTiles = new SizeInTiles(
            (int)Math.Floor((leftTop.X + _viewSize.Width) / TileSize) - _leftTopTile.X + 1,
            (int)Math.Floor((leftTop.Y + _viewSize.Height) / TileSize) - _leftTopTile.Y + 1);

        IEnumerable<Tile> tiles;
        try
        {
            tiles = await _mapManager.GetTilesRectangleAsync(new TileCoordinates { X = _leftTopTile.X, Y = _leftTopTile.Y, Z = _zoom }, _sizeInTiles.Width, _sizeInTiles.Height);
        }
        catch (Exception)
        {
            // A failed tile fetch shows no tiles, but the position is still saved and points still
            // load.
            tiles = Enumerable.Empty<Tile>();
        }
        // Stops if another Load began during the await, so older tiles never replace newer ones.
        if (version != _loadVersion)
        {
            return;
        }
        // Null entries from the manager are skipped.
        var tileInfos = tiles.Where(t => t != null).Select(TileInfo.CreateTileInfo).ToList();
        foreach (var tileInfo in tileInfos)
        {
            tileInfo.Left = tileInfo.TileCoordinates.X * TileSize - leftTop.X;
            tileInfo.Top = tileInfo.TileCoordinates.Y * TileSize - leftTop.Y;
        }
        Tiles = new ObservableCollection<TileInfo>(tileInfos);
        PlaceSkajonPolygons();
        // pozice se ukládá po každém posunu, zoomu i změně velikosti, aby ji nepřišlo zavření okna ani odhlášení
        _mapManager.SaveMapPosition(ToInsideMap(_center), _zoom);
        await LoadPoints();
    }

    private async Task LoadPoints()
    {
        if (_mapConfiguration == null || _viewSize.Width == 0)
        {
            return;
        }
        // The version is read, not incremented. A Load started while points are awaited discards
        // them, and timer ticks go through the same check.
        var version = _loadVersion;
        var points = await _mapManager.GetPointsInView(_zoom, _leftTopTile, _sizeInTiles);
        // A null result leaves the current points on screen.
        if (points == null || version != _loadVersion)
        {
            return;
        }
        _pointsLoaded = true;
        ShowPoints(points);
    }

    private void ShowPoints(IEnumerable<PointInfo> points)
    {
        var leftTop = ViewLeftTop;
        foreach (var point in points)
        {
            Place(point, leftTop);
            // Removing before adding keeps a single handler when the same PointInfo comes back in
            // a later load.
            point.ToolTipOpened -= OnPointToolTipOpened;
            point.ToolTipOpened += OnPointToolTipOpened;
        }
        Points = new ObservableCollection<PointInfo>(points);
    }

    private void Place(MapElement element, Point leftTop)
    {
        var pixels = ToPixels(element);
        element.Left = pixels.X - leftTop.X;
        element.Top = pixels.Y - leftTop.Y;
    }

    private void PlaceSkajonPolygons()
    {
        var leftTop = ViewLeftTop;
        // Each vertex is converted from coordinates at the current zoom and placed like a point,
        // so polygons follow both zoom and drag.
        SkajonPolygons = new ObservableCollection<SkajonPolygonInfo>(_shownSkajonPolygons.Values.Select(polygon => new SkajonPolygonInfo
        {
            Id = polygon.Id,
            PolygonInfo = polygon.Coords.Select(c =>
            {
                var position = _mapManager.LonLatToPixels(c, _zoom);
                var vertex = new PolygonInfo { TilePosition = position.TilePosition, Offsets = position.Offsets };
                Place(vertex, leftTop);
                return vertex;
            }).ToList()
        }));
    }

    #endregion

    #region Events

    private async void ExecuteChangeZoom(ZoomType zoomType)
    {
        if (_mapConfiguration == null)
        {
            return;
        }
        // Example: at MaxZoom, zooming in stays at the same zoom but still recenters and reloads.
        // The center's coordinates are kept as the new center.
        var zoom = Math.Clamp(_zoom + (zoomType == ZoomType.In ? 1 : -1), _mapConfiguration.MinZoom, _mapConfiguration.MaxZoom);
        await ZoomTo(ToCoordinates(_center), zoom);
    }

    private void ExecutePointFilterChanged(PointFilterChangedEventArgs e)
    {
        // před prvním načtením bodů nemá MapManager z čeho filtrovat
        if (!_pointsLoaded)
        {
            return;
        }
        // MapManager returns the filtered points for the current tile rectangle, and they are
        // placed and hooked up like a fresh load.
        ShowPoints(_mapManager.PointFilterChanged(e.ChangedValues, e.FilterChangeType, e.FilterType, _zoom, _leftTopTile, _sizeInTiles).ToList());
    }

    private void ExecuteToggleSkajon(ToggleSkajonEventArgs e)
    {
        foreach (var polygon in e.SkajonPolygons)
        {
            if (e.ShouldShow)
            {
                _shownSkajonPolygons[polygon.Id] = polygon;
            }
            else
            {
                _shownSkajonPolygons.Remove(polygon.Id);
            }
        }
        PlaceSkajonPolygons();
    }

    private async void ZoomToSelectedArea()
    {
        // A selection with zero width or height does nothing.
        if (MapAreaInfo == null || _mapConfiguration == null || MapAreaInfo.SelectedArea.Width == 0 || MapAreaInfo.SelectedArea.Height == 0)
        {
            return;
        }
        var area = MapAreaInfo.SelectedArea;
        var leftTop = ViewLeftTop;
        // The area's center is converted to coordinates at the old zoom, before _zoom changes.
        var areaCenter = ToCoordinates(new Point(leftTop.X + area.X + area.Width / 2, leftTop.Y + area.Y + area.Height / 2));
        var zoom = _zoom;
        // Each zoom level doubles on-screen sizes. Example: a 100 x 50 area in an 800 x 600 view
        // at zoom 10 grows to 200 x 100, then 400 x 200, then 800 x 400, which still fits. Zoom 14
        // would need 1600 px, so the loop stops at 13.
        while (zoom < _mapConfiguration.MaxZoom && area.Width * Math.Pow(2, zoom + 1 - _zoom) <= _viewSize.Width && area.Height * Math.Pow(2, zoom + 1 - _zoom) <= _viewSize.Height)
        {
            zoom++;
        }
        // Zooms out while the area would exceed the view at the candidate zoom, but not below
        // MinZoom.
        while (zoom > _mapConfiguration.MinZoom && (area.Width * Math.Pow(2, zoom - _zoom) > _viewSize.Width || area.Height * Math.Pow(2, zoom - _zoom) > _viewSize.Height))
        {
            zoom--;
        }
        await ZoomTo(areaCenter, zoom);
    }

    private async Task ZoomTo(Coordinates center, int zoom)
    {
        _zoom = zoom;
        // Whole-map pixels change scale with zoom, so the center is recomputed from coordinates
        // rather than kept.
        _center = ToPixels(_mapManager.LonLatToPixels(center, zoom));
        // Test points are placed only at click positions and never reprojected, so a zoom removes
        // them.
        SkajonTestPoints.Clear();
        await Load();
    }

    private async void OnPointToolTipOpened(object? sender, EventArgs e) => await LoadVyhodnoceniLast(((PointInfo)sender!).Medailonek);

    /// <summary>
    /// Poslední uzamčená pasportizace úseku s náhledem první fotografie, pro tooltip bodu i detail úseku; načítá se jen jednou
    /// </summary>
    private async Task LoadVyhodnoceniLast(UsekMedailonek medailonek)
    {
        // The flag is set before the awaits, so a tooltip opening again during loading starts no
        // second request. It also stays set after a failure, so the usek is not queried again.
        if (medailonek.VyhodnoceniToolTipChecked)
        {
            return;
        }
        medailonek.VyhodnoceniToolTipChecked = true;
        try
        {
            var vyhodnoceni = await _vyhodnoceniService.GetLastVyhodnoceni(medailonek.Id, true, Uzamceno.ReadOnly);
            var vyhodnoceniLast = _mapper.Map<VyhodnoceniLast>(vyhodnoceni);
            // Photos are ordered by Poradi and only the first photo's thumbnail is downloaded.
            var foto = (await _vyhodnoceniService.GetFotoInfo(vyhodnoceni.Id)).OrderBy(f => f.Poradi).FirstOrDefault();
            if (foto != null)
            {
                vyhodnoceniLast.BitmapImage = VisualHelper.ConvertBytesToBitmapSource(await _downloadService.DownloadFile(foto.FotoId, FileType.Thumbnail));
            }
            medailonek.VyhodnoceniLast = vyhodnoceniLast;
        }
        catch (Exception)
        {
            // úsek nemá uzamčenou pasportizaci
        }
    }

    private async void ExecuteCreateUsekCommand(LokTypModel lokTyp)
    {
        // The context menu position is in view pixels; adding the top-left gives whole-map pixels.
        var pixels = ViewLeftTop + (Vector)_contextMenuPosition;
        var canCreate = await _mapManager.CanCreateUsekAsync(ToInsideMap(pixels), _zoom);
        // A null result means the check itself could not be completed, which is reported
        // differently from a refusal.
        if (canCreate == null)
        {
            _dialogService.ShowErrorMessageDialog("Nepodařilo se ověřit, zda lze úsek založit. Zkontrolujte připojení.", "Založení úseku");
            return;
        }
        if (!canCreate.CanCreate)
        {
            // Each UsekyVOkoli and NenalezeneOblastiProTyp entry becomes one line of the message;
            // a missing list counts as empty.
            var reasons = (canCreate.ViolationDetails?.UsekyVOkoli ?? Enumerable.Empty<UsekModel>()).Select(u => $"V okolí už je úsek {u.Nazev}.")
                .Concat((canCreate.ViolationDetails?.NenalezeneOblastiProTyp ?? new()).Select(o => $"Místo neleží v oblasti {o.Nazev}."));
            _dialogService.ShowErrorMessageDialog("Úsek zde nelze založit.\n" + string.Join("\n", reasons), "Založení úseku");
            return;
        }

        // A null result from the dialog ends creation without calling MapManager.
        var postUsek = _dialogService.ShowCreateSectionViewDialog(ToCoordinates(pixels), lokTyp.Id);
        if (postUsek == null)
        {
            return;
        }
        try
        {
            var point = await _mapManager.AddNewUsek(postUsek, _zoom);
            if (point != null)
            {
                // The new point is appended to a copy of the current list and shown through
                // ShowPoints, so it is placed and gets the tooltip handler.
                ShowPoints(Points.Append(point).ToList());
            }
        }
        catch (Exception)
        {
            _dialogService.ShowErrorMessageDialog("Úsek se nepodařilo založit.", "Založení úseku");
        }
    }

    private async Task CheckSkajonOnPoint(Point position)
    {
        var pixels = ViewLeftTop + (Vector)position;
        var inside = ToInsideMap(pixels);
        var coordinates = ToCoordinates(pixels);
        // The returned test point is drawn at the click position in view pixels. Afterwards it is
        // only shifted by drags and cleared on zoom.
        var testPoint = await _skajonyService.GetSkajonOnPointTesting(coordinates.Longitude, coordinates.Latitude, inside.Offsets, inside.TilePosition);
        (testPoint.Left, testPoint.Top) = (position.X, position.Y);
        SkajonTestPoints.Add(testPoint);
    }

    #endregion

    #region Conversions

    private Coordinates ToCoordinates(Point pixels)
    {
        var position = ToInsideMap(pixels);
        return _mapManager.PixelsToLonLat(position.TilePosition.X, position.TilePosition.Y, _zoom, position.Offsets.X, position.Offsets.Y);
    }

    /// <summary>
    /// Example with TileSize 256: tile (3, 2) with offsets (32, 138) gives pixels (800, 650).
    /// </summary>
    private Point ToPixels(IInsideMap position) => new(position.TilePosition.X * TileSize + position.Offsets.X, position.TilePosition.Y * TileSize + position.Offsets.Y);

    private PointInMap ToInsideMap(Point pixels)
    {
        // Inverse of ToPixels: (800, 650) gives tile (3, 2) and offsets (32, 138). Because of
        // Floor, pixel -10 gives tile -1 and offset 246.
        var tile = new TilePosition { X = (int)Math.Floor(pixels.X / TileSize), Y = (int)Math.Floor(pixels.Y / TileSize) };
        return new PointInMap { TilePosition = tile, Offsets = new Offsets(pixels.X - tile.X * TileSize, pixels.Y - tile.Y * TileSize) };
    }

    #endregion
}
