using AutoMapper;

using Alriren.Desktop.Business.Enums;
using Alriren.Desktop.Business.Models.Vyhodnoceni;
using Alriren.Desktop.Core.BaseClases;
using Alriren.Desktop.CustomControls.CustomEventArgs;
using Alriren.Desktop.Extensions;
using Alriren.Desktop.Services.Interfaces;
using Alriren.Desktop.Validation;
using Alriren.Modules.Map.Events;
using Alriren.Modules.Map.Events.EventArgs;

using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Runtime.Versioning;
using Microsoft.Win32;

namespace Alriren.Modules.Map.ViewModels;

/// <summary>
/// Setup page of one evaluation: its description and four photo slots. Every change goes to the
/// server at once, and photo changes are followed by a PhotosChangedEvent.
/// </summary>
[SupportedOSPlatform("windows10.0.19041.0")]
public class VyhodnoceniSetupViewModel : ViewModelBase
{
    #region Properties

    public string Popis
    {
        get => _popis;
        set => SetProperty(ref _popis, value);
    }

    public ObservableCollection<ImageInfo> ImageInfo
    {
        get => _imageInfo;
        set => SetProperty(ref _imageInfo, value);
    }

    public DelegateCommand<ImageInfo> DeleteFotoCommand
    {
        get => _deleteFotoCommand ?? (_deleteFotoCommand = new DelegateCommand<ImageInfo>(ExecuteDeleteFotoCommand));
    }

    public DelegateCommand AddFotosCommand
    {
        get => _addFotosCommand ?? (_addFotosCommand = new DelegateCommand(ExecuteAddFotosCommand));
    }

    public DelegateCommand OrderChangedCommand
    {
        get => _orderChangedCommand ?? (_orderChangedCommand = new DelegateCommand(ExecuteOrderChangedCommand));
    }

    public DelegateCommand<ImageChangedEventArgs> ImageChangedCommand
    {
        get => _imageChangedCommand ?? (_imageChangedCommand = new DelegateCommand<ImageChangedEventArgs>(ExecuteImageChangedCommand));
    }

    public DelegateCommand PopisLostFocusCommand
    {
        get => _popisLostFocusCommand ?? (_popisLostFocusCommand = new DelegateCommand(ExecutePopisLostFocusCommand));
    }

    #endregion

    #region Constructor

    public VyhodnoceniSetupViewModel(
        IVyhodnoceniService vyhodnoceniService,
        IDownloadService downloadService,
        IDialogService dialogService,
        IMapper mapper,
        IEventAggregator ea)
    {
        _vyhodnoceniService = vyhodnoceniService;
        _downloadService = downloadService;
        _dialogService = dialogService;
        _mapper = mapper;
        _ea = ea;
    }

    #endregion

    #region Methods

    #region Private methods

    /// <summary>
    /// Resets and reloads only when shouldInitialize is true. Without it the page keeps its current
    /// description and slots.
    /// </summary>
    public override async void OnNavigatedTo(NavigationContext navigationContext)
    {
        base.OnNavigatedTo(navigationContext);
        var shouldInitialize = navigationContext.Parameters.GetValue<bool>("shouldInitialize");

        if (shouldInitialize)
        {
            // Both are cleared before the await because Initialize appends slots to the current
            // collection and would otherwise add four more.
            Popis = string.Empty;
            ImageInfo = new ObservableCollection<ImageInfo>();
            await Initialize(navigationContext.Parameters.GetValue<VyhodnoceniInfo>("vyhodnoceniInfo"));
        }
    }

    /// <summary>
    /// Compares with the description as loaded in Initialize, which is not updated after a save. A
    /// repeated focus loss with the same edited text sends it again.
    /// </summary>
    private async void ExecutePopisLostFocusCommand()
    {
        if (Popis != _vyhodnoceniInfo.Popis)
        {
            try
            {
                await _vyhodnoceniService.UpdateVyhodnoceni(_vyhodnoceniInfo.Id, new VyhodnoceniPut { Popis = Popis });
            }
            catch (Exception)
            {
                _dialogService.ShowErrorMessageDialog("Nelze uložit popis");
            }
        }
    }

    /// <summary>
    /// Builds exactly four slots with Order 1 to 4: the first four server photos by Poradi, then
    /// empty slots. If the photo list cannot be loaded, the collection stays empty and no count is
    /// published.
    /// </summary>
    private async Task Initialize(VyhodnoceniInfo vyhodnoceniInfo)
    {
        _vyhodnoceniInfo = vyhodnoceniInfo;
        Popis = _vyhodnoceniInfo.Popis;

        List<VyhodnoceniFoto> fotoInfo;

        try
        {
            fotoInfo = (List<VyhodnoceniFoto>)await _vyhodnoceniService.GetFotoInfo(vyhodnoceniInfo.Id);

            // This is the server's total, which can exceed the four slots shown. Later updates
            // count only slots that hold an Id.
            _ea.GetEvent<PhotosChangedEvent>().Publish(new PhotosChangedEventArgs { PhotosCount = fotoInfo.Count });
        }
        catch (Exception)
        {
            return;
        }

        // Sorted so that slot i holds the photo at position i + 1. Photos past the fourth are not
        // shown.
        fotoInfo = fotoInfo.OrderBy(f => f.Poradi).ToList();

        for (int i = 0; i < 4; i++)
        {
            byte[] fotoData = null;
            uint? id = null;
            int order = i + 1;

            if (fotoInfo.Count > i)
            {
                // A failed thumbnail download leaves ImageData null but keeps the Id. The slot
                // then counts as empty when adding photos, yet still as uploaded for the count and
                // for deletion.
                fotoData = await DownloadFotoAsync(fotoInfo[i].FotoId);
                id = fotoInfo[i].FotoId;
            }

            ImageInfo.Add(new ImageInfo { Id = id, ImageData = fotoData, Order = order });
        }
    }

    /// <summary>
    /// Sends all slots, empty ones included, in the collection's current order.
    /// </summary>
    private async void ExecuteOrderChangedCommand()
    {
        try
        {
            await _vyhodnoceniService.ChangeFotoOrder(_vyhodnoceniInfo.Id, _mapper.Map<IEnumerable<VyhodnoceniFoto>>(ImageInfo));
        }
        catch
        {
            _dialogService.ShowErrorMessageDialog("Nelze uložit pořadí fotografií");
        }
    }

    /// <summary>
    /// The old photo is deleted before the new bytes are uploaded. If that delete fails, its dialog
    /// shows and the upload still goes ahead. The slot object from the event gets the new Id in
    /// place.
    /// </summary>
    private async void ExecuteImageChangedCommand(ImageChangedEventArgs e)
    {
        if (e.ChangedImage.Id.HasValue)
        {
            await DeleteFoto(e.ChangedImage.Id.Value);
        }

        try
        {
            VyhodnoceniUploadFotoResponse response = await _vyhodnoceniService.UploadFoto(_vyhodnoceniInfo.Id, e.ChangedImage.ImageData);
            e.ChangedImage.Id = response.Id;

            PublishPhotosCount();
        }
        catch (Exception)
        {
            // After a failed upload the slot becomes empty with the same Order, since its old
            // photo may already be deleted.
            var indexOfImage = ImageInfo.IndexOf(e.ChangedImage);
            ImageInfo[indexOfImage] = new Desktop.Business.Models.Vyhodnoceni.ImageInfo { Order = e.ChangedImage.Order };
            PublishPhotosCount();

            _dialogService.ShowErrorMessageDialog("Nelze nahrát fotografii");
        }
    }

    /// <summary>
    /// Puts the picked files into the slots, at most one file per slot. If the empty slots are
    /// enough for all files, or every slot is empty, only empty slots are filled. Otherwise, after
    /// confirmation, slots are overwritten from index Count minus the file count, with empty slots
    /// before that index taken first.
    /// </summary>
    private async void ExecuteAddFotosCommand()
    {
        OpenFileDialog openFileDialog = new OpenFileDialog
        {
            Filter = "Fotografie|*.jpg;*jpeg|Všechny soubory|*.*",
            Multiselect = true
        };


        // ShowDialog returns bool?, so both false and null mean the dialog was cancelled.
        if (true != openFileDialog.ShowDialog())
        {
            return;
        }

        // pocet fotek, kterc je mozno pred za sebou nahrat bez toho aniz by byly vystrideny fotky, ktere jiz byly nahrany
        var countOfEmptyImages = ImageInfo.Count(l => l.ImageData == null);

        int currentImageIndex = 0;
        bool shouldFillOnlyEmptySpaces = false;

        if (countOfEmptyImages >= openFileDialog.FileNames.Length || countOfEmptyImages == ImageInfo.Count)
        {
            shouldFillOnlyEmptySpaces = true;
        }
        else
        {
            // Example: 4 slots, 1 empty and 3 files start at 1. With more files than slots the
            // start is clamped to 0, and the loop stops after Count files.
            currentImageIndex = ImageInfo.Count - openFileDialog.FileNames.Length;

            if (currentImageIndex < 0)
            {
                currentImageIndex = 0;
            }

            string message = $"Nahráním více fotografií než zbývajících volných pozic, budou již nahrané fotografie přepsány. Chcete pokračovat?";

            if (!_dialogService.ShowModalConfirmationDialog(message))
            {
                return;
            }
        }

        for (int i = 0; i < openFileDialog.FileNames.Length; i++)
        {
            // The counter includes skipped files, so an unreadable or invalid file still uses one
            // of the Count tries.
            if (i >= ImageInfo.Count)
            {
                break;
            }

            var bytes = ReadFile(openFileDialog.FileNames[i]);

            // Files that cannot be read or fail validation are skipped without a message and take
            // no slot.
            if (bytes != null && ValidationHelper.IsFotoValid(bytes))
            {
                var index = shouldFillOnlyEmptySpaces ? ImageInfo.IndexOf(ImageInfo.First(m => m.ImageData == null)) : GetFotoIndex(ref currentImageIndex); // nejdrive zacinat na prvnich neobsazenych nebo pokud nulove aniz by bylo nutne prepsat jiz jiz nahrane fotky

                // fotografie, kterou nelze smazat, zůstane na své pozici
                if (ImageInfo[index].Id.HasValue && !await DeleteFoto(ImageInfo[index].Id.Value))
                {
                    continue;
                }

                try
                {
                    var response = await _vyhodnoceniService.UploadFoto(_vyhodnoceniInfo.Id, bytes);
                    // Replacing the item, rather than changing it, raises the collection's Replace
                    // notification. Order stays index + 1.
                    ImageInfo[index] = new Desktop.Business.Models.Vyhodnoceni.ImageInfo { Id = response.Id, Order = index + 1, ImageData = bytes };

                    PublishPhotosCount();
                }
                catch
                {
                    // The slot is left empty because its old photo was already deleted above.
                    ImageInfo[index] = new Desktop.Business.Models.Vyhodnoceni.ImageInfo { Order = index + 1 };
                    PublishPhotosCount();

                    _dialogService.ShowErrorMessageDialog("Nelze nahrát fotografii");
                }

            }
        }
    }

    /// <summary>
    /// Returns the next slot to overwrite and advances currentImageIndex by one on each call. An
    /// empty slot before currentImageIndex is chosen first; otherwise currentImageIndex itself is
    /// used. Starting at 1 with slot 0 empty, the calls give 0, 2, 3.
    /// </summary>
    private int GetFotoIndex(ref int currentImageIndex)
    {
        var empty = ImageInfo.FirstOrDefault(i => i.ImageData == null);

        if (empty != null)
        {
            var index = ImageInfo.IndexOf(empty);

            if (index < currentImageIndex)
            {
                currentImageIndex++;
                return index;
            }
        }

        return currentImageIndex++;
    }

    /// <summary>
    /// Any failure gives null. The caller still keeps the slot's Id.
    /// </summary>
    private async Task<byte[]> DownloadFotoAsync(uint fotoId)
    {
        try
        {
            return await _downloadService.DownloadFile(fotoId, FileType.Thumbnail);
        }
        catch (Exception)
        {
        }

        return null;
    }

    /// <summary>
    /// Any read failure gives null, and the caller skips that file.
    /// </summary>
    private byte[] ReadFile(string path)
    {
        try
        {
            return File.ReadAllBytes(path);
        }
        catch (Exception)
        {
        }

        return null;
    }

    /// <summary>
    /// The slot is emptied before the server call, and the original object is put back if the
    /// delete fails. A slot without an Id is only cleared, with no server call and no count
    /// published.
    /// </summary>
    private async void ExecuteDeleteFotoCommand(ImageInfo imageInfo)
    {
        var indexOfImage = ImageInfo.IndexOf(imageInfo);
        ImageInfo[indexOfImage] = new Desktop.Business.Models.Vyhodnoceni.ImageInfo { Order = ImageInfo[indexOfImage].Order };

        if (imageInfo.Id.HasValue)
        {
            if (!await DeleteFoto(imageInfo.Id.Value))
            {
                ImageInfo[indexOfImage] = imageInfo;
                return;
            }
            PublishPhotosCount();
        }
    }

    /// <summary>
    /// Shows its own error dialog, so callers use the result only to decide whether to go on.
    /// </summary>
    private async Task<bool> DeleteFoto(uint fotoId)
    {
        try
        {
            await _vyhodnoceniService.DeleteFoto(_vyhodnoceniInfo.Id, fotoId);
            return true;
        }
        catch (Exception)
        {
            _dialogService.ShowErrorMessageDialog("Nelze smazat fotografii");
        }

        return false;
    }

    /// <summary>
    /// Counts slots holding a server Id, whether or not their thumbnail loaded.
    /// </summary>
    private void PublishPhotosCount()
    {
        _ea.GetEvent<PhotosChangedEvent>().Publish(new PhotosChangedEventArgs { PhotosCount = ImageInfo.Count(i => i.Id.HasValue) });
    }

    #endregion

    #endregion

    #region Fields

    private string _popis;
    private ObservableCollection<ImageInfo> _imageInfo = new ObservableCollection<ImageInfo>();
    private VyhodnoceniInfo _vyhodnoceniInfo;
    private readonly IVyhodnoceniService _vyhodnoceniService;
    private readonly IDownloadService _downloadService;
    private readonly IDialogService _dialogService;
    private readonly IMapper _mapper;
    private readonly IEventAggregator _ea;
    private DelegateCommand<ImageInfo> _deleteFotoCommand;
    private DelegateCommand _addFotosCommand;
    private DelegateCommand _orderChangedCommand;
    private DelegateCommand<ImageChangedEventArgs> _imageChangedCommand;
    private DelegateCommand _popisLostFocusCommand;

    #endregion
}
