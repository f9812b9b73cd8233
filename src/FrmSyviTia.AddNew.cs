/*
 * Runs the add-new routine from a button click by marshalling the call onto the UI thread with
 * Invoke; errors from the click handler and from the routine are each written through AddLog.
 */
using System;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;
using Obsalin;
using Microsoft.Web.WebView2.WinForms;
using AngleSharp.Common;
using System.Net.NetworkInformation;
using System.Windows.Forms.VisualStyles;

using AngleSharp.Dom;

using Newtonsoft.Json;

using WebView2.DevTools.Dom;
using System.Reflection.Emit;

using Mapster;

namespace Obsalin
{ 
    public partial class FrmSyviTia : FrmWithCallBack
    {
        async void chaytudong_Click(object sender, EventArgs e)
        {
            try
            {
                // Invoke runs the lambda on the UI thread, and this catch sees failures from
                // Invoke itself, while AddNew catches and logs its own.
                Invoke(new Action(async () =>
                {
                    AddNew();
                }));
            }
            catch (Exception ex)
            {
                AddLog(Module1.SERT("⡍⡬⡀⡰⡭⡵⡱⡧⡰⡐⡧⡣⡦⡻⠢⠸⠢", 1561602050) + ex.Message, "Error", true);
            }
        }

        async void AddNew()
        {
            // Step goes into the error log text to show how far the routine got before a failure.
            int Step = 0;
            try
            {
                Invoke(new Action(async () =>
                {
                }));
            }
            catch (Exception ex)
            {
                AddLog(string.Format("Lấy trạng thái tin (step = {0}) - {1}", Step, ex.Message), Module1.SERT("୷ୀୀଢ଼ୀ", 589105970), true);
            }
        }
    }
}
