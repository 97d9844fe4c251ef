/*
 * Shows a read-only list of cancelled section criteria. The caller passes them under the
 * cancellationInfos dialog parameter, and the view model copies them into an observable collection
 * when the dialog opens.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Alriren.Desktop.Business.Models.Analyzy;
using Alriren.Desktop.Core.BaseClases;
using Prism.Services.Dialogs;

namespace Alriren.Modules.Map.Dialogs.ViewModels;

/// <inheritdoc />
public class CancellationsPreviewDialogViewModel : DialogViewModelBase
{
    private ObservableCollection<CancellationInfo> _cancellationInfos;
    
    /// <summary>
    /// Zrušené kritéria úseků
    /// </summary>
    public ObservableCollection<CancellationInfo> CancellationInfos
    {
        get => _cancellationInfos;
        set => SetProperty(ref _cancellationInfos, value);
    }
    
    #region Overrides
    /// <inheritdoc />
    public override void OnDialogOpened(IDialogParameters parameters)
    {
        base.OnDialogOpened(parameters);

        var cancellationInfos = parameters.GetValue<IEnumerable<CancellationInfo>>("cancellationInfos");

        // The sequence is copied into a new collection, so later changes to the caller's sequence
        // don't reach the dialog, and a null sequence makes the constructor throw.
        CancellationInfos = new ObservableCollection<CancellationInfo>(cancellationInfos);
    }
    #endregion
}
