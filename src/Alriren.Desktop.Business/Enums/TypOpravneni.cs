namespace Alriren.Desktop.Business.Enums
{
    /// <summary>
    /// Oprávnění uživatele (claim "Opravneni" v přístupovém tokenu)
    /// </summary>
    public enum TypOpravneni
    {
        /// <summary>
        /// Values start at 1, so the default value 0 matches no member.
        /// </summary>
        Tezar = 1,
        Trvaly = 2
    }
}
