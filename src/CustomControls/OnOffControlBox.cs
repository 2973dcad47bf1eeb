using System;
using System.Drawing;
using System.Windows.Forms;
using RxMS.CustomControls;

namespace LoadBankUI.CustomControls
{
    /// <summary>
    /// A titled box showing one on/off state with an On and an Off button (for example a main
    /// disconnect or a louver).
    /// </summary>
    public class OnOffControlBox : UserControl
    {
        readonly BorderedGroupBox gbBox = new BorderedGroupBox { Dock = DockStyle.Fill, BorderWidth = 2, BorderRadius = 5F };
        readonly Label lblState = new Label { Dock = DockStyle.Top, Height = 30, TextAlign = ContentAlignment.MiddleCenter, Text = "---" };
        readonly Button btOn = new Button { Text = "On", Size = new Size(90, 36) };
        readonly Button btOff = new Button { Text = "Off", Size = new Size(90, 36) };

        public OnOffControlBox()
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.LeftToRight, Padding = new Padding(4, 0, 4, 0) };
            buttons.Controls.Add(btOn);
            buttons.Controls.Add(btOff);
            gbBox.Controls.Add(buttons);
            gbBox.Controls.Add(lblState);
            Controls.Add(gbBox);
            btOn.Click += (s, e) => ClickOn?.Invoke(this, e);
            btOff.Click += (s, e) => ClickOff?.Invoke(this, e);
        }

        /// <summary>Raised when the On button is clicked.</summary>
        public event EventHandler ClickOn;
        /// <summary>Raised when the Off button is clicked.</summary>
        public event EventHandler ClickOff;

        /// <summary>State colour for on (true).</summary>
        public Color cOne { get; set; } = UITheme.Colors.State_ON;
        /// <summary>State colour for off (false).</summary>
        public Color cZero { get; set; } = UITheme.Colors.State_OFF;

        public string Title { get { return gbBox.Text; } set { gbBox.Text = value; } }
        public Font BoxFont { get { return gbBox.Font; } set { gbBox.Font = value; } }
        public string StateValue { get { return lblState.Text; } set { lblState.Text = value; } }
        public Color StateColor { get { return lblState.ForeColor; } set { lblState.ForeColor = value; } }
        public string TextOnButton { get { return btOn.Text; } set { btOn.Text = value; } }
        public string TextOffButton { get { return btOff.Text; } set { btOff.Text = value; } }
        public bool EnableOnButton { get { return btOn.Enabled; } set { btOn.Enabled = value; } }
        public bool EnableOffButton { get { return btOff.Enabled; } set { btOff.Enabled = value; } }
        public bool VisibleOnButton { get { return btOn.Visible; } set { btOn.Visible = value; } }
        public bool VisibleOffButton { get { return btOff.Visible; } set { btOff.Visible = value; } }

        /// <summary>Shows the state: true as the On text in cOne, false as the Off text in cZero, null as "-?-".</summary>
        public void SetControlState(bool? state)
        {
            UITheme.SetUIToggleControlState(lblState, btOn, btOff, state, "-?-", cOne, cZero);
        }

        /// <summary>Sets the shown text and colour and the look of both buttons (a Disabled state also disables the button).</summary>
        public void FullSet(string strValue, Color colorValue, UITheme.ButtonState onState, UITheme.ButtonState offState)
        {
            StateValue = strValue;
            StateColor = colorValue;
            UITheme.SetButtonState(Properties.Buttons.ResourceManager, btOn, onState, true);
            UITheme.SetButtonState(Properties.Buttons.ResourceManager, btOff, offState, true);
        }
    }
}
