using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace LoadBankUI
{
    /// <summary>
    /// Base form of the program's dialogs: text and enum-list helpers shared by them.
    /// </summary>
    public class dlgRxBase : Form
    {
        /// <summary>Sets the control's text only when it differs, so unchanged controls do not repaint.</summary>
        public void uE(Control c, string text)
        {
            text = text ?? "";
            if (c != null && c.Text != text) { c.Text = text; }
        }

        /// <summary>Fills the list with the values of enumType (one item per value; the INVALID marker is left out).</summary>
        public void FillDDL(ComboBox cb, Type enumType)
        {
            if (cb == null || enumType == null || !enumType.IsEnum) return;
            cb.BeginUpdate();
            cb.Items.Clear();
            foreach (object v in Enum.GetValues(enumType).Cast<object>().Distinct())
            {
                if (v.ToString() != "INVALID") cb.Items.Add(v);
            }
            cb.EndUpdate();
        }

        /// <summary>Selects the item equal to value; nothing is selected when the list lacks it.</summary>
        public void SetVal<TEnum>(ComboBox cb, TEnum value)
        {
            if (cb == null) return;
            int idx = -1;
            for (int i = 0; i < cb.Items.Count; i++)
            {
                if (cb.Items[i] is TEnum t && t.Equals(value)) { idx = i; break; }
            }
            cb.SelectedIndex = idx;
        }

        /// <summary>The selected value, or fallback when nothing (or another type) is selected.</summary>
        public TEnum GetVal<TEnum>(ComboBox cb, TEnum fallback)
        {
            return (cb?.SelectedItem is TEnum t) ? t : fallback;
        }

        /// <summary>Also disposes the derived form's designer container, which the dialogs declare but do not dispose.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                FieldInfo fi = GetType().GetField("components", BindingFlags.Instance | BindingFlags.NonPublic);
                (fi?.GetValue(this) as IContainer)?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
