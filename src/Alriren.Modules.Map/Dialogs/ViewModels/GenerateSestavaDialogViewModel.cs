/*
 * Produces a PDF report for one evaluation and lets the user open it or save it. The evaluation id
 * arrives in the dialog parameters. Whichever command runs first builds the report and keeps it in
 * _sestava, so opening and then saving reuse the same bytes. GenerateSestava asks the evaluation
 * service for HTML parts, converts each part to a PDF with SelectPdf, and appends them into one
 * document. It returns that document's bytes, or null after reporting an error through
 * InformationText.
 */
using Alriren.Desktop.Core.BaseClases;
using Alriren.Desktop.Services.Interfaces;
using Alriren.Modules.Map.Logic;
using Prism.Commands;
using Prism.Services.Dialogs;
using SelectPdf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mime;
using System.Threading.Tasks;
using Alriren.Desktop.Extensions;

namespace Alriren.Modules.Map.Dialogs.ViewModels;

/// <inheritdoc />
internal class GenerateSestavaDialogViewModel : DialogViewModelBase
{
    #region Fields
    private uint _vyhodnoceniId;
    /// <summary>
    /// Cached report bytes. Null means the report is not generated yet or the last attempt failed.
    /// It is cleared on every dialog opening so a new id never shows an older report.
    /// </summary>
    private byte[] _sestava;
   
    private readonly IVyhodnoceniService _vyhodnoceniService;
    #endregion

    #region Commands
    private DelegateCommand _openSestavaCommand;
    /// <summary>
    /// Příkaz k otevření sestavy
    /// </summary>
    public DelegateCommand OpenSestavaCommand =>
        _openSestavaCommand ?? (_openSestavaCommand = new DelegateCommand(ExecuteOpenSestavaCommand));

    private DelegateCommand _saveSestavaCommand;
    /// <summary>
    /// Příkaz k uložení sestavy
    /// </summary>
    public DelegateCommand SaveSestavaCommand =>
        _saveSestavaCommand ?? (_saveSestavaCommand = new DelegateCommand(ExecuteSaveSestavaCommand));
    #endregion
    #region Properties

    private string _informationText;

    /// <summary>
    /// Informační text o sestavě
    /// </summary>
    public string InformationText
    {
        get => _informationText;
        set => SetProperty(ref _informationText, value);
    }

    /// <summary>
    /// Id vyhodnocení
    /// </summary>
    public uint VyhodnoceniId
    {
        get => _vyhodnoceniId;
        set => SetProperty(ref _vyhodnoceniId, value);
    }
    #endregion

    /// <inheritdoc />
    public GenerateSestavaDialogViewModel(IVyhodnoceniService vyhodnoceniService)
    {
        _vyhodnoceniService = vyhodnoceniService;
    }

    /// <inheritdoc />
    public override void OnDialogOpened(IDialogParameters parameters)
    {
        base.OnDialogOpened(parameters);

        VyhodnoceniId = parameters.GetValue<uint>("vyhodnoceniId");
        _sestava = null;
    }
    
    /// <summary>
    /// Metoda, která uloží sestavu
    /// </summary>
    private async void ExecuteSaveSestavaCommand()
    {
        if (_sestava == null)
        {
            _sestava = await GenerateSestava();
        }
        // GenerateSestava returns null on failure and the cache stays empty, so the command stops
        // here and the next click tries again.
        if (_sestava == null)
        {
            return;
        }

        // For evaluation id 42 the suggested name is VystupniSestava42.pdf. Cancelling leaves no
        // file written and keeps the message set during generation.
        var saveFileDialog = new Microsoft.Win32.SaveFileDialog()
       {
           AddExtension = true,
           FileName = $"VystupniSestava{VyhodnoceniId}.pdf",
           DefaultExt = "pdf",
           Filter = "Soubory PDF (*.pdf)|*.pdf"
       };
       if (saveFileDialog.ShowDialog() == true)
       {
           try
           {
               File.WriteAllBytes(saveFileDialog.FileName, _sestava);
               InformationText = "Sestava uložena.";
           }
           catch
           {
               // Any write exception is reported as a permission problem, while still stating that
               // generation itself succeeded.
               InformationText = "Sestava úspěšně vytvořena.\n" +
                                 "Sestavu nelze uložit. Prosím, zkontrolujte své oprávnění.";
           }
       }
    }

    /// <summary>
    /// Metoda, která otevře sestavu
    /// </summary>
    private async void ExecuteOpenSestavaCommand()
    {
        if (_sestava == null)
        {
            _sestava = await GenerateSestava();
        }
        if (_sestava == null)
        {
            return;
        }

        try
        {
            Helper.ShowPdf(_sestava);
        }
        catch
        {
            // Only a failure to display is caught here. The cached bytes stay, so saving still
            // works afterwards.
            InformationText = "Sestava úspěšně vytvořena.\n" +
                              "Sestavu nelze otevřít. Zkuste ji uložit a otevřít ručně.";
        }
    }

    /// <summary>
    /// Metoda, která vytvoří sestavu
    /// </summary>
    /// <returns>vytvořená sestava</returns>
    private async Task<byte[]> GenerateSestava()
    {
        try
        {
            InformationText = "Vytvářím sestavu...";
            // Each returned string is one HTML part, and the parts appear in the PDF in the order
            // the service returns them.
            var sestavaParts = await _vyhodnoceniService.GenerateSestavu(VyhodnoceniId);
            var htmlToPdf = new HtmlToPdf();
        
            // create a new pdf document converting an html string
            var doc = new PdfDocument();

            var htmls = new List<PdfDocument>();

            foreach (var html in sestavaParts)
                htmls.Add(htmlToPdf.ConvertHtmlString(html));

            foreach (var pdfDocument in htmls)
                doc.Append(pdfDocument);
        
            // save pdf document
            var sestava = doc.Save();

            // The part documents are closed only after the merged document has been saved, so
            // their appended pages remain available while doc.Save runs.
            foreach (var pdfDocument in htmls)
                pdfDocument.Close();
        
            // close pdf document
            doc.Close();
            InformationText = "Sestava úspěšně vytvořena.";
            return sestava;
        }
        catch (Exception)
        {
            
            // A failure in the service call or in the conversion is reported here instead of
            // thrown, and callers receive null.
            InformationText = "Nastala chyba při vytváření sestavy.";
            return null;
        }
    }
}
