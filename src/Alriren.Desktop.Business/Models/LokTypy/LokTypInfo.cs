/*
 * Plain data holder for a LokTyp summary, with its Barva kept as an unsigned integer.
 */
namespace Alriren.Desktop.Business.Models.LokTypy;

public class LokTypInfo
{
    #region Properties

    public uint Id { get; set; }

    public string Nazev { get; set; } = null!;

    public uint Barva { get; set; }

    #endregion
}
