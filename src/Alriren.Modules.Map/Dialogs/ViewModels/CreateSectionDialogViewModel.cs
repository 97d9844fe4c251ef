/*
 * Collects input for a new section on the map. The dialog parameters give a location type id and
 * the clicked coordinates, which seed CreateSectionData. InitializeCommand runs after the view
 * loads. It checks authorization, reads size limits from configuration, and loads the locations,
 * sides and assigned criteria for that type. Choosing a location loads its objects. The create
 * command stays disabled until name, location, object, length, height and a variant for every
 * criterion are set. On confirmation the form data becomes a PostUsek and is returned with an OK
 * result.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Versioning;
using Alriren.Desktop.Business.Enums;
using Alriren.Desktop.Business.Models;
using Alriren.Desktop.Business.Models.Analyzy;
using Alriren.Desktop.Business.Models.Kriteria;
using Alriren.Desktop.Business.Models.Lokality;
using Alriren.Desktop.Business.Models.Objekty;
using Alriren.Desktop.Business.Models.UsekStrany;
using Alriren.Desktop.Business.Models.Useky;
using Alriren.Desktop.Core.BaseClases;
using Alriren.Desktop.Services.Interfaces;
using Alriren.Desktop.Services.Interfaces.AuthenticationAuthorization;
using Alriren.Modules.Map.Models;
using Prism.Commands;
using Prism.Services.Dialogs;

namespace Alriren.Modules.Map.Dialogs.ViewModels;

/// <inheritdoc />
[SupportedOSPlatform("windows10.0.19041.0")]
public class CreateSectionDialogViewModel : DialogViewModelBase
{
    #region Fields
    private readonly ILokalityService _lokalitaService;
    private readonly IObjektyService _objektService;
    private readonly IUsekStranyService _usekStranyService;
    private readonly IConfigurationService _configurationService;
    private readonly ILokTypyService _lokTypyService;
    private readonly IAuthorizationService _authorizationService;

    private ObservableCollection<LokalitaModel> _lokality;
    private ObservableCollection<ObjektModel> _objekty;
    private ObservableCollection<UsekStranyModel> _stranyUseku;

    /// <summary>
    /// Location type id from the dialog parameters. It filters the locations and selects which
    /// sides and criteria are loaded, so it must be set before InitializeCommand runs.
    /// </summary>
    private uint _mapLocationTypeId;
    private CreateSectionData _createSectionData;
    private SectionConstraints _sectionConstraints;
    private bool _canCreateOfficialSection;
    #endregion
    
    #region Properties
    /// <summary>
    /// Lokality k vytvoření
    /// </summary>
    public ObservableCollection<LokalitaModel> Lokality
    {
        get => _lokality;
        set => SetProperty(ref _lokality, value);
    }

    /// <summary>
    /// Objekty k vytvoření
    /// </summary>
    public ObservableCollection<ObjektModel> Objekty
    {
        get => _objekty;
        set => SetProperty(ref _objekty, value);
    }

    /// <summary>
    /// Dostupné strany úseku
    /// </summary>
    public ObservableCollection<UsekStranyModel> StranyUseku
    {
        get => _stranyUseku;
        set => SetProperty(ref _stranyUseku, value);
    }
    
    /// <summary>
    /// Data k vytvoření úseku
    /// </summary>
    public CreateSectionData CreateSectionData
    {
        get => _createSectionData;
        set => SetProperty(ref _createSectionData, value);
    }

    /// <summary>
    /// Lze vytvořit oficiální úsek?
    /// </summary>
    public bool CanCreateOfficialSection
    {
        get => _canCreateOfficialSection;
        set => SetProperty(ref _canCreateOfficialSection, value);
    }

    /// <summary>
    /// Omezení formulářového pole
    /// </summary>
    public SectionConstraints SectionConstraints
    {
        get => _sectionConstraints;
        set => SetProperty(ref _sectionConstraints, value);
    }
    #endregion
    
    #region Commands
    private DelegateCommand _initializeCommand;
    /// <summary>
    /// Příkaz k inicializaci ViewModelu
    /// </summary>
    public DelegateCommand InitializeCommand =>
        _initializeCommand ?? (_initializeCommand = new DelegateCommand(ExecuteInitializeCommand));

    private DelegateCommand _loadObjektyCommand;
    /// <summary>
    /// Příkaz ke stažení objektů dané lokality
    /// </summary>
    public DelegateCommand LoadObjektyCommand =>
        _loadObjektyCommand ?? (_loadObjektyCommand = new DelegateCommand(ExecuteLoadObjektyCommand));

    private DelegateCommand _createUsekCommand;
    /// <summary>
    /// Příkaz k vytvoření úseku
    /// </summary>
    public DelegateCommand CreateUsekCommand =>
        _createUsekCommand ?? (_createUsekCommand = new DelegateCommand(ExecuteCreateSectionCommand, CanExecuteCreateSectionCommand)
            .ObservesProperty(() => CreateSectionData.LocationId)
            .ObservesProperty(() => CreateSectionData.ObjectId)
            .ObservesProperty(() => CreateSectionData.Name)
            .ObservesProperty(() => CreateSectionData.SideId)
            .ObservesProperty(() => CreateSectionData.Lenght)
            .ObservesProperty(() => CreateSectionData.Height));

    private DelegateCommand _assignedVariantSelectedCommand;
    /// <summary>
    /// The view calls this when a variant is picked, so the create command reflects the new
    /// selection without observing every criterion.
    /// </summary>
    public DelegateCommand AssignedVariantSelectedCommand =>
        _assignedVariantSelectedCommand ?? (_assignedVariantSelectedCommand = new DelegateCommand(() =>
            CreateUsekCommand.RaiseCanExecuteChanged()));
    #endregion

    /// <inheritdoc />
    public CreateSectionDialogViewModel(
        ILokalityService lokalitaService, 
        IObjektyService objektService, 
        IUsekStranyService usekStranyService, 
        IConfigurationService configurationService,
        ILokTypyService lokTypyService,
        IAuthorizationService authorizationService)
    {
        _lokalitaService = lokalitaService;
        _objektService = objektService;
        _usekStranyService = usekStranyService;
        _configurationService = configurationService;
        _lokTypyService = lokTypyService;
        _authorizationService = authorizationService;
        
        Title = "Založení úseku";
    }

    #region Overrides
    /// <inheritdoc />
    public override void OnDialogOpened(IDialogParameters parameters)
    {
        // Both values come from the caller. CreateSectionData is replaced here with only the
        // coordinates set, so any earlier form state is dropped.
        _mapLocationTypeId = parameters.GetValue<uint>("lokTypId");
        var location = parameters.GetValue<Coordinates>("location");
        CreateSectionData = new CreateSectionData
        {
            Lat = location.Latitude,
            Lon = location.Longitude
        };
    }
    #endregion

    #region CommandMethods
    /// <summary>
    /// Inicializace ViewModelu
    /// </summary>
    private async void ExecuteInitializeCommand()
    {
        // This is set before the first await, so the flag is already updated even if a later load
        // throws.
        CanCreateOfficialSection = _authorizationService.IsUserAuthorized(TypOpravneni.Tezar);
        var configuration = await _configurationService.GetConfiguration();
        // If configuration lacks a key or holds a non-integer value, this throws, and none of the
        // loads below run.
        SetConstraints(configuration);
        
        var mappedLokality = new ObservableCollection<LokalitaModel>();
        var fetchedLokality = await _lokalitaService.GetLokality();
        // Only locations of the dialog's type are offered. For example, with type id 3, a location
        // whose Typ.Id is 5 is skipped.
        foreach (var lokalitaModel in fetchedLokality.Where(l => l.Typ.Id == _mapLocationTypeId))
        {
            mappedLokality.Add(lokalitaModel);
        }
        Lokality = mappedLokality;
        
        var stranyUseku = await _usekStranyService.GetManyUsekStrany(_mapLocationTypeId);
        StranyUseku = new ObservableCollection<UsekStranyModel>(stranyUseku);

        // Pridelena kriteria
        var prirazenaKriteria = await _lokTypyService.GetKriteriaByLokTyp(_mapLocationTypeId);
        // A fresh list replaces any previous one. Each criterion becomes a PrirazeneKriterium
        // whose variants carry the variant id and its Odpoved text as the name, with no variant
        // selected yet.
        CreateSectionData.PrirazenaKriteria = new ObservableCollection<PrirazeneKriterium>();
        foreach (var kriterium in prirazenaKriteria)
        {
            var pk = new PrirazeneKriterium
            {
                Name = kriterium.Nazev,
                PrirazeneVarianty = new ObservableCollection<PrirazenaVarianta>()
            };
            foreach (var varianta in kriterium.Varianty)
            {
                pk.PrirazeneVarianty.Add(new PrirazenaVarianta
                {
                    Id = varianta.Id,
                    Name = varianta.Odpoved
                });
            }
            CreateSectionData.PrirazenaKriteria.Add(pk);
        }
    }

    /// <summary>
    /// Builds field limits from four required configuration entries. First throws if a key is
    /// absent, and int.Parse throws on a non-integer value such as "2.5". MaxDecimalPlaces is fixed
    /// at 3 regardless of configuration.
    /// </summary>
    private void SetConstraints(IEnumerable<Konfigurace> configuration)
    {
        SectionConstraints = new SectionConstraints
        {
            MaxDecimalPlaces = 3,
            MinHeight = int.Parse(configuration.First(c => c.Klic == "minVyskaUseku").Hodnota),
            MinLenght = int.Parse(configuration.First(c => c.Klic == "minDelkaUseku").Hodnota),
            MaxHeight = int.Parse(configuration.First(c => c.Klic == "maxVyskaUseku").Hodnota),
            MaxLenght = int.Parse(configuration.First(c => c.Klic == "maxDelkaUseku").Hodnota),
        };
    }
    
    /// <summary>
    /// Načtení objektů lokality
    /// </summary>
    private async void ExecuteLoadObjektyCommand()
    {
        // Without a selected location nothing is loaded, and the previous Objekty list stays as it
        // was.
        if (CreateSectionData.LocationId != null)
        {
            var objekty = await _objektService.GetObjekty(CreateSectionData.LocationId.Value);
            Objekty = new ObservableCollection<ObjektModel>(objekty);

            // A single object is selected automatically. With zero or several objects, ObjectId is
            // left unchanged for the user to choose.
            if (Objekty.Count == 1)
            {
                CreateSectionData.ObjectId = Objekty[0].Id;
            }
        }
    }

    /// <summary>
    /// Lze vykonat příkaz k vytvoření úseku
    /// </summary>
    /// <returns>Ano/Ne</returns>
    private bool CanExecuteCreateSectionCommand()
    {
        // Lenght and Height are only checked for emptiness here, not against SectionConstraints.
        if (CreateSectionData == null){ return false; }
        if (string.IsNullOrEmpty(CreateSectionData.Name)) { return false; }
        if (CreateSectionData.LocationId == null){ return false; }
        if (CreateSectionData.ObjectId == null || string.IsNullOrEmpty(CreateSectionData.Lenght) || string.IsNullOrEmpty(CreateSectionData.Height)) { return false; }
        // All returns true on an empty list, so a location type with no assigned criteria doesn't
        // block creation.
        return CreateSectionData.PrirazenaKriteria.All(pk => pk.SelectedVariantId != null);
    }
    
    /// <summary>
    /// Vytvoření úseku
    /// </summary>
    private void ExecuteCreateSectionCommand()
    {
        // The caller receives the built PostUsek under the postUsek key together with
        // ButtonResult.OK.
        var postUsek = PostUsek.CreatePostUsek(CreateSectionData);
        var resultDialogParams = new DialogParameters
        {
            { "postUsek", postUsek }
        };
        RaiseRequestClose(new DialogResult(ButtonResult.OK, resultDialogParams));
    }
    #endregion
}
