/*
 * Shows the signed-in user's MojeVyhodnoceni for the UsekBasicInfo passed under "usek" when
 * navigating here. Items come from IVyhodnoceniService and are mapped with AutoMapper, and each
 * gets its name and two flags from the AnalyzaModel whose Id matches its AnalyzaId. Returning to
 * the same section merges fresh data into the existing collection, while a different section
 * replaces it. Row commands delete an item, change its lock state through ChangeLockState, open a
 * report dialog, or navigate to AnalysisControlView. Entering and leaving the view publish
 * ShowUsekNazevEvent, first with the section name and then with an empty string.
 */
using AutoMapper;
using Alriren.Desktop.Business.Enums;
using Alriren.Desktop.Business.Events;
using Alriren.Desktop.Business.Events.EventArgs;
using Alriren.Desktop.Business.Models;
using Alriren.Desktop.Business.Models.Analyzy;
using Alriren.Desktop.Business.Models.Useky;
using Alriren.Desktop.Business.Models.Vyhodnoceni;
using Alriren.Desktop.Core.BaseClases;
using Alriren.Desktop.Extensions;
using Alriren.Desktop.Services.Interfaces;
using Alriren.Desktop.Services.Interfaces.AuthenticationAuthorization;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using System.Collections.ObjectModel;
using System.Runtime.Versioning;

namespace Alriren.Modules.Map.ViewModels
{
    [SupportedOSPlatform("windows10.0.19041.0")]
    public class MojeVyhodnoceniViewModel : ViewModelBase
    {
        #region fields
        private readonly AuthenticatedUser _authenticatedUser;
        private readonly IVyhodnoceniService _vyhodnoceniService;
        private readonly IMapper _mapper;
        private readonly IAnalyzaService _analyzaService;
        private readonly IRegionManager _regionManager;
        private readonly IDialogService _dialogService;
        private readonly IAuthorizationService _authorizationService;
        private readonly IEventAggregator _ea;
        private ObservableCollection<MojeVyhodnoceni> _mojeVyhodnoceni;
        private UsekBasicInfo _usekInfo;
        /// <summary>
        /// Nullable so the ??= in OnNavigatedTo queries authorization only on the first navigation,
        /// and later navigations reuse the result.
        /// </summary>
        private bool? _canLockPasportization;

        private DelegateCommand<MojeVyhodnoceni>? _continueCommand;
        private DelegateCommand<MojeVyhodnoceni>? _deleteCommand;
        private DelegateCommand<MojeVyhodnoceni>? _vystupniSestavaOpenCommand;
        private DelegateCommand<MojeVyhodnoceni>? _unlockCommand;
        private DelegateCommand<MojeVyhodnoceni>? _lockCommand;
        #endregion
        #region properties
        public UsekBasicInfo UsekInfo
        {
            get { return _usekInfo; }
            set { SetProperty(ref _usekInfo, value); }
        }

        public ObservableCollection<MojeVyhodnoceni> MojeVyhodnoceni
        {
            get { return _mojeVyhodnoceni; }
            set { SetProperty(ref _mojeVyhodnoceni, value); }
        }

        public bool? CanLockPasportization
        {
            get { return _canLockPasportization; }
            set { SetProperty(ref _canLockPasportization, value); }
        }

        /// <summary>
        /// Each command is created on first access and cached in its field, so the same instance is
        /// returned afterwards.
        /// </summary>
        public DelegateCommand<MojeVyhodnoceni>? ContinueCommand => _continueCommand ?? (_continueCommand = new DelegateCommand<MojeVyhodnoceni>(ExecuteContinueCommand));

        public DelegateCommand<MojeVyhodnoceni>? DeleteCommand => _deleteCommand ?? (_deleteCommand = new DelegateCommand<MojeVyhodnoceni>(ExecuteDeleteCommand));

        public DelegateCommand<MojeVyhodnoceni>? VystupniSestavaOpenCommand => _vystupniSestavaOpenCommand ?? (_vystupniSestavaOpenCommand = new DelegateCommand<MojeVyhodnoceni>(ExecuteVystupniSestavaOpenCommand));

        public DelegateCommand<MojeVyhodnoceni>? UnlockCommand => _unlockCommand ?? (_unlockCommand = new DelegateCommand<MojeVyhodnoceni>(ExecuteUnlockCommand));
        public DelegateCommand<MojeVyhodnoceni>? LockCommand => _lockCommand ?? (_lockCommand = new DelegateCommand<MojeVyhodnoceni>(ExecuteLockCommand));
        #endregion
        #region init
        public MojeVyhodnoceniViewModel(AuthenticatedUser authenticatedUser, IVyhodnoceniService vyhodnoceniService, IMapper mapper, IAnalyzaService analyzaService, IRegionManager regionManager, IDialogService dialogService, IAuthorizationService authorizationService, IEventAggregator ea)
        {
            _authenticatedUser = authenticatedUser;
            _vyhodnoceniService = vyhodnoceniService;
            _mapper = mapper;
            _analyzaService = analyzaService;
            _regionManager = regionManager;
            _dialogService = dialogService;
            _authorizationService = authorizationService;
            _ea = ea;
        }
        #endregion

        #region _mojeVyhodnoceni.navigation
        /// <summary>
        /// Sets the analysis-derived display fields on a mapped item, either from a looked-up
        /// AnalyzaModel or from an existing row being replaced.
        /// </summary>
        private static void InitVyhodnoceni(MojeVyhodnoceni vyhodnoceni, string analyzaName, bool vylucuje, bool preskakuje)
        {
            vyhodnoceni.AnalyzaName = analyzaName;
            vyhodnoceni.Vylucuje = vylucuje;
            vyhodnoceni.Preskakuje = preskakuje;
        }

        public override async void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            CanLockPasportization ??= _authorizationService.IsUserAuthorized(TypOpravneni.Trvaly);
            var usekInfo = navigationContext.Parameters.GetValue<UsekBasicInfo>("usek");
            // When the incoming section has the same Id as the one already shown, the list is
            // merged in place so unchanged rows keep their objects and positions; otherwise it is
            // rebuilt.
            if (UsekInfo != null && UsekInfo.Id == usekInfo.Id)
            {
                try
                {
                    var vyhodnoceni = await _vyhodnoceniService.GetVyhodnoceni(usekInfo.Id, _authenticatedUser.Id);
                    var mojeVyhodnoceni = _mapper.Map<IEnumerable<MojeVyhodnoceni>>(vyhodnoceni);
                    // bez analýz nelze seznam obnovit: zůstane, jak je, a chybu ohlásí vnější catch
                    IEnumerable<AnalyzaModel> analyzy = await _analyzaService.GetAnalyzy();
                    // Items whose Id is new are appended, and items that differ by Equals replace
                    // the old row at its position. Items equal to their existing row are left
                    // untouched.
                    foreach (var item in mojeVyhodnoceni)
                    {
                        //byly aktualizovány existující
                        var existujici = MojeVyhodnoceni.FirstOrDefault(v => v.Id == item.Id);
                        if (existujici == null)
                        {
                            // First throws when no analysis matches AnalyzaId; the outer catch
                            // then reports the error, and items added before that point stay in
                            // the list.
                            AnalyzaModel analyza = analyzy.First(a => a.Id == item.AnalyzaId);
                            InitVyhodnoceni(item, analyza.Nazev, analyza.Vyluc, analyza.Presk);
                            MojeVyhodnoceni.Add(item);
                        }
                        else if (!item.Equals(existujici))
                        {
                            // The index is read before removal so Insert restores the position,
                            // e.g. a changed item at index 2 goes back to index 2. The old row's
                            // analysis fields are reused, so no lookup is needed.
                            var index = MojeVyhodnoceni.IndexOf(existujici);
                            MojeVyhodnoceni.Remove(existujici);
                            InitVyhodnoceni(item, existujici.AnalyzaName, existujici.Vylucuje, existujici.Preskakuje);
                            MojeVyhodnoceni.Insert(index, item);
                        }
                    }
                    //byla odebrána smazaná
                    foreach (var smazane in MojeVyhodnoceni.Where(v => mojeVyhodnoceni.All(m => m.Id != v.Id)).ToList())
                    {
                        // ToList above takes a snapshot of the rows whose Id is missing from the
                        // fresh data, so removing them here does not modify the sequence being
                        // enumerated.
                        MojeVyhodnoceni.Remove(smazane);
                    }
                }
                catch (Exception)
                {
                    // On failure the current list stays as it is, including any changes already
                    // merged before the exception.
                    _dialogService.ShowErrorMessageDialog("Vyhodnocení úseku se nepodařilo načíst.");
                }
            }
            else
            {
                // Set before loading, so even if loading fails, the next navigation with the same
                // Id takes the merge branch.
                UsekInfo = usekInfo;
                try
                {
                    var vyhodnoceni = await _vyhodnoceniService.GetVyhodnoceni(usekInfo.Id, _authenticatedUser.Id);
                    var mojeVyhodnoceni = _mapper.Map<IEnumerable<MojeVyhodnoceni>>(vyhodnoceni);
                    // Analysis failures are swallowed here: items are still shown, but those not
                    // yet initialized keep whatever name and flags the mapper gave them.
                    try
                    {
                        var analyzy = await _analyzaService.GetAnalyzy();
                        foreach (var item in mojeVyhodnoceni)
                        {
                            AnalyzaModel analyza = analyzy.First(a => a.Id == item.AnalyzaId);
                            InitVyhodnoceni(item, analyza.Nazev, analyza.Vyluc, analyza.Presk);
                        }
                    }
                    catch (Exception)
                    {
                    }
                    MojeVyhodnoceni = new ObservableCollection<MojeVyhodnoceni>(mojeVyhodnoceni);
                }
                catch (Exception)
                {
                    // An empty collection rather than null lets a later merge call FirstOrDefault
                    // and Add on it.
                    MojeVyhodnoceni = new ObservableCollection<MojeVyhodnoceni>();
                    _dialogService.ShowErrorMessageDialog("Vyhodnocení úseku se nepodařilo načíst.");
                }
            }
            // Published after loading has finished, because the awaits above come first. Owner
            // identifies this view as the publisher.
            _ea.GetEvent<ShowUsekNazevEvent>().Publish(new ShowUsekNazevEventArgs { Usek = UsekInfo.Nazev, Owner = "MojeVyhodnoceniView" });
        }
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            base.OnNavigatedFrom(navigationContext);
            // An empty string clears the shown section name when leaving this view.
            _ea.GetEvent<ShowUsekNazevEvent>().Publish(new ShowUsekNazevEventArgs { Usek = string.Empty, Owner = "MojeVyhodnoceniView" });
        }
        #endregion

        #region _continueCommand.execute
        private void ExecuteContinueCommand(MojeVyhodnoceni? vyhodnoceni)
        {
            // UsekId is filled from the current section after mapping, and the section itself also
            // travels as the "usek" parameter.
            var vyhodnoceniInfo = _mapper.Map<VyhodnoceniInfo>(vyhodnoceni);
            vyhodnoceniInfo.UsekId = UsekInfo.Id;
            // The target view receives isHistoric set to true together with the mapped info.
            _regionManager.RequestNavigate("ControlAndNavigationRegion", "AnalysisControlView", new NavigationParameters { { "isHistoric", true }, { "vyhodnoceniInfo", vyhodnoceniInfo }, { "usek", UsekInfo } });
        }
        #endregion
        #region _deleteCommand.execute
        private async void ExecuteDeleteCommand(MojeVyhodnoceni vyhodnoceni)
        {
            // Nothing happens unless the user confirms.
            if (_dialogService.ShowModalConfirmationDialog("Skutečně chcete smazat rozpracované vyhodnocení?"))
            {
                try
                {
                    // The row is removed only after the service call succeeds. Any exception is
                    // ignored and the row stays.
                    await _vyhodnoceniService.DeleteVyhodnoceni(vyhodnoceni.Id);
                    MojeVyhodnoceni.Remove(vyhodnoceni);
                }
                catch
                {
                }
            }
        }
        #endregion
        #region _vystupniSestavaCommand.execute
        private void ExecuteVystupniSestavaOpenCommand(MojeVyhodnoceni vyhodnoceni)
        {
            // Only the item's Id is passed; the dialog works from that.
            _dialogService.ShowModalGenerateSestavaDialog(vyhodnoceni.Id);
        }
        #endregion
        #region _unlockCommand.execute
        private async void ExecuteUnlockCommand(MojeVyhodnoceni vyhodnoceni)
        {
            // Unlocking goes straight through, whereas locking first asks for confirmation.
            await ChangeLockState(vyhodnoceni, Uzamceno.Odemceno);
        }

        #endregion
        #region _lockCommand.execute
        private async void ExecuteLockCommand(MojeVyhodnoceni vyhodnoceni)
        {
            if (_dialogService.ShowModalConfirmationDialog("Skutečně chcete odsouhlasit vyhodnocení?"))
            {
                // Needitovatelne is the state sent on confirmation.
                await ChangeLockState(vyhodnoceni, Uzamceno.Needitovatelne);
            }
        }
        #endregion
        /// <summary>
        /// The enum is sent as its int value. The row's Uzamceno changes only after the server call
        /// returns without an exception; on failure the row keeps its previous state and no error
        /// is shown.
        /// </summary>
        private async Task ChangeLockState(MojeVyhodnoceni vyhodnoceni, Uzamceno uzamceno)
        {
            try
            {
                await _vyhodnoceniService.UpdateVyhodnoceniUzamceno(vyhodnoceni.Id, new VyhodnoceniPutUzamceno { Uzamceno = (int)uzamceno });
                vyhodnoceni.Uzamceno = uzamceno;
            }
            catch
            {
            }
        }
    }
}
