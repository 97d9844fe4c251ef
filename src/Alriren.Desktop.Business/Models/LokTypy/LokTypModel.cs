/*
 * Immutable LokTyp record whose init-only properties and record value equality make two instances
 * with equal values compare equal.
 */
namespace Alriren.Desktop.Business.Models.LokTypy;

public record LokTypModel
{
    #region Properties

    public uint Id { get; init; }

    public uint Poradi { get; init; }

    public uint Barva { get; init; }

    public bool UsekMaStaniceni { get; init; }

    public string Nazev { get; init; } = null!;

    public string? Popis { get; init; }

    #endregion
}
