/*
 * Holds the map's data for the desktop client. It converts between longitude/latitude and
 * tile-plus-pixel positions in the standard Web Mercator tile grid. It loads Useky from
 * IUsekyService into cached PointInfo and UsekFullInfo sets, then returns the points that lie in
 * the visible tiles and pass the location-type and group filters. Initialize sets those filters;
 * the first GetPointsInView call does a full load, and UpdateChangedUseky later fetches only the
 * changes since the last successful check. Tiles are read from ITileCache, fetched from
 * ITileService on a miss and stored back, and the map's centre and zoom are saved through
 * ISettingsService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Alriren.Desktop.Services.Interfaces;
using Alriren.Desktop.Extensions;
using Alriren.Modules.Map.Cache;
using Alriren.Desktop.Business.Models;
using Alriren.Desktop.Business.Models.Map;
using Alriren.Desktop.Business.Models.Useky;
using Alriren.Desktop.Core;
using Alriren.Desktop.Business.Models.Skupiny;
using AutoMapper;
using System.Windows.Media;
using Microsoft.Extensions.Configuration;
using System.Runtime.Versioning;
using Alriren.Desktop.Business.Enums;

namespace Alriren.Modules.Map.Logic
{
    [SupportedOSPlatform("windows10.0.19041.0")]
    public class MapManager
    {
        /// <summary>
        /// Bound from the "MapConfig" configuration section in the constructor; it gives the zoom
        /// limits, TileSize, the fallback start centre and the state borders used by the
        /// conversions below.
        /// </summary>
        private readonly MapConfig _mapConfig;

        private readonly IConfiguration _configuration;

        private readonly ITileService _tileService;
        private readonly ITileCache _tileCache;
        private readonly IUsekyService _usekyService;
        private readonly IMapper _mapper;
        private readonly ISettingsService _settingsService;

        /// <summary>
        /// Null until the first GetPointsInView call loads all Useky; UpdateChangedUseky and
        /// AddNewUsek then keep it current, and updates replace entries by Id.
        /// </summary>
        private HashSet<UsekFullInfo> _useky;
        /// <summary>
        /// Holds the same PointInfo instances that are returned to callers; SetPointPosition
        /// changes them in place, so callers and this set share their positions.
        /// </summary>
        private HashSet<PointInfo> _points;
        /// <summary>
        /// Ids of the location types currently shown; PointFilterChanged adds ids to it and removes
        /// ids from it.
        /// </summary>
        private HashSet<uint> _locationTypesFilter;
        /// <summary>
        /// One entry per group with a mutable IsShown flag; PointFilterChanged flips the flags and
        /// never adds or removes entries, so a point whose group id is missing here is never shown.
        /// </summary>
        private HashSet<SkupinaMap> _groupsFilter;

        /// <summary>
        /// Time taken just before the last successful fetch; until the first full load it holds
        /// default(DateTime), which is DateTime.MinValue.
        /// </summary>
        private DateTime _usekyLastChecked;
        public MapManager(
            IConfiguration config,
            ITileService tileService,
            ITileCache tileCache,
            IUsekyService usekyService,
            IMapper mapper,
            ISettingsService settingsService)
        {
            _configuration = config;
            _tileService = tileService;
            _tileCache = tileCache;
            _usekyService = usekyService;
            _mapper = mapper;
            _settingsService = settingsService;

            _mapConfig = _configuration.GetSection("MapConfig").Get<MapConfig>();
        }

        /// <summary>
        /// Sets the shown location-type ids and marks every mapped group as shown, so the map
        /// starts with all groups visible; duplicate ids collapse into one entry in the hash set.
        /// </summary>
        public void Initialize(IEnumerable<uint> lokTypIds, IEnumerable<Skupina> groups)
        {
            _locationTypesFilter = lokTypIds.ToHashSet();

            var groupsMap = _mapper.Map<IEnumerable<SkupinaMap>>(groups);
            foreach (var group in groupsMap)
            {
                group.IsShown = true;
            }
            _groupsFilter = groupsMap.ToHashSet();
        }

        public MapConfiguration GetMapConfiguration()
        {
            return new MapConfiguration
            {
                MaxZoom = _mapConfig.MaxZoom,
                MinZoom = _mapConfig.MinZoom,
                TileSize = _mapConfig.TileSize
            };
        }

        /// <summary>
        /// Reads the last saved centre and zoom. If the settings service throws for any reason, it
        /// falls back to MinZoom centred on the configured initial coordinates. The centre is
        /// returned as a tile plus a pixel offset at that zoom.
        /// </summary>
        public InitialMapPosition GetInitialMapPosition()
        {
            MapStateInfo lastMapState;
            try
            {
                lastMapState = _settingsService.GetLastMapState();
            }
            catch
            {
                lastMapState = new MapStateInfo
                {
                    Zoom = _mapConfig.MinZoom,
                    CenterCoordinates = new Coordinates(_mapConfig.InitialCenterLat, _mapConfig.InitialCenterLon)
                };
            }

            return new InitialMapPosition
            {
                CenterPosition = LonLatToPixels(lastMapState.CenterCoordinates, lastMapState.Zoom),
                Zoom = lastMapState.Zoom
            };
        }

        /// <summary>
        /// Saves the centre as longitude/latitude rather than as pixels, because a tile-and-offset
        /// position only has meaning at one zoom; GetInitialMapPosition converts it back.
        /// </summary>
        public void SaveMapPosition(IInsideMap centerPositionInMap, int zoom)
        {
            var coordinates = PixelsToLonLat(centerPositionInMap, zoom);
            _settingsService.SaveMapState(new MapStateInfo
            {
                CenterCoordinates = coordinates,
                Zoom = zoom
            });
        }

        /// <summary>
        /// Converts the map position to coordinates and asks the service whether a Usek can be
        /// created there. Any exception is swallowed and null is returned, the same value a failed
        /// call gives.
        /// </summary>
        public async Task<CanCreateUsekModel?> CanCreateUsekAsync(IInsideMap insideMap, int zoom)
        {
            var lonLat = PixelsToLonLat(insideMap, zoom);
            CanCreateUsekModel? canCreateUsek = null;
            try
            {
                // The service takes longitude before latitude.
                canCreateUsek = await _usekyService.CanCreateUsek(lonLat.Longitude, lonLat.Latitude);
            }
            catch { }

            return canCreateUsek;
        }

        /// <summary>
        /// Fetches only the Useky changed since the last successful check and replaces their cached
        /// versions in both sets; it works on the sets filled by the first full load in
        /// GetPointsInView.
        /// </summary>
        public async Task UpdateChangedUseky()
        {
            IEnumerable<UsekModel>? newUseky = null;
            var checkedAt = DateTime.Now; // změny během dotazu přijdou příště
            try
            {
                newUseky = await _usekyService.GetUseky(_usekyLastChecked);
            }
            catch
            {
                // On failure the timestamp is left unchanged, so the next call asks for the same
                // time range again.
                return;
            }
            _usekyLastChecked = checkedAt;

            var pointInfos = CreatePointInfos(newUseky);

            //remove old versions
            foreach (var point in pointInfos)
            {
                // Old versions are removed by Medailonek.Id before AddRange, so each returned Usek
                // id ends up with only its newly built point.
                _points.RemoveWhere(p => p.Medailonek.Id == point.Medailonek.Id);
            }

            _points.AddRange(pointInfos);

            var usekyFullInfo = _mapper.Map<IEnumerable<UsekFullInfo>>(newUseky);
            foreach (var usek in usekyFullInfo)
            {
                // The same replace-by-Id step, applied to the full-info set.
                _useky.RemoveWhere(u => u.Id == usek.Id);
            }
            _useky.AddRange(usekyFullInfo);
        }

        /// <summary>
        /// Runs a full load first when the points or either filter is not yet set, then returns the
        /// filtered points within the view; it returns null only when that load throws.
        /// </summary>
        public async Task<IEnumerable<PointInfo>?> GetPointsInView(int zoom, TilePosition leftTopTile, SizeInTiles sizeInTiles)
        {
            if (_locationTypesFilter == null
                || _points == null
                || _groupsFilter == null)
            {
                IEnumerable<UsekModel> newUseky;
                var checkedAt = DateTime.Now;

                try
                {
                    newUseky = await _usekyService.GetUseky();
                }
                catch
                {
                    return null;
                }

                _useky = _mapper.Map<HashSet<UsekFullInfo>>(newUseky);

                // The timestamp was taken before the request, so later UpdateChangedUseky calls
                // also cover changes made while this request ran.
                _usekyLastChecked = checkedAt;
                _points = new HashSet<PointInfo>(CreatePointInfos(newUseky));
            }

            // The bounds run from the top-left corner of leftTopTile to the far corner of tile
            // leftTopTile + sizeInTiles; for example, left-top (10,20) with size (3,2) spans tiles
            // 10–13 in x and 20–22 in y.
            var limits = GetCoordinatesLimits(leftTopTile, leftTopTile + sizeInTiles, zoom);

            return GetPointsInViewInternal(zoom, limits);
        }

        /// <summary>
        /// One tile's bounds, from its top-left corner to its own far corner.
        /// </summary>
        public IEnumerable<PointInfo> GetPointsOnTile(TilePosition tile, int zoom)
        {
            var limits = GetCoordinatesLimits(tile, tile, zoom);
            return GetPointsInViewInternal(zoom, limits);
        }

        /// <summary>
        /// Applies an add or a remove to one kind of filter and returns the points in the view
        /// under the updated filters. Location-type ids are added to or removed from the set. For
        /// groups only IsShown is flipped, and every changed id must belong to a known group,
        /// because First throws otherwise. Any other change or filter kind leaves the filters as
        /// they are.
        /// </summary>
        public IEnumerable<PointInfo> PointFilterChanged(
            HashSet<uint> changedValues,
            ChangeType filterChangeType,
            FilterType filterType,
            int zoom,
            TilePosition leftTopTile,
            SizeInTiles sizeInTiles)
        {
            if (filterType == FilterType.LokTyp)
            {
                if (filterChangeType == ChangeType.Add)
                {
                    _locationTypesFilter.AddRange(changedValues);
                }
                else if (filterChangeType == ChangeType.Remove)
                {
                    _locationTypesFilter.RemoveRange(changedValues);
                }
            }
            else if (filterType == FilterType.Skupina)
            {
                if (filterChangeType == ChangeType.Add)
                {
                    foreach (var item in changedValues)
                    {
                        _groupsFilter.First(g => g.Id == item).IsShown = true;
                    }
                }
                else if (filterChangeType == ChangeType.Remove)
                {
                    foreach (var item in changedValues)
                    {
                        _groupsFilter.First(g => g.Id == item).IsShown = false;
                    }
                }
            }

            var coords = GetCoordinatesLimits(leftTopTile, leftTopTile + sizeInTiles, zoom);

            return GetPointsInViewInternal(zoom, coords, _locationTypesFilter, _groupsFilter);
        }
        private IEnumerable<PointInfo> GetPointsInViewInternal(int zoom, CoordinatesLimits limits)
        {
            return GetPointsInViewInternal(zoom, limits, _locationTypesFilter, _groupsFilter);
        }
        /// <summary>
        /// Filters first and then clips to the bounds; the bounds step copies the points into a
        /// list, so the lazy Where runs once and the positions set next appear on the returned
        /// instances.
        /// </summary>
        private IEnumerable<PointInfo> GetPointsInViewInternal(int zoom, CoordinatesLimits limits, HashSet<uint> filterLokTyp, HashSet<SkupinaMap> filterGroup)
        {
            var filteredPoints = FilterUseky(filterLokTyp, filterGroup);
            var points = GetPointsInBounds(limits, filteredPoints);

            SetPointPositions(points, zoom);

            return points;
        }

        /// <summary>
        /// Returns the internal set itself, not a copy; it is null before the first full load.
        /// </summary>
        public IEnumerable<UsekFullInfo> GetUsekyFullInfo()
        {
            return _useky;
        }

        /// <summary>
        /// Creates the Usek through the service, and exceptions from that call reach the caller.
        /// The new Usek is added to both sets whatever the filters. Its positioned point is
        /// returned only if it passes the current filters; otherwise the method returns null and
        /// the Usek stays stored.
        /// </summary>
        public async Task<PointInfo?> AddNewUsek(PostUsek postUsek, int zoom)
        {
            UsekModel usek = await _usekyService.CreateUsek(postUsek);
            
            var point = CreatePointInfo(usek);
            var usekInfo = _mapper.Map<UsekFullInfo>(usek);
            _useky.Add(usekInfo);
            _points.Add(point);

            if (FilterUsek(point))
            {
                SetPointPosition(point, zoom);
                return point;
            }

            return null;
        }

        /// <summary>
        /// The left-top corner uses offset 0 and the right-bottom corner a full TileSize offset, so
        /// the whole far tile is included. Latitude falls as tile Y rises, so LeftTop holds the
        /// larger latitude.
        /// </summary>
        private CoordinatesLimits GetCoordinatesLimits(TilePosition leftTopTile, TilePosition rightBottomTile, int zoom)
        {
            var leftTop = PixelsToLonLat(leftTopTile.X, leftTopTile.Y, zoom, 0, 0);
            var rightBottom = PixelsToLonLat(rightBottomTile.X, rightBottomTile.Y, zoom, _mapConfig.TileSize, _mapConfig.TileSize);

            return new CoordinatesLimits
            {
                LeftTop = leftTop,
                RightBottom = rightBottom
            };
        }

        private IEnumerable<PointInfo> FilterUseky(HashSet<uint> filterLokTyp, HashSet<SkupinaMap> filterGroup)
        {
            return _points.Where(p => FilterUsek(p, filterLokTyp, filterGroup));
        }

        /// <summary>
        /// A point passes only if its location-type id is in the set and its group is in the group
        /// filter and is either shown or Automaticka. An Automaticka group stays visible even when
        /// IsShown is false.
        /// </summary>
        private static bool FilterUsek(PointInfo pointInfo, HashSet<uint> filterLokTyp, HashSet<SkupinaMap> filterGroup)
        {
            var lokTypContains = filterLokTyp.Contains(pointInfo.Medailonek.LokTypInfo.Id);
            var groupShown = filterGroup.Any(fg => fg.Id == pointInfo.Medailonek.SkupinaId && (fg.IsShown || fg.Automaticka));

            return lokTypContains && groupShown;
        }

        private bool FilterUsek(PointInfo pointInfo)
        {
            return FilterUsek(pointInfo, _locationTypesFilter, _groupsFilter);
        }

        private ICollection<PointInfo> CreatePointInfos(IEnumerable<UsekModel> sections)
        {

            ICollection<PointInfo> points = new List<PointInfo>();

            foreach (var section in sections)
            {
                var point = CreatePointInfo(section);

                points.Add(point);
            }

            return points;
        }

        /// <summary>
        /// An official Usek takes its location type's colour from Barva; an unofficial one is
        /// LightGray when Dostupny is true and DarkSlateGray when it is false.
        /// </summary>
        private PointInfo CreatePointInfo(UsekModel usek)
        {
            var medailonek = _mapper.Map<UsekMedailonek>(usek);

            var section = new PointInfo
            {
                Brush = !medailonek.Oficialni
                    ? medailonek.Dostupny
                        ? Brushes.LightGray
                        : Brushes.DarkSlateGray
                    : VisualHelper.ConvertIntToBrush(medailonek.LokTypInfo.Barva),
                Medailonek = medailonek,
            };
            return section;
        }

        private void SetPointPositions(IEnumerable<PointInfo> points, int zoom)
        {
            foreach (var point in points)
            {
                SetPointPosition(point, zoom);
            }
        }

        /// <summary>
        /// Changes the shared PointInfo in place, so every holder of that instance sees the new
        /// TilePosition and Offsets; PositionSetInZoom records which zoom they belong to.
        /// </summary>
        private void SetPointPosition(PointInfo point, int zoom)
        {
            // no need to recalculate if it is, no zoom change
            if (point.PositionSetInZoom != zoom)
            {
                var coordinates = LonLatToPixels(new Coordinates(point.Medailonek.Lat, point.Medailonek.Lon), zoom);

                point.TilePosition = coordinates.TilePosition;
                point.Offsets = coordinates.Offsets;
                point.PositionSetInZoom = zoom;
            }
        }

        private static IEnumerable<PointInfo> GetPointsInBounds(CoordinatesLimits limits, IEnumerable<PointInfo> points)
        {
            var list = new List<PointInfo>();

            foreach (var point in points)
            {
                if (IsInBounds(new() { Latitude = point.Medailonek.Lat, Longitude = point.Medailonek.Lon }, limits))
                {
                    list.Add(point);
                }
            }

            return list;
        }

        /// <summary>
        /// All four edges are inclusive; the check expects LeftTop north-west of RightBottom, as
        /// GetCoordinatesLimits produces it.
        /// </summary>
        private static bool IsInBounds(Coordinates point, CoordinatesLimits limits)
        {
            return limits.LeftTop.Latitude >= point.Latitude
                && point.Latitude >= limits.RightBottom.Latitude
                && limits.LeftTop.Longitude <= point.Longitude
                && point.Longitude <= limits.RightBottom.Longitude;
        }

        /// <summary>
        /// Converts the configured state border longitudes and latitudes into tile-plus-offset
        /// lines; the result holds only for the zoom it was computed at.
        /// </summary>
        public MapEdgeLines ReloadEdgeLines(int zoom)
        {
            return new()
            {
                West = LonToLine(_mapConfig.StateBorders.West, zoom),
                East = LonToLine(_mapConfig.StateBorders.East, zoom),
                North = LatToLine(_mapConfig.StateBorders.North, zoom),
                South = LatToLine(_mapConfig.StateBorders.South, zoom)
            };
        }

        /// <summary>
        /// Starts one request per tile in row order, y outer and x inner, before awaiting any, so
        /// the requests run at the same time. Task.WhenAll keeps task order, so the result is
        /// row-major. For example, width 3 and height 2 give six tiles, the first three from row
        /// startingCoords.Y; a zero width or height gives an empty list.
        /// </summary>
        public async Task<IEnumerable<Tile>> GetTilesRectangleAsync(TileCoordinates startingCoords, int widthInTiles, int heightInTiles)
        {
            var tasks = new List<Task<Tile>>();
            for (var y = startingCoords.Y; y < startingCoords.Y + heightInTiles; y++)
            {
                for (var x = startingCoords.X; x < startingCoords.X + widthInTiles; x++)
                {
                    tasks.Add(GetTile(new TileCoordinates
                    {
                        X = x,
                        Y = y,
                        Z = startingCoords.Z
                    }));
                }
            }

            var result = new List<Tile>();
            result.AddRange(await Task.WhenAll(tasks));

            return result;
        }

        /// <summary>
        /// Tries the cache first; on a miss it fetches from the tile service and stores the tile in
        /// the cache before returning it. With onlyCached set, a miss returns null and nothing is
        /// fetched.
        /// </summary>
        public async Task<Tile> GetTile(TileCoordinates coords, bool onlyCached = false)
        {
            var tile = await _tileCache.GetTileAsync(coords);

            if (!onlyCached && tile == null)
            {
                tile = await _tileService.GetTileAsync(coords);
                await _tileCache.AddAsync(tile);
            }
            return tile;
        }

        /// <summary>
        /// Maps a longitude to a tile column and a pixel offset in a grid of 2^zoom tiles per side.
        /// For example, at zoom 1 and lon 90, xFloat = 270/360·2 = 1.5, giving tile 1 with an
        /// offset of 0.5·TileSize, which is 128 for 256-pixel tiles.
        /// </summary>
        public LineInMap LonToLine(double lon, int zoom)
        {
            int n = (int)Math.Pow(2, zoom);

            var xFloat = (lon + 180.0) / 360.0 * n;
            var xInt = (int)xFloat;
            var xOffset = (xFloat - Math.Truncate(xFloat)) * _mapConfig.TileSize;
            return new()
            {
                Tile = xInt,
                Offset = xOffset
            };
        }

        public LineInMap LatToLine(double lat, int zoom)
        {
            int n = (int)Math.Pow(2, zoom);

            var latRad = DegreesToRadians(lat);

            // Mercator y: ln(tan φ + sec φ) is 0 at the equator, so lat 0 at zoom 1 gives yFloat =
            // 0.5·2 = 1.0, which is tile 1 with offset 0; northern latitudes give smaller y.
            var yFloat = (1.0 - Math.Log(Math.Tan(latRad) + (1 / Math.Cos(latRad))) / Math.PI) / 2.0 * n;
            var yInt = (int)yFloat;
            var yOffset = (yFloat - Math.Truncate(yFloat)) * _mapConfig.TileSize;

            return new()
            {
                Tile = yInt,
                Offset = yOffset
            };
        }

        /// <summary>
        /// Joins the column from longitude and the row from latitude into one tile position with
        /// pixel offsets; PixelsToLonLat does the reverse.
        /// </summary>
        public IInsideMap LonLatToPixels(Coordinates coordinates, int zoom)
        {
            var lineX = LonToLine(coordinates.Longitude, zoom);
            var lineY = LatToLine(coordinates.Latitude, zoom);

            return new PointInMap
            {
                TilePosition = new() { X = lineX.Tile, Y = lineY.Tile },
                Offsets = new(lineX.Offset, lineY.Offset)
            };
        }

        public TilePosition LonLatToTileCoordinates(Coordinates coordinates, int zoom)
        {
            return LonLatToPixels(coordinates, zoom).TilePosition;
        }

        private Coordinates PixelsToLonLat(IInsideMap positionInMap, int zoom)
        {
            return PixelsToLonLat(positionInMap.TilePosition.X, positionInMap.TilePosition.Y, zoom, positionInMap.Offsets.X, positionInMap.Offsets.Y);
        }

        /// <summary>
        /// The reverse of LonLatToPixels. The offset becomes a fraction of a tile, longitude is
        /// linear in x, and latitude comes from atan(sinh(...)). For example, tile (1,1) with
        /// offset 0 at zoom 1 gives latitude 0 and longitude 0.
        /// </summary>
        public Coordinates PixelsToLonLat(int tileX, int tileY, int zoom, double offsetX, double offsetY)
        {
            double n = Math.Pow(2, zoom);
            var lon_deg = (tileX + offsetX / _mapConfig.TileSize) / n * 360.0 - 180.0;

            return new Coordinates
            (
                RadiansToDegrees(Math.Atan(Math.Sinh(Math.PI * (1 - 2 * (tileY + offsetY / _mapConfig.TileSize) / n)))),
                lon_deg
            );
        }

        private static double DegreesToRadians(double degrees)
        {
            return degrees * (Math.PI / 180);
        }

        private static double RadiansToDegrees(double radians)
        {
            return radians * (180 / Math.PI);
        }
    }
}
