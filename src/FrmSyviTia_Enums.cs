using Microsoft.Web.WebView2.WinForms;
using Obsalin.Shared;
using Newtonsoft.Json;
using System.Windows.Forms;

namespace Obsalin
{
    public partial class FrmSyviTia : FrmWithCallBack { }
}
