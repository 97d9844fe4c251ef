/*
 * Drives one evaluation inside Prism regions. On navigation it either takes an existing evaluation
 * from the parameters (historic) or creates one through the evaluation service. It then loads the
 * criteria in Order, replays saved answers for a historic run, and shows VyhodnoceniSetupView in
 * the content region. A toggle command switches the content region between VyhodnoceniSetupView
 * and AnalysisView, and the criteria list is shared between them. The lock command is enabled only
 * after event-aggregator events report that all criteria are answered and that photos exist. Any
 * failure shows an error dialog and navigates back to UsekDetailControlPanelView.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Versioning;
using System.Threading.Tasks;
using AutoMapper;
using Alriren.Desktop.Business.Events;
using Alriren.Desktop.Business.Events.EventArgs;
using Alriren.Desktop.Business.Models.Analyzy;
using Alriren.Desktop.Business.Models.RusiKriteriaVarianty;
using Alriren.Desktop.Business.Models.Useky;
using Alriren.Desktop.Business.Models.Vyhodnoceni;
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

namespace Alriren.Modules.Map.ViewModels
{
    [SupportedOSPlatform("windows10.0.19041.0")]
    public class AnalysisControlViewModel : ViewModelBase, IRegionMemberLifetime
    {
        private readonly IRegionManager _regionManager;
        private readonly IVyhodnoceniService _vyhodnoceniService;
        private readonly IMapper _mapper;
        private readonly IDialogService _dialogService;
        private readonly IEventAggregator _ea;
        private readonly IAnalyzaService _analyzaService;
        private readonly IVariantyService _variantyService;

        /// <summary>
        /// _usek and _vyhodnoceniInfo are set in OnNavigatedTo, and every later method reads them,
        /// so nothing else may run before navigation has finished.
        /// </summary>
        private UsekBasicInfo _usek;
        private VyhodnoceniInfo _vyhodnoceniInfo;
        /// <summary>
        /// Kept sorted by Order by GetKriteria; ProcessHistoricOdpovedi changes these same
        /// instances, and they are passed by reference to AnalysisView.
        /// </summary>
        private List<AnalysisKriteriumInfo> _kriteria;
        /// <summary>
        /// Stays 0 unless a historic evaluation with saved answers sets it.
        /// </summary>
        private int _startingIndex;
        private string? _changeVyhodnoceniText;
        /// <summary>
        /// A null value means no value has been received yet. CanExecuteLockVyhodnoceniCommand
        /// treats null as not ready.
        /// </summary>
        private bool? _allKriteriaAnswered;
        private int? _photosCount;

        /// <summary>
        /// The toggle command compares ChangeVyhodnoceniText with these constants to choose which
        /// view it navigates to next.
        /// </summary>
        private const string _changeToKriteria = "Kritéria";
        private const string _changeToFotoAPopis = "Foto a popis";

        private DelegateCommand? _changeVyhodnoceniViewCommand;
        public DelegateCommand ChangeVyhodnoceniViewCommand =>
            _changeVyhodnoceniViewCommand ?? (_changeVyhodnoceniViewCommand = new DelegateCommand(ExecuteChangeVyhodnoceniViewCommand));

        private DelegateCommand? _lockVyhodnoceniCommand;
        public DelegateCommand LockVyhodnoceniCommand =>
            _lockVyhodnoceniCommand ?? (_lockVyhodnoceniCommand = new DelegateCommand(ExecuteLockVyhodnoceniCommand, CanExecuteLockVyhodnoceniCommand));



        public string? ChangeVyhodnoceniText
        {
            get => _changeVyhodnoceniText;
            set => SetProperty(ref _changeVyhodnoceniText, value);
        }

        /// <summary>
        /// Because this is false, Prism removes the view from its region when it is navigated away
        /// from, so each navigation gets a fresh instance with fresh state.
        /// </summary>
        public bool KeepAlive => false;

        /// <summary>
        /// True until AnalysisView is first shown; after that, both target views are told not to
        /// initialize again.
        /// </summary>
        private bool _shouldInitialize = true;

        public AnalysisControlViewModel(IRegionManager regionManager, IVyhodnoceniService vyhodnoceniService, IMapper mapper, IDialogService dialogService, IEventAggregator ea, IAnalyzaService analyzaService, IVariantyService variantyService)
        {
            _regionManager = regionManager;
            _vyhodnoceniService = vyhodnoceniService;
            _mapper = mapper;
            _dialogService = dialogService;
            _ea = ea;
            _analyzaService = analyzaService;
            _variantyService = variantyService;
            // These events are the only source of the two nullable flags that gate the lock
            // command.
            _ea.GetEvent<AllKriteriaAnsweredChangedEvent>().Subscribe(ExecuteAllKriteriaAnsweredChanged);
            _ea.GetEvent<PhotosChangedEvent>().Subscribe(ExecutePhotosChange);
        }

        private void ExecuteAllKriteriaAnsweredChanged(AllKriteriaAnsweredChangedEventArgs e)
        {
            _allKriteriaAnswered = e.AreAnswered;
            // Makes bound controls query CanExecuteLockVyhodnoceniCommand again with the new
            // value.
            LockVyhodnoceniCommand.RaiseCanExecuteChanged();
        }

        private void ExecutePhotosChange(PhotosChangedEventArgs e)
        {
            _photosCount = e.PhotosCount;
            LockVyhodnoceniCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The steps run in order: get or create the evaluation, load criteria, replay historic
        /// answers, compute the answered flag, publish the name, then navigate. Each later step
        /// needs the state set by the earlier ones.
        /// </summary>
        public override async void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            ChangeVyhodnoceniText = _changeToKriteria;
            var isHistoric = navigationContext.Parameters.GetValue<bool>("isHistoric");
            if (isHistoric)
            {
                // Historic values are taken as given, with no null checks.
                _vyhodnoceniInfo = navigationContext.Parameters.GetValue<VyhodnoceniInfo>("vyhodnoceniInfo");
                _usek = navigationContext.Parameters.GetValue<UsekBasicInfo>("usek");
            }
            else
            {
                var analysis = navigationContext.Parameters.GetValue<AnalyzaModel>("analysis");
                // Missing parameters throw before any service call is made.
                if (analysis == null)
                    throw new ArgumentException("Navigation context is missing parameter analysis");
                _usek = navigationContext.Parameters.GetValue<UsekBasicInfo>("usek");
                if (_usek == null)
                    throw new ArgumentException("Navigation context is missing parameter usek");
                try
                {
                    var vyhodnoceni = await _vyhodnoceniService.CreateVyhodnoceni(new PostVyhodnoceni
                    {
                        AnalyzaId = analysis.Id,
                        UsekId = _usek.Id
                    });
                    _vyhodnoceniInfo = _mapper.Map<VyhodnoceniInfo>(vyhodnoceni);
                    // These flags are copied from the analysis onto the mapped info;
                    // CheckAllKriteriaAnswered reads Preskakuje.
                    _vyhodnoceniInfo.Vylucuje = analysis.Vyluc;
                    _vyhodnoceniInfo.Preskakuje = analysis.Presk;
                }
                catch (Exception)
                {
                    _dialogService.ShowErrorMessageDialog("Vyhodnocení se nepodařilo založit.");
                    _regionManager.RequestNavigate("ControlAndNavigationRegion", "UsekDetailControlPanelView");
                    return;
                }
            }
            _kriteria = await GetKriteria();
            // GetKriteria returns null when a service call fails.
            if (_kriteria == null)
            {
                _dialogService.ShowErrorMessageDialog("Kritéria vyhodnocení se nepodařilo načíst.");
                _regionManager.RequestNavigate("ControlAndNavigationRegion", "UsekDetailControlPanelView");
                return;
            }
            if (isHistoric)
            {
                _startingIndex = await ProcessHistoricOdpovedi();
            }
            // Must run after the historic replay, because it reads the IsSelected and IsCanceled
            // states that the replay sets.
            CheckAllKriteriaAnswered(isHistoric);
            // The Owner tag identifies this view; OnNavigatedFrom publishes an empty name with the
            // same tag.
            _ea.GetEvent<ShowUsekNazevEvent>().Publish(new ShowUsekNazevEventArgs
            {
                Usek = _usek.Nazev,
                Owner = "AnalysisControlView"
            });

            // This first navigation always passes true, whatever _shouldInitialize holds.
            _regionManager.RequestNavigate("ContentRegion", "VyhodnoceniSetupView", new NavigationParameters
            {
                { "shouldInitialize", true },
                { "vyhodnoceniInfo", _vyhodnoceniInfo }
            });
        }

        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            base.OnNavigatedFrom(navigationContext);
            _ea.GetEvent<ShowUsekNazevEvent>().Publish(new ShowUsekNazevEventArgs
            {
                Usek = string.Empty,
                Owner = "AnalysisControlView"
            });
        }

        private void ExecuteChangeVyhodnoceniViewCommand()
        {
            // Example: after OnNavigatedTo the text is "Kritéria", so the first click takes the
            // else branch, shows AnalysisView with shouldInitialize true and sets the flag to
            // false. A second click returns to VyhodnoceniSetupView with false.
            if (ChangeVyhodnoceniText == _changeToFotoAPopis)
            {
                ChangeVyhodnoceniText = _changeToKriteria;
                _regionManager.RequestNavigate("ContentRegion", "VyhodnoceniSetupView", new NavigationParameters
                {
                    { "shouldInitialize", _shouldInitialize }
                });
            }
            else
            {
                ChangeVyhodnoceniText = _changeToFotoAPopis;
                _regionManager.RequestNavigate("ContentRegion", "AnalysisView", new NavigationParameters
                {
                    { "vyhodnoceniInfo", _vyhodnoceniInfo },
                    { "shouldInitialize", _shouldInitialize },
                    { "kriteria", _kriteria },
                    { "startingIndex", _startingIndex },
                    { "allKriteriaAnswered", _allKriteriaAnswered }
                });
                _shouldInitialize = false;
            }
        }

        private async void ExecuteLockVyhodnoceniCommand()
        {
            try
            {
                // The result is calculated before the report dialog opens and before navigating
                // away. If any step throws, it falls to the single error dialog.
                await _vyhodnoceniService.CalculateResult(_vyhodnoceniInfo.Id);
                _dialogService.ShowModalGenerateSestavaDialog(_vyhodnoceniInfo.Id);
                _regionManager.RequestNavigate("ControlAndNavigationRegion", "UsekDetailControlPanelView", new NavigationParameters
                {
                    { "shouldRedirectToMojeVyhodnoceni", true }, 
                });
            }
            catch
            {
                _dialogService.ShowErrorMessageDialog("Nastala chyba při vyhodnocení, prosím vyplňte jej znovu.", "Chyba při vyhodnocení");
            }
        }

        /// <summary>
        /// Example: answered true with 0 photos gives false; answered true with 3 photos gives
        /// true; a flag that was never received (null) gives false.
        /// </summary>
        private bool CanExecuteLockVyhodnoceniCommand() => _allKriteriaAnswered != null && _photosCount != null && (_allKriteriaAnswered == true && _photosCount > 0);

        /// <summary>
        /// Returns the index in _kriteria of the highest-Order criterion that has a saved answer,
        /// or 0 when none is found or loading fails. Example: answers on criteria with Order 2 and
        /// 5 return the index of the Order 5 criterion.
        /// </summary>
        private async Task<int> ProcessHistoricOdpovedi()
        {
            IEnumerable<OdpovedModel> odpovedi;
            try
            {
                odpovedi = await _vyhodnoceniService.GetOdpovedi(_vyhodnoceniInfo.Id);
            }
            catch
            {
                return 0;
            }
            // A sentinel with Order 0, so a criterion with Order 0 or less never counts as the
            // highest.
            var highestOrder = new AnalysisKriteriumInfo { Order = 0 };
            foreach (var o in odpovedi)
            {
                // Answers that point to a criterion not in the list are skipped.
                var kriterium = _kriteria.FirstOrDefault(k => k.Id == o.VybraneKriteriumId);
                if (kriterium is null)
                    continue;

                // Updated before the variant lookup, so an answer whose variant is missing still
                // moves the starting index.
                if (kriterium.Order > highestOrder.Order)
                    highestOrder = kriterium;

                var varianta = kriterium.VariantInfos.FirstOrDefault(v => v.Id == o.Varta);
                if (varianta is null) continue;

                varianta.IsSelected = true;
                RusiKriteriaVariantyModel cancelKriteria;
                try
                {
                   // If the lookup fails, a dialog is shown and only this answer's cancellations
                   // are skipped; the variant stays selected.
                   cancelKriteria = await _variantyService.GetRusiKriteraVariantyAsync(kriterium.Id, varianta.Id);
                }
                catch (Exception)
                {
                    _dialogService.ShowErrorMessageDialog($"Nepodařilo se načíst, co ruší odpověď na kritérium {kriterium.Name}.");
                    continue;
                }
                // Applies this answer's cancellations to the shared list, so later criteria can
                // become canceled.
                _kriteria.ProcessCancelations(kriterium.Name!, varianta.Name!, cancelKriteria);
            }
            return highestOrder.Order > 0
                ? _kriteria.IndexOf(highestOrder)
                : 0;
        }

        private async Task<List<AnalysisKriteriumInfo>> GetKriteria()
        {
            AnalyzaUsekKriteriaModel analyzaUsekKriteria;
            try
            {
                analyzaUsekKriteria = await _analyzaService.GetAnalyzaUsekKriteria(_vyhodnoceniInfo.AnalyzaId, _vyhodnoceniInfo.UsekId);
            }
            catch
            {
                return null;
            }
            // Mapped criteria are sorted by Order, and the historic replay and the starting index
            // rely on that order.
            var kriteria = _mapper.Map<List<AnalysisKriteriumInfo>>(analyzaUsekKriteria.AnalyzaKriteria);
            kriteria = kriteria.OrderBy(k => k.Order).ToList();
            foreach (var k in kriteria)
            {
                // A variant chosen earlier marks its criterion as permanent. Note that First
                // throws when no variant has the stored id, and this happens outside the try
                // blocks.
                var answeredQuestion = analyzaUsekKriteria.VybraneVarianty.FirstOrDefault(vv => vv.KriteriumId == k.Id);
                if (answeredQuestion != null)
                {
                    k.IsAnswerPermanent = true;
                    k.VariantInfos.First(v => v.Id == answeredQuestion.VariantaId).IsSelected = true;
                }
               
            }
            try
            {
                await _vyhodnoceniService.GetOdpovedi(_vyhodnoceniInfo.Id);
            }
            catch
            {
                return null;
            }
            return kriteria;
        }
        /// <summary>
        /// Sets _allKriteriaAnswered to true or leaves it as it is; it never sets it to false. For
        /// a new evaluation that is not preskakuje, it stays null until the event arrives.
        /// </summary>
        private void CheckAllKriteriaAnswered(bool isHistoric)
        {
            // For the preskakuje evaluation there is no need for validation, otherwise the preskakuje evaluation cannot be locked
            if (_vyhodnoceniInfo.Preskakuje)
            {
                _allKriteriaAnswered = true;
                return;
            }
            // Historic case: among criteria that are neither canceled nor permanent, the one with
            // the highest Order decides. If that criterion has a selected variant, or no such
            // criterion exists, everything counts as answered.
            if (isHistoric)
            {
                // bez otevřeného kritéria je vše zodpovězeno
                if (_kriteria.Where(k => !k.IsCanceled && !k.IsAnswerPermanent).OrderBy(k => k.Order).LastOrDefault()?.VariantInfos.Any(v => v.IsSelected) ?? true)
                {
                    _allKriteriaAnswered = true;
                }
            }
        }
    }
}
