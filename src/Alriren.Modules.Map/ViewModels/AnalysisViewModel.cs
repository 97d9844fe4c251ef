/*
 * Shows one AnalysisKriteriumInfo at a time from the list passed in by navigation, lets the user
 * pick a variant and saves the selection for the Vyhodnoceni in _vyhodnoceniInfo. Move skips
 * kriteria that are cancelled or have a permanent answer. Show sets the current kriterium and
 * starts a one-time load of its variant images. A choice calls WithdrawCancelations and
 * ProcessCancelations on the list before saving, and undoes both if the save fails. Refresh forces
 * the bindings to redraw changes inside the current kriterium.
 */
using Alriren.Desktop.Business.Models.Analyzy;
using Alriren.Desktop.Business.Models.Vyhodnoceni;
using Alriren.Desktop.Core;
using Alriren.Desktop.Core.BaseClases;
using Alriren.Desktop.Extensions;
using Alriren.Desktop.Services.Interfaces;
using Alriren.Modules.Map.Events;
using Alriren.Modules.Map.Events.EventArgs;
using Alriren.Modules.Map.Logic;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using System.Runtime.Versioning;
using System.Windows.Media;

namespace Alriren.Modules.Map.ViewModels;

/// <summary>
/// Odpovídání na kritéria vyhodnocení: jedno kritérium s variantami, volba varianty ruší jiná kritéria a varianty
/// </summary>
[SupportedOSPlatform("windows10.0.19041.0")]
public class AnalysisViewModel : ViewModelBase
{
    private readonly IVariantyService _variantyService;
    private readonly IDokumentyService _dokumentyService;
    private readonly IVyhodnoceniService _vyhodnoceniService;
    private readonly IDialogService _dialogService;
    private readonly IEventAggregator _ea;
    /// <summary>
    /// Ids whose images have been loaded or are loading. A failed load removes its id, so showing
    /// that kriterium again retries.
    /// </summary>
    private readonly HashSet<uint> _kriteriaWithImages = new();
    private List<AnalysisKriteriumInfo> _kriteria = new();
    private VyhodnoceniInfo _vyhodnoceniInfo = null!;
    /// <summary>
    /// Position of CurrentKriterium in _kriteria; Move starts its search from here.
    /// </summary>
    private int _index;
    private AnalysisKriteriumInfo? _currentKriterium;
    private DelegateCommand? _nextCommand;
    private DelegateCommand? _previousCommand;
    private DelegateCommand<AnalysisVariantaInfo>? _selectVariantCommand;
    private DelegateCommand<ICollection<CancellationInfo>>? _showCancellationsCommand;

    public AnalysisViewModel(IVariantyService variantyService, IDokumentyService dokumentyService, IVyhodnoceniService vyhodnoceniService, IDialogService dialogService, IEventAggregator ea)
    {
        _variantyService = variantyService;
        _dokumentyService = dokumentyService;
        _vyhodnoceniService = vyhodnoceniService;
        _dialogService = dialogService;
        _ea = ea;
    }

    public AnalysisKriteriumInfo? CurrentKriterium
    {
        get => _currentKriterium;
        set => SetProperty(ref _currentKriterium, value);
    }

    /// <summary>
    /// One-based: _index 0 with 12 kriteria shows 1 of 12.
    /// </summary>
    public string Position => $"Kritérium {_index + 1} z {_kriteria.Count}";

    public DelegateCommand NextCommand => _nextCommand ??= new DelegateCommand(() => Move(1));

    public DelegateCommand PreviousCommand => _previousCommand ??= new DelegateCommand(() => Move(-1));

    public DelegateCommand<AnalysisVariantaInfo> SelectVariantCommand => _selectVariantCommand ??= new DelegateCommand<AnalysisVariantaInfo>(ExecuteSelectVariantCommand);

    public DelegateCommand<ICollection<CancellationInfo>> ShowCancellationsCommand => _showCancellationsCommand ??= new DelegateCommand<ICollection<CancellationInfo>>(cancelledBy =>
        _dialogService.ShowDialog("CancellationsPreviewDialog", new DialogParameters { { "cancellationInfos", cancelledBy } }, _ => { }));

    public override void OnNavigatedTo(NavigationContext navigationContext)
    {
        base.OnNavigatedTo(navigationContext);
        // Only a navigation that carries shouldInitialize replaces the list. Returning without it
        // keeps the current kriterium and answers.
        if (navigationContext.Parameters.GetValue<bool>("shouldInitialize"))
        {
            _vyhodnoceniInfo = navigationContext.Parameters.GetValue<VyhodnoceniInfo>("vyhodnoceniInfo");
            // A missing kriteria parameter gives an empty list, and Show then ignores every index.
            _kriteria = navigationContext.Parameters.GetValue<List<AnalysisKriteriumInfo>>("kriteria") ?? new();
            // Flags from an earlier list are dropped so images are loaded into the new list's
            // variant objects.
            _kriteriaWithImages.Clear();
            // An out-of-range startingIndex leaves _index and CurrentKriterium unchanged.
            Show(navigationContext.Parameters.GetValue<int>("startingIndex"));
        }
    }

    /// <summary>
    /// Další / předchozí kritérium, které není zrušené ani pevně dané úsekem
    /// </summary>
    private void Move(int step)
    {
        // Example: with _index 2 and step 1, items 3, 4 and so on are tried until one is neither
        // cancelled nor permanent. If none qualifies, nothing changes and the current kriterium
        // stays shown.
        for (var i = _index + step; i >= 0 && i < _kriteria.Count; i += step)
        {
            if (!_kriteria[i].IsCanceled && !_kriteria[i].IsAnswerPermanent)
            {
                Show(i);
                return;
            }
        }
    }

    private void Show(int index)
    {
        if (index < 0 || index >= _kriteria.Count)
        {
            return;
        }
        _index = index;
        CurrentKriterium = _kriteria[index];
        RaisePropertyChanged(nameof(Position));
        LoadImages(CurrentKriterium);
    }

    /// <summary>
    /// Obrázky variant (dokumenty typu image/…) se načtou při prvním zobrazení kritéria
    /// </summary>
    private async void LoadImages(AnalysisKriteriumInfo kriterium)
    {
        // HashSet.Add returns false for an id already present, so a kriterium loads at most once
        // unless an earlier attempt failed.
        if (!_kriteriaWithImages.Add(kriterium.Id))
        {
            return;
        }
        try
        {
            foreach (var varianta in kriterium.VariantInfos)
            {
                // Variants and their documents are fetched one after another. DocumentIds lists
                // every document, but only those whose DokumentTyp.Content starts with image/ are
                // downloaded and decoded.
                var dokumenty = (await _variantyService.GetDokumentsAsync(kriterium.Id, varianta.Id)).ToList();
                var images = new List<ImageSource>();
                foreach (var dokument in dokumenty.Where(d => d.DokumentTyp.Content.StartsWith("image/")))
                {
                    images.Add(VisualHelper.ConvertBytesToBitmapSource(await _dokumentyService.GetDocumentData(dokument.Id)));
                }
                varianta.DocumentIds = dokumenty.Select(d => d.Id).ToList();
                varianta.Images = images;
            }
        }
        catch (Exception)
        {
            // Variants filled before the failure keep their data; the whole kriterium is retried
            // on its next display.
            _kriteriaWithImages.Remove(kriterium.Id);
        }
        // The user may have moved on during the awaits, so only a kriterium that is still shown is
        // redrawn.
        if (CurrentKriterium == kriterium)
        {
            Refresh();
        }
    }

    /// <summary>
    /// Vybraná varianta je jedinou odpovědí kritéria: dřívější zrušení se odvolají, nová se zpracují, odpovědi se uloží
    /// </summary>
    private async void ExecuteSelectVariantCommand(AnalysisVariantaInfo varianta)
    {
        var kriterium = CurrentKriterium;
        // Cancelled variants, permanent answers and the state with no kriterium shown ignore the
        // click.
        if (kriterium == null || varianta.IsCanceled || kriterium.IsAnswerPermanent)
        {
            return;
        }
        // Captured before the selection changes so a failed save can restore it. It is null when
        // nothing was chosen yet, and then the restore leaves no variant selected.
        var previous = kriterium.VariantInfos.FirstOrDefault(v => v.IsSelected);
        foreach (var v in kriterium.VariantInfos)
        {
            v.IsSelected = v == varianta;
        }
        // Keeps each removed cancellation so that, if saving fails, w.Cancellation can be put back
        // into its w.CancelledBy list.
        var withdrawn = _kriteria.WithdrawCancelations(kriterium.Name);
        try
        {
            // The new cancellations are applied before saving, so ids of kriteria this choice
            // cancels are already left out of the saved set.
            _kriteria.ProcessCancelations(kriterium.Name, varianta.Name, await _variantyService.GetRusiKriteraVariantyAsync(kriterium.Id, varianta.Id));
            // Sends the whole answer set: every selected variant of every kriterium that is not
            // cancelled.
            await _vyhodnoceniService.SaveOdpovedi(_vyhodnoceniInfo.Id, new VybraneVarianty
            {
                VybraneVariantyIds = _kriteria.Where(k => !k.IsCanceled).SelectMany(k => k.VariantInfos).Where(v => v.IsSelected).Select(v => v.Id).ToList()
            });
        }
        catch (Exception)
        {
            // uložená zůstává dřívější odpověď: vrátí se i se svými zrušeními
            foreach (var v in kriterium.VariantInfos)
            {
                v.IsSelected = v == previous;
            }
            // Withdrawing again removes whatever ProcessCancelations applied before the failure,
            // and then the earlier cancellations are restored.
            _kriteria.WithdrawCancelations(kriterium.Name);
            withdrawn.ForEach(w => w.CancelledBy.Add(w.Cancellation));
            _dialogService.ShowErrorMessageDialog("Odpověď se nepodařilo uložit.");
            Refresh();
            return;
        }

        // vyhodnocení, které přeskakuje, lze uzamknout i bez všech odpovědí (viz AnalysisControlViewModel)
        _ea.GetEvent<AllKriteriaAnsweredChangedEvent>().Publish(new AllKriteriaAnsweredChangedEventArgs
        {
            AreAnswered = _vyhodnoceniInfo.Preskakuje || _kriteria.AreAllAnswered()
        });
        // After a successful save the view redraws and advances. On the last available kriterium
        // Move finds nothing and stays.
        Refresh();
        Move(1);
    }

    /// <summary>
    /// Obrázky a zrušení variant nehlásí změny: kritérium se zobrazí znovu
    /// </summary>
    private void Refresh()
    {
        var kriterium = CurrentKriterium;
        // Assigning the same reference would raise nothing. Setting null and then the kriterium
        // again raises PropertyChanged twice, so nested image and cancellation changes appear.
        CurrentKriterium = null;
        CurrentKriterium = kriterium;
    }
}
