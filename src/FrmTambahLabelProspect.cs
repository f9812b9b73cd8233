using System.Drawing;
using System.Windows.Forms;

namespace Obsalin
{
    /// <summary>
    /// Asks for the name of a new list: OK hands the name back, Cancel the value that the caller skips.
    /// </summary>
    public class FrmTambahLabelProspect : FrmWithCallBack
    {
        private readonly TextBox TxtName = new TextBox { Dock = DockStyle.Top };

        public FrmTambahLabelProspect()
        {
            Text = "New list";
            Size = new Size(320, 130);
            var ok = new Button { Text = "OK", Dock = DockStyle.Bottom };
            var cancel = new Button { Text = "Cancel", Dock = DockStyle.Bottom };
            ok.Click += (s, e) => Finish(TxtName.Text);
            cancel.Click += (s, e) => Finish("베");
            Controls.AddRange(new Control[] { TxtName, cancel, ok });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private void Finish(string value)
        {
            Close();
            RaiseCallBack(value);
        }
    }
}
