/*
 * Exercises rules that need no server: query building, turning dialog input into a PostUsek, the
 * create command's enabling, criterion cancellation and answer completeness, registration
 * validation and the photo check. Each test builds fresh inputs through the factories here.
 */
using Alriren.Desktop.Business.Models.Analyzy;
using Alriren.Desktop.Business.Models.RusiKriteriaVarianty;
using Alriren.Desktop.Business.Models.Useky;
using Alriren.Desktop.Business.QueryModels.Useky;
using Alriren.Desktop.Services.Helpers;
using Alriren.Desktop.Validation;
using Alriren.Desktop.Validation.Models;
using Alriren.Modules.Map.Dialogs.ViewModels;
using Alriren.Modules.Map.Logic;
using System.Collections.ObjectModel;

namespace Alriren.Desktop.Tests;

public class RulesTests
{
    [Fact]
    public void CreateQuery_LeavesOutNullsAndExpandsArrays()
    {
        // Null properties are dropped and each array element becomes its own pair, so { 1, 3 }
        // gives LokTypId twice; an empty query gives an empty string, not a lone question mark.
        var query = ServiceHelper.CreateQuery(new UsekyGetManyQuery { LokTypId = new uint[] { 1, 3 }, ObjektId = 7 });

        Assert.Equal("?LokTypId=1&LokTypId=3&ObjektId=7", query);
        Assert.Equal("", ServiceHelper.CreateQuery(new UsekyGetManyQuery()));
    }

    /// <summary>
    /// Gives height and length as text and stationing as nullable text, with two assigned criteria
    /// choosing variants 11 and 22.
    /// </summary>
    private static CreateSectionData SectionData(string? from, string? to) => new()
    {
        LocationId = 1, ObjectId = 2, SideId = 3, Name = "Úsek", Description = "popis", Height = "5", Lenght = "40",
        StationingFrom = from, StationingTo = to, Lon = 15.5, Lat = 49.8,
        PrirazenaKriteria = new ObservableCollection<PrirazeneKriterium>
        {
            new() { SelectedVariantId = 11 },
            new() { SelectedVariantId = 22 }
        }
    };

    [Fact]
    public void CreatePostUsek_CopiesMissingEndSwapsReversedRangeAndCollectsVariants()
    {
        // With only the end given, the start copies it: null and 12.5 become 12.5 to 12.5.
        var single = PostUsek.CreatePostUsek(SectionData(null, "12.5"));
        Assert.Equal((12.5, 12.5), (single.StaniceniOd!.Value, single.StaniceniDo!.Value));

        // A backwards range is swapped, so 20 to 10 is stored as 10 to 20; the height and length
        // text become unsigned numbers.
        var reversed = PostUsek.CreatePostUsek(SectionData("20", "10"));
        Assert.Equal((10d, 20d), (reversed.StaniceniOd!.Value, reversed.StaniceniDo!.Value));
        Assert.Equal(new uint[] { 11, 22 }, reversed.VybraneVarianty);
        Assert.Equal((5u, 40u, 2u), (reversed.Vyska, reversed.Delka, reversed.ObjektId));

        var none = PostUsek.CreatePostUsek(SectionData(null, null));
        Assert.Null(none.StaniceniOd);
    }

    [Fact]
    public void CreateSectionDialog_EnablesCreateWhenLengthOrHeightIsTypedLast()
    {
        var dialog = new CreateSectionDialogViewModel(null!, null!, null!, null!, null!, null!) { CreateSectionData = SectionData(null, null) };
        // Both fields are cleared before the handler is attached, so counting starts at zero with
        // the command off.
        dialog.CreateSectionData.Lenght = dialog.CreateSectionData.Height = null!;
        var command = dialog.CreateUsekCommand;
        var raised = 0;
        command.CanExecuteChanged += (_, _) => raised++;

        // Each edit of either field raises CanExecuteChanged once; the command turns on only when
        // both are filled, whichever comes last.
        dialog.CreateSectionData.Lenght = "40";
        Assert.Equal((1, false), (raised, command.CanExecute()));
        dialog.CreateSectionData.Height = "5";
        Assert.Equal((2, true), (raised, command.CanExecute()));
    }

    private static AnalysisKriteriumInfo Kriterium(uint id, params uint[] variants) => new()
    {
        Id = id, Name = $"K{id}", CancelledBy = new List<CancellationInfo>(),
        VariantInfos = new(variants.Select(v => new AnalysisVariantaInfo { Id = v, CancelledBy = new List<CancellationInfo>() }))
    };

    /// <summary>
    /// Cancels criterion 2 outright but only variant 31 of criterion 3.
    /// </summary>
    private static readonly RusiKriteriaVariantyModel CancelsK2AndVariant31 = new()
    {
        RusiKriteria = new uint[] { 2 },
        RusiVarianty = new[] { new RusiVariantuModel { KriteriumId = 3, VariantaId = 31 } }
    };

    [Fact]
    public void ProcessCancelations_MarksCancelledCriteriaAndVariants()
    {
        var kriteria = new List<AnalysisKriteriumInfo> { Kriterium(1, 10), Kriterium(2, 20), Kriterium(3, 30, 31) };

        // The names passed in are recorded on each cancelled item: criterion 2 gets one
        // CancelledBy entry naming K1 and V10.
        kriteria.ProcessCancelations("K1", "V10", CancelsK2AndVariant31);

        Assert.True(kriteria[1].IsCanceled);
        Assert.Equal(("K1", "V10"), (kriteria[1].CancelledBy.Single().KriteriumName, kriteria[1].CancelledBy.Single().VariantaName));
        Assert.False(kriteria[2].IsCanceled);
        Assert.True(kriteria[2].VariantInfos[1].IsCanceled);
        Assert.False(kriteria[2].VariantInfos[0].IsCanceled);
    }

    [Fact]
    public void ChangedAnswer_WithdrawsItsCancellations_AndAnsweredIgnoresCancelledAndPermanent()
    {
        var permanent = Kriterium(4, 40);
        permanent.IsAnswerPermanent = true;
        // Criterion 4 is permanent and never answered, yet completeness holds below, so permanent
        // criteria are skipped.
        var kriteria = new List<AnalysisKriteriumInfo> { Kriterium(1, 10), Kriterium(2, 20), Kriterium(3, 30, 31), permanent };
        kriteria[0].VariantInfos[0].IsSelected = true;
        kriteria.ProcessCancelations("K1", "V10", CancelsK2AndVariant31);

        // Cancelled criterion 2 needs no answer; criterion 3 counts only through a variant that is
        // not cancelled, so choosing 31 fails and choosing 30 passes.
        kriteria[2].VariantInfos[1].IsSelected = true;
        Assert.False(kriteria.AreAllAnswered());
        kriteria[2].VariantInfos[1].IsSelected = false;
        kriteria[2].VariantInfos[0].IsSelected = true;
        Assert.True(kriteria.AreAllAnswered());

        // Withdrawing by the cancelling criterion's name lifts both cancellations, leaving
        // criterion 2 unanswered.
        kriteria.WithdrawCancelations("K1");
        Assert.False(kriteria[1].IsCanceled);
        Assert.False(kriteria[2].VariantInfos[1].IsCanceled);
        Assert.False(kriteria.AreAllAnswered());
    }

    [Fact]
    public void UserRegistrationModel_ReportsEachBrokenRule()
    {
        var model = new UserRegistrationModel();
        Assert.True(model.HasErrors);

        model.FirstName = "Jan";
        model.LastName = "Novák";
        // An address without an at sign, a six-character password and a mismatched confirmation
        // each draw exactly one error; the first name draws none.
        model.Email = "jan.novak";
        model.Password = "kratke";
        model.ConfirmPassword = "jine";
        Assert.Empty(model.GetErrors(nameof(model.FirstName)));
        Assert.Single(model.GetErrors(nameof(model.Email)));
        Assert.Single(model.GetErrors(nameof(model.Password)));
        Assert.Single(model.GetErrors(nameof(model.ConfirmPassword)));

        model.Email = "jan@example.cz";
        model.Password = "dostatecne";
        model.ConfirmPassword = "dostatecne";
        Assert.False(model.HasErrors);
    }

    [Fact]
    public void IsFotoValid_AcceptsOnlyJpegWithinLimit()
    {
        Assert.True(ValidationHelper.IsFotoValid(new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 0 }));
        Assert.False(ValidationHelper.IsFotoValid(new byte[] { 0x89, 0x50, 0x4E, 0x47 }));
        // One byte over MaxFotoSize fails despite the accepted leading bytes, so size is checked
        // apart from the header.
        var tooLarge = new byte[ValidationHelper.MaxFotoSize + 1];
        tooLarge[0] = 0xFF; tooLarge[1] = 0xD8; tooLarge[2] = 0xFF;
        Assert.False(ValidationHelper.IsFotoValid(tooLarge));
    }
}
