/*
 * Three shapes of Skupina data: an immutable Skupina record, a bindable SkupinaFilter whose
 * IsChecked raises change notifications, and a SkupinaMap whose IsShown is its only settable
 * member.
 */
using AutoMapper.Configuration.Annotations;
using Prism.Mvvm;

namespace Alriren.Desktop.Business.Models.Skupiny
{
    public record Skupina
    {
        public uint Id { get; init; }
        public bool Stav { get; init; }
        public string Nazev { get; init; }
        public bool Automaticka { get; init; }
    }
    public class SkupinaFilter : BindableBase
    {
        public uint Id { get; set; }

        private bool _isChecked = false;
        /// <summary>
        /// With AutoMapper attribute mapping, Name is filled from the source member Nazev because
        /// the two names differ.
        /// </summary>
        [SourceMember("Nazev")]
        public string Name { get; set; }
        public bool Automaticka { get; set; }
        /// <summary>
        /// Only IsChecked goes through SetProperty, so bound views see its changes; Id, Name and
        /// Automaticka change silently.
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set { SetProperty(ref _isChecked, value); }
        }
    }
    public class SkupinaMap
    {
        public uint Id { get; init; }

        public string Nazev { get; init; }

        public bool Automaticka { get; init; }

        public bool IsShown { get; set; }
    }
}
