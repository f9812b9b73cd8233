/*
 * Holds an account's identifier and the code that FrmMenu puts in its title.
 */
namespace Obsalin
{
    public class Account
    {
        public string Id { get; set; }
        public string Code { get; set; }
    }
}
