/*
 * Bindable form state for a new section, which PostUsek.CreatePostUsek reads to build a PostUsek.
 * The setters go through Prism's SetProperty, which stores the value and raises PropertyChanged
 * only when the value differs, so bound views refresh. The stationing, height and length inputs
 * stay as raw strings here and are parsed only during that conversion.
 */
using Alriren.Desktop.Business.Models.Analyzy;
using Prism.Mvvm;
using System.Collections.ObjectModel;

namespace Alriren.Desktop.Business.Models.Useky
{
    public class CreateSectionData : BindableBase
    {
        /// <summary>
        /// These ids stay null until a value is chosen. CreatePostUsek reads them with .Value, so
        /// each must be set before conversion or an InvalidOperationException is thrown.
        /// </summary>
        private uint? _locationId;
        private uint? _objectId;
        private uint? _sideId;
        private byte _riskBlocks;
        /// <summary>
        /// Raw text as typed. CreatePostUsek fills a missing end from the other one and parses both
        /// with double.Parse in the current culture, so whether a comma or a dot is accepted as the
        /// decimal separator depends on the locale.
        /// </summary>
        private string _stationingFrom;
        private string _stationingTo;
        private string _name;
        private string _description;
        /// <summary>
        /// Parsed with uint.Parse during conversion; empty, negative or non-numeric text throws
        /// there.
        /// </summary>
        private string _height;
        private string _lenght;
        private bool _isOfficial;
        private ObservableCollection<PrirazeneKriterium> _prirazenaKriteria;

        public uint? LocationId
        {
            get => _locationId;
            set => SetProperty(ref _locationId, value);
        }

        public uint? ObjectId
        {
            get => _objectId;
            set => SetProperty(ref _objectId, value);
        }

        public uint? SideId
        {
            get => _sideId;
            set => SetProperty(ref _sideId, value);
        }

        public byte RiskBlocks
        {
            get => _riskBlocks;
            set => SetProperty(ref _riskBlocks, value);
        }

        public string StationingFrom
        {
            get => _stationingFrom;
            set => SetProperty(ref _stationingFrom, value);
        }

        public string StationingTo
        {
            get => _stationingTo;
            set => SetProperty(ref _stationingTo, value);
        }

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        public string Height
        {
            get => _height;
            set => SetProperty(ref _height, value);
        }

        public string Lenght
        {
            get => _lenght;
            set => SetProperty(ref _lenght, value);
        }

        public bool IsOfficial
        {
            get => _isOfficial;
            set => SetProperty(ref _isOfficial, value);
        }

        /// <summary>
        /// Plain auto-properties that skip SetProperty, so changes to Lon and Lat raise no
        /// notification.
        /// </summary>
        public double Lon { get; set; }
        public double Lat { get; set; }

        /// <summary>
        /// Replacing the whole collection notifies through SetProperty, while adding or removing
        /// items is signalled by ObservableCollection itself. Every item needs a SelectedVariantId
        /// before conversion.
        /// </summary>
        public ObservableCollection<PrirazeneKriterium> PrirazenaKriteria
        {
            get => _prirazenaKriteria;
            set => SetProperty(ref _prirazenaKriteria, value);
        }
    }
}
