using System.Collections.Generic;
using System.Windows.Forms;
using RxMS.CustomControls;

namespace LoadBankUI
{
    /// <summary>
    /// Shows and hides the pages of a tab control while keeping their designed order: a page that
    /// comes back is put where it was.
    /// </summary>
    public class TabOrderHelper
    {
        readonly ColorTabControl ctc;
        readonly bool keepSelectedTab;
        readonly List<TabPage> designedOrder = new List<TabPage>();

        /// <summary>Records the current page order; keepSelectedTab keeps the selected page selected across changes.</summary>
        public TabOrderHelper(ColorTabControl ctc, bool keepSelectedTab)
        {
            this.ctc = ctc;
            this.keepSelectedTab = keepSelectedTab;
            if (ctc != null)
                foreach (TabPage tp in ctc.TabPages) designedOrder.Add(tp);
        }

        /// <summary>Shows tp (at its designed place) or hides it; nothing happens when it is already so.</summary>
        public void DecideTabState(TabPage tp, bool show)
        {
            if (ctc == null || tp == null) return;
            bool present = ctc.TabPages.Contains(tp);
            if (present == show) return;
            if (!designedOrder.Contains(tp)) designedOrder.Add(tp);
            TabPage selected = ctc.SelectedTab;

            if (show)
            {
                // Insert before the first present page that comes after tp in the designed order.
                int at = ctc.TabPages.Count;
                for (int i = designedOrder.IndexOf(tp) + 1; i < designedOrder.Count; i++)
                {
                    int idx = ctc.TabPages.IndexOf(designedOrder[i]);
                    if (idx >= 0) { at = idx; break; }
                }
                ctc.TabPages.Insert(at, tp);
            }
            else
            {
                ctc.TabPages.Remove(tp);
            }

            if (keepSelectedTab && selected != null && ctc.TabPages.Contains(selected) && ctc.SelectedTab != selected)
                ctc.SelectedTab = selected;
            // A page that takes the place of a removed selected one is selected without being shown.
            ctc.SelectedTab?.Show();
        }
    }
}
