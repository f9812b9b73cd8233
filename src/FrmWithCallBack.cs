using System;
using Sunny.UI;

namespace Obsalin
{
    /// <summary>
    /// A page that hands a value back to whoever opened it.
    /// </summary>
    public class FrmWithCallBack : UIPage
    {
        public event Action<object, string> CallBack;

        protected void RaiseCallBack(string value)
        {
            CallBack?.Invoke(this, value);
        }
    }
}
