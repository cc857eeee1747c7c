/*
 * Three account tiers; with no explicit values, Free is 0, Pro 1, Admin 2.
 */
namespace LandeRen.API.Entities
{
    public enum AccountType
    {
        Free, Pro, Admin
    }
}
