/*
 * A PictureBox-based button that shows a picture for its state, draws its own text over it, and
 * can act like a radio button. Three PictureButtonStyle objects hold the picture and text colour
 * for the selected, unselected and disabled looks. UpdateImageByState copies whichever applies
 * into BackgroundImage and ForeColor when selection, enablement or a state picture changes.
 * Selecting an enabled button in radio mode clears every other PictureButton under the same parent
 * with the same Grouping, and OnPaint draws Text inside the padded client area using TextAlign.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace LoadBankUI
{
    public class PictureButton : PictureBox
    {
        // Why all these?  I treid that Designer thing.  Hated the way it looked.  This way I can make it look right.

        private IContainer components = null;
        /// <summary>
        /// Zero margin, a 10 pt bold font in the default family, a transparent back colour and no
        /// border leave only the state picture and the painted text visible.
        /// </summary>
        public PictureButton()
        {
            InitializeComponent();

            Margin = new Padding(0);
            Font = new Font(Control.DefaultFont.FontFamily, 10.0F, FontStyle.Bold);
            BackColor = Color.Transparent;
            BorderStyle = System.Windows.Forms.BorderStyle.None;
        }

        #region To do Padding and colors etc
        /// <summary>
        /// Hidden from the designer and editor, because the visible picture is the BackgroundImage
        /// chosen by UpdateImageByState; state pictures are set through ImageSelected,
        /// ImageUnselected and ImageDisabled instead.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
        public new Image Image
        {
            get { return base.Image; }
            set { base.Image = value; }
        }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(typeof(System.Drawing.Font), "Microsoft Sans Serif, 10pt, style=Bold")]
        public override Font Font
        {
            get { return base.Font; }
            set { base.Font = value; }
        }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        [DefaultValue(typeof(string), "")]
        [RefreshProperties(RefreshProperties.All)]
        public override string Text
        {
            get { return base.Text; }
            // The text is drawn by OnPaint rather than by the base PictureBox, so a change must
            // force a repaint.
            set { base.Text = value; this.Invalidate(); }
        }

        [DefaultValue(typeof(Padding), "0,0,0,0")]
        public new Padding Margin { get { return base.Margin; } set { base.Margin = value; } }

        /// <summary>
        /// Padding shrinks the rectangle OnPaint draws text into, which is why setting it repaints.
        /// </summary>
        [DefaultValue(typeof(Padding), "0,0,0,0")]
        public new Padding Padding { get { return base.Padding; } set { base.Padding = value; this.Invalidate(); } }

        /// <summary>
        /// Setting any state picture refreshes the shown picture at once, while the ForeColor
        /// setters below only store the colour, so a new colour shows after the next state update.
        /// </summary>
        [DefaultValue(typeof(Image), null)]
        public Image ImageSelected { get { return pbsSelected.Image; } set { pbsSelected.Image = value; UpdateImageByState(); } }
        [DefaultValue(typeof(Image), null)]
        public Image ImageUnselected { get { return pbsUnselected.Image; } set { pbsUnselected.Image = value; UpdateImageByState(); } }
        [DefaultValue(typeof(Image), null)]
        public Image ImageDisabled { get { return pbsDisabled.Image; } set { pbsDisabled.Image = value; UpdateImageByState(); } }

        [DefaultValue(typeof(Color), "Black")]
        public Color ForeColorSelected { get { return pbsSelected.ForeColor; } set { pbsSelected.ForeColor = value; } }
        [DefaultValue(typeof(Color), "Black")]
        public Color ForeColorUnselected { get { return pbsUnselected.ForeColor; } set { pbsUnselected.ForeColor = value; } }
        [DefaultValue(typeof(Color), "Black")]
        public Color ForeColorDisabled { get { return pbsDisabled.ForeColor; } set { pbsDisabled.ForeColor = value; } }

        #endregion

        #region The Radio Button stuff

        protected PictureButtonStyle pbsSelected = new PictureButtonStyle(), pbsUnselected = new PictureButtonStyle(), pbsDisabled = new PictureButtonStyle();

        /// <summary>
        /// Radio button "groups".
        /// </summary>
        protected String grouping = "";
        /// <summary>
        /// Buttons with equal Grouping under the same parent form one radio group, and null is
        /// treated as the empty string, so all ungrouped siblings share one group.
        /// </summary>
        [DefaultValue(typeof(String), "")]
        public String Grouping { get { return grouping; } set { grouping = value;} }

        /// <summary>
        /// When false, selecting this button leaves sibling buttons selected as they are.
        /// </summary>
        protected Boolean _ActLikeRadioButton=true;
        [DefaultValue(typeof(Boolean), "True")]
        public Boolean ActLikeRadioButton { get { return _ActLikeRadioButton; } set { _ActLikeRadioButton = value; } }
        protected Boolean _SelectOnClick=true;
        [DefaultValue(typeof(Boolean), "True")]
        public Boolean SelectOnClick { get { return _SelectOnClick; } set { _SelectOnClick = value; } }


        /// <summary>
        /// Goes through OnClick, so a programmatic click obeys the same Enabled and SelectOnClick
        /// checks as a mouse click.
        /// </summary>
        public void PerformClick()
        {
            this.OnClick(new EventArgs());
        }


        protected override void OnClick(EventArgs e)
        {
            // A disabled button never selects itself, but base.OnClick below still runs and raises
            // Click.
            if (this.Enabled)
            {
                if (_SelectOnClick)
                {
                    Selected = true;
                }
            }
            base.OnClick(e);
        }

        protected bool isSelected = false;
        [DefaultValue(typeof(Boolean), "false")]
        public Boolean Selected
        {
            get
            {
                return isSelected;
            }
            set
            {
                // Siblings are cleared before this button's own picture and colour are refreshed,
                // and setting true on an already selected button repeats the sibling sweep.
                isSelected = value;
                this.Invalidate();
                RespondToSelectedChange();
                UpdateImageByState();
            }
        }

        protected ToolStripItemDisplayStyle _DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
        [DefaultValue(typeof(ToolStripItemDisplayStyle), "ImageAndText")]
        public ToolStripItemDisplayStyle DisplayStyle { get { return _DisplayStyle; } set { _DisplayStyle = value; this.Invalidate(); } }

        protected ContentAlignment _TextAlign = ContentAlignment.MiddleCenter;
        [DefaultValue(typeof(ContentAlignment), "MiddleCenter")]
        public ContentAlignment TextAlign { get { return _TextAlign; } set { _TextAlign = value; this.Invalidate(); } }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            UpdateImageByState();
        }

        protected void UpdateImageByState()
        {
            // The disabled style always wins over selected or unselected when the control is
            // disabled; OnEnabledChanged calls this again to refresh the picture.
            this.ForeColor = isSelected ? pbsSelected.ForeColor : pbsUnselected.ForeColor;
            this.BackgroundImage = isSelected ? pbsSelected.Image : pbsUnselected.Image;
            if (!this.Enabled)
            {
                this.BackgroundImage = pbsDisabled.Image;
                this.ForeColor = pbsDisabled.ForeColor;
            }

            this.Invalidate();
        }

        protected void RespondToSelectedChange()
        {
            // Only an enabled, selected button in radio mode clears others, and setting Selected
            // to false never touches siblings, which keeps the sweep from recursing back through
            // them.
            if (this.Enabled && isSelected && _ActLikeRadioButton)
            {
                // This button is now pressed, so we need to unpress anyone else
                this.BubbleOutTheSelected();
            }
        }

        protected void BubbleOutTheSelected()
        {
            Control c = this.Parent;
            if (c != null)
            {
                object groupCheck = Grouping ?? "";

                // Only direct children of the same parent are checked, so buttons inside nested
                // containers are not reached; string Equals compares group names by text.
                foreach (Control x in c.Controls)
                {
                    bool thatsMe = x.Equals(this);
                    PictureButton btn = x as PictureButton;
                    if (btn != null && !thatsMe && groupCheck.Equals(btn.Grouping ?? ""))
                    {
                        btn.Selected = false;

                        // Reel in btn's "Tag"
                        Control tagCtrl = btn.Tag as Control;
                        // A control held in an unselected sibling's Tag is disabled along with it,
                        // and nothing in this class enables it again.
                        if (tagCtrl != null)
                        {
                            tagCtrl.Enabled = false;
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// ContentAlignment members are single bits laid out four bit positions per row, so the
        /// log2 bit index divided by four picks the row and its remainder picks the column,
        /// matching StringAlignment Near, Center, Far. For example, MiddleCenter is 32, giving
        /// index 5, where 5/4 = 1 and 5%4 = 1 make both Center, and BottomRight is 1024, giving
        /// index 10 and Far for both.
        /// </summary>
        private static StringFormat TextAlignToStringFormat(ContentAlignment ta)
        {
            StringFormat f = new StringFormat();
            
            // Some cunning math
            int check = (int)Math.Log((int)ta, 2);
            f.LineAlignment = (StringAlignment)(check / 4);
            f.Alignment = (StringAlignment)(check % 4);

            return f;
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            // Only the text flags matter here, since the picture is the BackgroundImage painted by
            // the base class.
            bool bDrawText = DisplayStyle == ToolStripItemDisplayStyle.Text || DisplayStyle == ToolStripItemDisplayStyle.ImageAndText;
            bool bDrawImage = DisplayStyle == ToolStripItemDisplayStyle.Image || DisplayStyle == ToolStripItemDisplayStyle.ImageAndText;

            PictureButtonStyle pBStyle = new PictureButtonStyle((Image)null, this.ForeColor);

            if (bDrawText)
            {
                String displayText = Text;
                RectangleF orig = this.ClientRectangle;
                Padding p = Padding;
                // For example, a 100x40 control with padding 5 on every side draws text into a
                // 90x30 box at (5,5).
                RectangleF drawInto = new RectangleF(orig.Left + p.Left, orig.Top + p.Top, orig.Width - p.Horizontal, orig.Height - p.Vertical);
                using (StringFormat format = TextAlignToStringFormat(_TextAlign))
                using (SolidBrush brush = new SolidBrush(pBStyle.ForeColor))
                {
                    pe.Graphics.DrawString(displayText, this.Font, brush, drawInto, format);
                }
            }
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    #region BookKeeping class

    /// <summary>
    /// Used to switch button styles
    /// </summary>
    [Serializable]
    public class PictureButtonStyle
    {
        /// <summary>
        /// A plain holder for one visual state, from which PictureButton reads Image and ForeColor.
        /// </summary>
        protected Image _Image = null;
        [DefaultValue(typeof(Image), null)]
        public Image Image { get { return _Image; } set { _Image = value; } }

        protected Color _ForeColor = Color.Black;
        [DefaultValue(typeof(Color), "Black")]
        public Color ForeColor { get { return _ForeColor; } set { _ForeColor = value; } }
        protected Color _BackColorr = Color.FromKnownColor(KnownColor.Control);
        [DefaultValue(typeof(Color), "Control")]
        public Color BackColor { get { return _BackColorr; } set { _BackColorr = value; } }

        public PictureButtonStyle()
        {
        }

        public PictureButtonStyle(Image Image, Color ForeColor)
        {
            _Image = Image;
            _ForeColor = ForeColor;
        }
    }

    #endregion
}
