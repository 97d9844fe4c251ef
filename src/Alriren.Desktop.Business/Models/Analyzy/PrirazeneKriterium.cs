/*
 * PrirazeneKriterium offers its PrirazeneVarianty for choice and records the chosen id in
 * SelectedVariantId, which starts null and raises PropertyChanged through SetProperty so bound
 * views update; Name and the collection do not notify. PrirazenaVarianta is a plain id and name
 * pair.
 */
using Prism.Mvvm;
using System.Collections.ObjectModel;

namespace Alriren.Desktop.Business.Models.Analyzy
{
    /// <summary>
    /// Kritérium přiřazené úseku při jeho založení, s vybranou variantou
    /// </summary>
    public class PrirazeneKriterium : BindableBase
    {
        private uint? _selectedVariantId;

        public string Name { get; set; } = default!;
        public ObservableCollection<PrirazenaVarianta> PrirazeneVarianty { get; set; } = default!;

        public uint? SelectedVariantId
        {
            get => _selectedVariantId;
            set => SetProperty(ref _selectedVariantId, value);
        }
    }

    public class PrirazenaVarianta
    {
        public uint Id { get; set; }
        public string Name { get; set; } = default!;
    }
}
