namespace Alriren.Desktop.Business.Enums
{
    /// <summary>
    /// Stav uzamčení vyhodnocení (API jej přenáší jako číslo)
    /// </summary>
    public enum Uzamceno
    {
        /// <summary>
        /// Keep these numbers fixed; Odemceno 0 is also the default value.
        /// </summary>
        Odemceno = 0,
        Needitovatelne = 1,
        ReadOnly = 2
    }
}
