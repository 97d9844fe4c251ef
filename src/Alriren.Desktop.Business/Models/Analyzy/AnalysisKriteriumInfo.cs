/*
 * Holds one analysis criterion with its ordered variants and any cancellations that apply to it;
 * the variant list is observable so bound views see additions and removals.
 */
using System.Collections.ObjectModel;

namespace Alriren.Desktop.Business.Models.Analyzy;

public class AnalysisKriteriumInfo
{
	public uint Id { get; set; }
	public string Name { get; set; }
	public string Description { get; set; }
	public uint Order { get; set; }

	public ICollection<CancellationInfo> CancelledBy { get; set; }
	public ObservableCollection<AnalysisVariantaInfo> VariantInfos { get; set; }

	public bool IsAnswerPermanent { get; set; }

	/// <summary>
	/// True once any cancellation is recorded; CancelledBy must be assigned before this is read.
	/// </summary>
	public bool IsCanceled
	{
		get
		{
			return CancelledBy.Count > 0;
		}
	}
}
