/*
 * Shows one button for each option in a top-down flow panel. A click closes the page and then
 * raises OnFinished with that option's name and value, so listeners get the choice after the page
 * has closed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
    /// <summary>
    /// The tool's other options, one button each; the chosen option's name and value go to OnFinished.
    /// </summary>
    public class FrmScrapeOption : UIPage
    {
        public event EventHandler<BaseDialogEventArgs> OnFinished;

        public FrmScrapeOption(string accountId)
        {
            Text = $"Other options ({accountId})";
            Size = new Size(260, 210);
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            foreach (var (name, value) in new[] { ("Reset tool settings", "RESET"), ("Clear browser cache", "քսհ"), ("Save cookies", "ֆսբ"), ("Load cookies", "ֆսփ") })
            {
                var button = new Button { Text = name, Width = 220 };
                button.Click += (s, e) =>
                {
                    // Each handler captures its own name and value from the loop's deconstructed
                    // pair.
                    Close();
                    OnFinished?.Invoke(this, new BaseDialogEventArgs { Name = name, Value = value });
                };
                panel.Controls.Add(button);
            }
            Controls.Add(panel);
        }
    }
}
