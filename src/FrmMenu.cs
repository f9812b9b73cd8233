using System.Windows.Forms;

namespace Obsalin
{
    /// <summary>
    /// The host window that holds the tool page; the tool reports its account and count here.
    /// </summary>
    public class FrmMenu : Form
    {
        public void ModeScrape(Account account, string count)
        {
            Text = $"{account.Code} - {count}";
        }
    }
}
