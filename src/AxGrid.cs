/*
 * Shows a list in a read-only grid on a tab page while other threads add to it under a lock on the
 * list. A half-second timer compares the count last shown with the list's count and rebinds only
 * when they differ. Stop halts the timer on the grid's thread and then refreshes once more, so the
 * last rows appear.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Obsalin
{
    /// <summary>
    /// A read-only grid in a tab over a list that any thread may add to; a timer shows the new rows.
    /// </summary>
    public abstract class AxGrid<T>
    {
        protected readonly TabPage Page;
        protected readonly DataGridView Grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            ReadOnly = true,
            AllowUserToAddRows = false,
            RowHeadersVisible = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells
        };
        private readonly BindingSource binding = new BindingSource();
        private readonly Timer timer = new Timer { Interval = 500 };
        /// <summary>
        /// Row count at the last rebind; for example, 12 shown with 15 in the list makes the next
        /// tick rebind.
        /// </summary>
        private int shown;

        protected AxGrid(TabPage page, List<T> datas)
        {
            Page = page;
            Datas = datas;
            binding.DataSource = datas;
            Grid.DataSource = binding;
            page.Controls.Add(Grid);
            timer.Tick += (s, e) =>
            {
                if (shown != Datas.Count) RefreshBindingSource();
            };
            timer.Start();
        }

        public List<T> Datas { get; }

        public void RefreshBindingSource()
        {
            lock (Datas)
            {
                shown = Datas.Count;
                binding.ResetBindings(false);
            }
        }

        public void ClearData()
        {
            lock (Datas) Datas.Clear();
        }

        public void Stop()
        {
            Action stop = () =>
            {
                timer.Stop();
                RefreshBindingSource();
            };
            // The timer and the binding belong to the UI thread, so a call from any other thread
            // is posted there.
            if (Grid.InvokeRequired) Grid.BeginInvoke(stop); else stop();
        }
    }
}
