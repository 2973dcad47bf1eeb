using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace RxMS.CustomControls
{
    /// <summary>A tab control that paints its tab headers in its own colours, with an optional colour per tab.</summary>
    public class ColorTabControl : TabControl
    {
        readonly Dictionary<TabPage, Color> tabHeaderColors = new Dictionary<TabPage, Color>();
        Color _tabPageBackColor = SystemColors.Control;

        public ColorTabControl()
        {
            DrawMode = TabDrawMode.OwnerDrawFixed;
        }

        public Color TabHeaderBackColor { get; set; } = SystemColors.Control;
        public Color TabHeaderForeColor { get; set; } = SystemColors.ControlText;
        public Color TabHeaderSelectedBackColor { get; set; } = SystemColors.Window;
        public Color TabHeaderSelectedForeColor { get; set; } = SystemColors.ControlText;

        /// <summary>Back colour given to every tab page.</summary>
        public Color TabPageBackColor
        {
            get { return _tabPageBackColor; }
            set
            {
                _tabPageBackColor = value;
                foreach (TabPage tp in TabPages) tp.BackColor = value;
            }
        }

        /// <summary>The header colour of tp: its own colour if it has one, else TabHeaderBackColor.</summary>
        public Color GetTabHeaderColor(TabPage tp)
        {
            return (tp != null && tabHeaderColors.TryGetValue(tp, out Color c)) ? c : TabHeaderBackColor;
        }

        /// <summary>Gives tp its own header colour; null puts it back to TabHeaderBackColor.</summary>
        public void AddTabHeaderColor(TabPage tp, Color? c)
        {
            if (tp == null) return;
            if (c.HasValue) tabHeaderColors[tp] = c.Value;
            else tabHeaderColors.Remove(tp);
            Invalidate();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is TabPage tp) tp.BackColor = _tabPageBackColor;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= TabPages.Count) return;
            TabPage tp = TabPages[e.Index];
            bool selected = (e.Index == SelectedIndex);
            Color back = tabHeaderColors.TryGetValue(tp, out Color own) ? own : (selected ? TabHeaderSelectedBackColor : TabHeaderBackColor);
            Color fore = selected ? TabHeaderSelectedForeColor : TabHeaderForeColor;
            using (var b = new SolidBrush(back))
                e.Graphics.FillRectangle(b, e.Bounds);
            var font = selected ? new Font(Font, FontStyle.Bold) : Font;
            TextRenderer.DrawText(e.Graphics, tp.Text, font, e.Bounds, fore, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            if (selected) font.Dispose();
            base.OnDrawItem(e);
        }
    }
}
