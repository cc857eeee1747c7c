/*
 * Pairs a user name with its token string.
 */
namespace LandeRen.API.Entities
{
    public class TokenData
    {
        public string UserName { get; set; }
        public string Token { get; set; }
    }
}
