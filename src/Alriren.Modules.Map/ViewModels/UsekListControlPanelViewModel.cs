/*
 * A control panel beside the "ContentRegion" region that switches that region between a usek list
 * and a lokalita list, and holds the filters for the usek list. Group and lokTyp filters are
 * loaded once on navigation, and all of them start checked. Each checked or unchecked command
 * rebuilds the full selection and sends it to UsekListView as navigation parameters.
 * ChangeListText is both the button caption and the mode flag. The _resetingFilter flag keeps the
 * filter commands quiet while ResetFilter rechecks everything. Adding a usek goes through two
 * dialogs and then the usek service.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Versioning;
using Alriren.Desktop.Business.Models;
using Alriren.Desktop.Business.Models.LokTypy;
using Alriren.Desktop.Business.Models.Skupiny;
using Alriren.Desktop.Core.BaseClases;
using Alriren.Desktop.Extensions;
using Alriren.Desktop.Services.Interfaces;
using Prism.Commands;
using Prism.Regions;
using Prism.Services.Dialogs;

namespace Alriren.Modules.Map.ViewModels
{
    [SupportedOSPlatform("windows10.0.19041.0")]
    public class UsekListControlPanelViewModel : ViewModelBase
    {
        private readonly IRegionManager _regionManager;
        private readonly ILokTypyService _lokTypyService;
        private readonly IMapper _mapper;
        private readonly ISkupinyService _skupinyService;
        private readonly IDialogService _dialogService;
        private readonly IUsekyService _usekyService;

        /// <summary>
        /// The two captions are compared by value to tell the mode: the caption names the list that
        /// is not shown. So while ChangeListText equals _changeToLokality, the usek list is the one
        /// in the region.
        /// </summary>
        private static readonly string _changeToUseky = "Zobrazit úseky";
        private static readonly string _changeToLokality = "Zobrazit lokality";

        private ObservableCollection<LokTypFilter> _lokTyps;

        /// <summary>
        /// Ids of the groups marked Automaticka. They are kept out of Groups, so the user cannot
        /// toggle them, but they are sent with every group selection. The field stays null until
        /// the groups load successfully.
        /// </summary>
        private List<uint> _automaticGroups;

        /// <summary>
        /// While this is true, all four filter commands return at once, so rechecking every item
        /// does not cause one navigation per item.
        /// </summary>
        private bool _resetingFilter = false;

        private bool _shouldShowFilters;
        public ObservableCollection<SkupinaFilter> Groups
        {
            get => _groups;
            set => SetProperty(ref _groups, value);
        }

        private ObservableCollection<SkupinaFilter> _groups;

        public bool ShouldShowFilters
        {
            get => _shouldShowFilters;
            set => SetProperty(ref _shouldShowFilters, value);
        }

        public string ChangeListText
        {
            get => _changeListText;
            set => SetProperty(ref _changeListText, value);
        }

        public ObservableCollection<LokTypFilter> LokTyps
        {
            get => _lokTyps;
            set => SetProperty(ref _lokTyps, value);
        }

        private DelegateCommand<uint?> _checkedLokTypCommand;
        private DelegateCommand<uint?> _uncheckedLokTypCommand;
        private DelegateCommand<uint?> _checkedSkupinaCommand;
        private DelegateCommand<uint?> _uncheckedSkupinaCommand;
        private DelegateCommand _changeListCommand;
        /// <summary>
        /// This initial caption means the panel starts in usek-list mode with the filters shown.
        /// </summary>
        private string _changeListText = _changeToLokality;
        private DelegateCommand _addUsekCommand;

        public DelegateCommand AddUsekCommand => _addUsekCommand ??= new DelegateCommand(ExecuteAddUsekCommand);

        public DelegateCommand<uint?> CheckedSkupinaCommand =>
            _checkedSkupinaCommand ??= new DelegateCommand<uint?>(ExecuteCheckedSkupinaCommand);
        public DelegateCommand<uint?> UncheckedSkupinaCommand =>
            _uncheckedSkupinaCommand ??= new DelegateCommand<uint?>(ExecuteUncheckedSkupinaCommand);

        public DelegateCommand<uint?> CheckedLokTypCommand =>
            _checkedLokTypCommand ??= new DelegateCommand<uint?>(ExecuteCheckedLokTypCommand);

        public DelegateCommand<uint?> UncheckedLokTypCommand =>
            _uncheckedLokTypCommand ??= new DelegateCommand<uint?>(ExecuteUncheckedLokTypCommand);

        public DelegateCommand ChangeListCommand => _changeListCommand ??= new DelegateCommand(ExecuteChangeListCommand);

        public UsekListControlPanelViewModel(IRegionManager regionManager, ILokTypyService lokTypyService, IMapper mapper, ISkupinyService skupinyService, IDialogService dialogService, IUsekyService usekyService)
        {
            _regionManager = regionManager;
            _lokTypyService = lokTypyService;
            _mapper = mapper;
            _skupinyService = skupinyService;
            _dialogService = dialogService;
            _usekyService = usekyService;
        }

        /// <summary>
        /// Both dialogs return null when they are dismissed, and that ends the flow quietly. The
        /// first dialog gets the loaded LokTyps to choose from, and its coordinates and lokTyp id
        /// feed the second dialog.
        /// </summary>
        private async void ExecuteAddUsekCommand()
        {
            var usekInfo = _dialogService.ShowInputUsekInfoDialog(LokTyps);
            if (usekInfo == null)
            {
                return;
            }

            var usekData = _dialogService.ShowCreateSectionViewDialog(usekInfo.Coordinates, usekInfo.LokTypId);
            if (usekData == null)
            {
                return;
            }

            try
            {
                // Any exception from creating the usek is turned into an error dialog. The list is
                // not renavigated here after a successful create.
                await _usekyService.CreateUsek(usekData);
            }
            catch (Exception)
            {
                _dialogService.ShowErrorMessageDialog("Úsek se nepodařilo založit.", "Založení úseku");
            }
        }

        /// <summary>
        /// Flips between the two modes. A caption matching neither constant does nothing.
        /// </summary>
        private void ExecuteChangeListCommand()
        {
            if (ChangeListText == _changeToLokality)
            {
                ChangeListText = _changeToUseky;
                ShouldShowFilters = false;
                _regionManager.RequestNavigate("ContentRegion", "LokalitaListView");
            }
            else if (ChangeListText == _changeToUseky)
            {
                ChangeListText = _changeToLokality;
                ShouldShowFilters = true;
                // The return to the usek list navigates with no filter parameters, so the filters
                // are reset to all checked to match what the list will show.
                ResetFilter();
                _regionManager.RequestNavigate("ContentRegion", "UsekListView");
            }
        }

        // Toto dělám, protože když změním někde hodnoty v filtru, pak to prostě nikam nemodifikuji. Kdybych změnil
        // pouze např. něco ve skupinách, zůstaly by tam starý náložky ve filtrování loktypů, čímž bych každý loktyp
        // musel procházet a zjišťovat, jestli tam už neexistují a přidávat je, atd. atp.
        // Možná by bylo lepší rozdělit filtry do dvou pohledů, ale to si zase udělám svět 2x větší
        private void ResetFilter()
        {
            // Either collection can be null when its load failed in OnNavigatedTo, where it is
            // retried because that method loads only null collections.
            if (Groups == null || LokTyps == null)
            {
                return; // filtry se nepodařilo načíst, načtou se při příští navigaci
            }
            _resetingFilter = true;
            foreach (var g in Groups)
            {
                g.IsChecked = true;
            }

            // Wrapping the same items in a new collection gives SetProperty a different reference,
            // so it raises the change notification and bound views read the updated IsChecked
            // values again.
            Groups = new ObservableCollection<SkupinaFilter>(Groups);

            foreach (var l in LokTyps)
            {
                l.IsChecked = true;
            }
            LokTyps = new ObservableCollection<LokTypFilter>(LokTyps);
            _resetingFilter = false;
        }

        /// <summary>
        /// Each filter collection is fetched only while it is null, so a failed fetch is swallowed
        /// and tried again on the next navigation to this view. After that the content region is
        /// navigated to match the current mode.
        /// </summary>
        public override async void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);

            if (Groups == null)
            {
                try
                {
                    var groups = await _skupinyService.GetSkupiny();
                    // For example, groups 1 (automatic), 2 and 3 give _automaticGroups = [1] and
                    // filters for 2 and 3 only.
                    _automaticGroups = groups
                        .Where(g => g.Automaticka)
                        .Select(g => g.Id)
                        .ToList();

                    var onlyNonAutomaticGroups = groups.Where(g => !g.Automaticka);
                    var skupinaFilters = _mapper.Map<IEnumerable<SkupinaFilter>>(onlyNonAutomaticGroups);
                    foreach (var skF in skupinaFilters)
                    {
                        // Every filter starts checked, which matches an unfiltered usek list.
                        skF.IsChecked = true;
                    }

                    Groups = new ObservableCollection<SkupinaFilter>(skupinaFilters);
                }
                catch
                {
                    // ignored
                }
            }

            if (LokTyps == null)
            {
                try
                {
                    var lokTypy = await _lokTypyService.GetLokTypy();
                    var lokTypFilters = _mapper.Map<IEnumerable<LokTypFilter>>(lokTypy);
                    foreach (var ltf in lokTypFilters)
                    {
                        ltf.IsChecked = true;
                    }
                    LokTyps = new ObservableCollection<LokTypFilter>(lokTypFilters);
                }
                catch
                {
                    // ignored
                }
            }


            // This navigation carries no filter parameters; it relies on the filters having just
            // been loaded or reset to all checked.
            if (ChangeListText == _changeToLokality)
            {
                _regionManager.RequestNavigate("ContentRegion", "UsekListView");
                ShouldShowFilters = true;
            }
            else
            {
                _regionManager.RequestNavigate("ContentRegion", "LokalitaListView");
                ShouldShowFilters = false;
            }
        }

        /// <summary>
        /// Collects the ids of the checked lokTyps in collection order. If none are checked, the
        /// result is an empty list rather than null.
        /// </summary>
        private List<uint> GetChosenLokTyps()
        {
            List<uint> chosenLokTypsIds = new List<uint>();
            foreach (var l in LokTyps)
            {
                if (l.IsChecked)
                {
                    chosenLokTypsIds.Add(l.Id);
                }
            }
            return chosenLokTypsIds;
        }

        /// <summary>
        /// Collects the ids of the checked non-automatic groups in the same way as
        /// GetChosenLokTyps.
        /// </summary>
        private List<uint> GetChosenGroups()
        {
            List<uint> chosenGroupsIds = new List<uint>();
            foreach (var l in Groups)
            {
                if (l.IsChecked)
                {
                    chosenGroupsIds.Add(l.Id);
                }
            }
            return chosenGroupsIds;
        }

        /// <summary>
        /// The selection is rebuilt from every IsChecked flag instead of being changed by one id.
        /// For example, checking lokTyp 5 while 2 is already checked sends [2, 5].
        /// </summary>
        private void ExecuteCheckedLokTypCommand(uint? id)
        {
            if (_resetingFilter)
            {
                return;
            }

            var chosenLokTypsIds = GetChosenLokTyps();

            // The lokTyp selection travels under the "chosenLokTypsIds" key. UsekListView reads it
            // on navigation.
            _regionManager.RequestNavigate("ContentRegion", "UsekListView", new NavigationParameters
            {
                {"chosenLokTypsIds", chosenLokTypsIds}
            });
        }

        /// <summary>
        /// Does the same work as the checked handler, because the list is rebuilt from IsChecked
        /// flags that have already been updated.
        /// </summary>
        private void ExecuteUncheckedLokTypCommand(uint? id)
        {
            if (_resetingFilter)
            {
                return;
            }

            var chosenLokTypsIds = GetChosenLokTyps();

            _regionManager.RequestNavigate("ContentRegion", "UsekListView", new NavigationParameters
            {
                {"chosenLokTypsIds", chosenLokTypsIds}
            });
        }

        /// <summary>
        /// Sends the chosen groups together with the automatic group ids under separate keys, so
        /// the list receives both sets on every change.
        /// </summary>
        private void ExecuteCheckedSkupinaCommand(uint? id)
        {
            if (_resetingFilter)
        {
            return;
        }

            var chosenGroupsIds = GetChosenGroups();

            _regionManager.RequestNavigate("ContentRegion", "UsekListView", new NavigationParameters
            {
                {"chosenGroupsIds", chosenGroupsIds},
                {"automaticGroupsIds", _automaticGroups}
            });
        }

        /// <summary>
        /// Mirrors the checked handler. Unchecking every group still navigates, with an empty
        /// "chosenGroupsIds" list.
        /// </summary>
        private void ExecuteUncheckedSkupinaCommand(uint? id)
        {
            if (_resetingFilter)
            {
                return;
            }

            var chosenGroupsIds = GetChosenGroups();

            _regionManager.RequestNavigate("ContentRegion", "UsekListView", new NavigationParameters
            {
                {"chosenGroupsIds", chosenGroupsIds},
                {"automaticGroupsIds", _automaticGroups}
            });
        }
    }
}
