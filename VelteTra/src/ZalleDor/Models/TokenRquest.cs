/*
 * Holds username, password and organisation strings for requesting a token.
 */
namespace ZalleDor.Models
{
    public class TokenRquest
    {
        public string username { get; set; }
        public string password { get; set; }
        public string organisation { get; set; }
    }
}
