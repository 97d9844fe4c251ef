/*
 * Plain holder of a user's id, name, email and Parametry string, with no token fields.
 */
namespace Alriren.Desktop.Business.Models
{
    public class AuthenticatedUser
    {
        public uint Id { get; set; }
        public string? UserName { get; set; }
        public string? Email { get; set; }
        public string? Parametry { get; set; }
    }
}
