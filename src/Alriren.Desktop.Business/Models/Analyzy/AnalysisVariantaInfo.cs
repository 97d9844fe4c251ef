/*
 * Describes one selectable variant of an analysis criterion, with images, linked document ids and
 * cancellations. Only IsSelected raises change notifications through Prism's BindableBase, so
 * bound views track selection changes but not changes to other properties.
 */
using Prism.Mvvm;
using System.Windows.Media;

namespace Alriren.Desktop.Business.Models.Analyzy;

public class AnalysisVariantaInfo : BindableBase
{
	private bool _isSelected;

	public uint Id { get; set; }
	public string Name { get; set; }
	public string Description { get; set; }
	public uint Order { get; set; }

	public ICollection<CancellationInfo> CancelledBy { get; set; }

	public bool IsCanceled
	{
		get
		{
			return CancelledBy.Count > 0;
		}
	}

	public IEnumerable<ImageSource> Images { get; set; }
	public IEnumerable<uint> DocumentIds { get; set; }

	public bool IsSelected
	{
		get
		{
			return _isSelected;
		}
		set
		{
			// SetProperty raises PropertyChanged only when the new value differs.
			SetProperty(ref _isSelected, value);
		}
	}
}
