/*
 * Gives the load bank UI one shared look: fixed colors, button bitmaps and fonts, plus static
 * helpers that skin WinForms controls with resource bitmaps chosen by control name, size and
 * state. The dialog factories create a dialog, theme it with ThemeControlDialog and return it.
 * ThemeControlDialog uses GetAll to find every nested Button and give it the "Blank" not-active
 * bitmap. The data-update helpers turn per-step power values and alarm bit masks into button text,
 * visibility and LED images. The DataGridView helpers color rows by online state and cells by
 * alarm or version state, and set alignment, fonts, sorting and column sizing. The icon helpers
 * parse a saved icon's directory, decode its PNG entries and return the one with the highest bit
 * depth.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using RxMS.Dialogs;
using RxMS.CustomControls;
using Velterex.SigmaAPI;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Threading;
using System.Resources;
using System.ComponentModel;
using RxMS.Loadbank;

namespace LoadBankUI
{
    public static class UITheme
    {
        /// <summary>
        /// The property-backed colors are rebuilt on every get. The colors declared as fields below
        /// are public mutable statics, so assigning one changes it for every later caller in the
        /// program.
        /// </summary>
        public static class Colors
        {
            /// <summary>
            /// Color.Empty means no explicit color. A WinForms control given it falls back to its
            /// default or ambient color.
            /// </summary>
            public static Color DefaultTextBoxColor         { get { return Color.Empty; } }
            public static Color BackgroundColor             { get { return Color.FromArgb(175, 214, 239); } }
            /// <summary>
            /// The alpha is 255, so this color is fully opaque.
            /// </summary>
            public static Color ButtonImageBackground       { get { return Color.FromArgb(255, 23, 136, 210); } }
            public static Color BlankButtonActive           { get { return Color.Green; } }
            public static Color BlankButtonNonActive        { get { return Color.Black; } }
            public static Color BlankButtonDisabled         { get { return Color.Red; } }
            public static Color ArrowButtonActive           { get { return Color.Green; } }
            public static Color ArrowButtonNotActive        { get { return Color.Empty; } }

            /// <summary>
            /// These are the default label colors used by the short SetUIToggleControlState
            /// overload for the true and false states.
            /// </summary>
            public static Color State_ON                    = Color.LimeGreen;
            public static Color State_OFF                   = Color.Red;

            /// <summary>
            /// Grid colorization uses these for a row's background, chosen by the bool "State"
            /// column. The Selected variants are the backgrounds shown while a row is selected.
            /// </summary>
            public static Color Connected                    = Color.LimeGreen;
            public static Color ConntectedSelected           = Color.DarkGreen;
            public static Color Disconnected                 = Color.Red;
            public static Color DisconnectedSelected         = Color.DarkRed;

            /// <summary>
            /// Grid colorization paints the "Version" cell with these when the device's version
            /// comparison returns any nonzero result.
            /// </summary>
            public static Color VersionBehind                = Color.Gold;
            public static Color VersionBehindSelected        = Color.Goldenrod;

            /// <summary>
            /// Grid colorization paints the cells of the columns listed in aryAlarmColumnNames with
            /// these when the row's connection reports alarms.
            /// </summary>
            public static Color InAlarmState                 = Color.Red;
            public static Color InAlarmStateSelected         = Color.DarkRed;

            public static Color OnBoardMeterReadingsHeader   = Color.Orange;
        }
        /// <summary>
        /// Each getter returns the bitmap that the named resource property yields. FolderIconBack
        /// builds a new bitmap on every get, and the caller owns it.
        /// </summary>
        public static class Buttons
        {
            public static Bitmap AlarmTriggered { get { return Properties.Resources.LED_STATE_RED_128; } }
            public static Bitmap AlarmOK        { get { return Properties.Resources.LED_STATE_GREEN_128; } }
            public static Bitmap Options1       { get { return Properties.Resources.Options1; } }
            public static Bitmap FolderIconBack
            {
                get
                {
                    #pragma warning disable IDE0068
                    // MakeTransparent works on this clone, not on the object the resource property
                    // returned. Each get therefore hands back a separate bitmap that the caller
                    // should dispose.
                    Bitmap retDravBitmap = (Bitmap)Properties.Buttons.FolderClosed_32x32.Clone();
                    #pragma warning restore IDE0068 
                    // Every pure white pixel becomes transparent, so the folder picture blends
                    // with whatever is drawn behind it.
                    retDravBitmap.MakeTransparent(Color.White);
                    return retDravBitmap;
                }
            }
        }

        /// <summary>
        /// This font is public and shared, so changing or disposing it affects every control that
        /// was given it.
        /// </summary>
        public static Font font_Default = new Font("Verdana", 12, FontStyle.Regular, GraphicsUnit.Point, 0);
        /// <summary>
        /// This 7 pt font is shared by all grid columns themed through SetColumnFontSmall and
        /// ThemeDataGridView_LBParameters, and it is the base for the fonts SetFontSmall creates.
        /// </summary>
        static Font font_dgvParameters = new Font("Verdana", 7, FontStyle.Regular, GraphicsUnit.Point, 0);

        static Pen pGood = new Pen(new SolidBrush(Color.Green), 4);
        static Pen pTriggered = new Pen(new SolidBrush(Color.Red), 4);
        static Pen pDisabled = new Pen(new SolidBrush(Color.Black), 4);

        /// <summary>
        /// Lists the column names whose cells get alarm coloring in both grid colorization passes.
        /// The list is public and mutable: adding a name extends alarm coloring to that column.
        /// </summary>
        public static List<string> aryAlarmColumnNames = new List<string>(new string[] { "Model", "Serial#", "Alarms" });

        #region Properties & Functions


        public static Bitmap UACAdminShield
        {
            get { return Properties.Resources.Shields_Preview_Icon; }
        }

        #region IsSameOrSubclass
        // Checks if the descendant type is the same as the type or a sub class of the type.
        // From: https://stackoverflow.com/a/5932885
        public static bool IsSameOrSubclass(Type potentialBase, Type potentialDescendant)
        {
            // IsSubclassOf returns false when both types are equal, so equality is tested
            // separately. Implemented interfaces do not count as a match.
            return potentialDescendant.IsSubclassOf(potentialBase)
                   || potentialDescendant == potentialBase;
        }
        #endregion IsSameOrSubclass

        #region GetAll
        // Recusrively go through controls to find type.
        // From: https://stackoverflow.com/a/3421416
        public static IEnumerable<Control> GetAll(Control control, Type type)
        {
            // The walk is recursive and lazy, so every enumeration walks the tree again, and the
            // starting control itself is never returned. At each level, all descendants of the
            // children come first and the direct children come after them, before filtering.
            // Callers copy the result into a list before changing controls.
            var controls = control.Controls.Cast<Control>();

            return controls
                .SelectMany(ctrl => GetAll(ctrl, type))
                .Concat(controls)
                .Where(c => IsSameOrSubclass(type, c.GetType()));
        }
        #endregion GetAll
        #region TimeSpanToString
        /// <summary>
        /// Picks the largest unit that is nonzero and always shows minutes and seconds, each padded
        /// to two digits and followed by a trailing space. Example: 1 h 2 min 3 s gives "01h 02m
        /// 03s ". 2 days 3 hours gives "02d 03h 00m 00s ". 90 s with milliseconds gives "01m 30s
        /// 000ms ".
        /// </summary>
        public static string TimeSpanToString(TimeSpan ts, bool IncludeMilliseconds = false)
        {
            string sExtra = "";
            if (ts.Days >= 1)
                sExtra = @"dd'd 'hh'h 'mm'm 'ss's '";
            else if (ts.Hours >= 1)
                sExtra = @"hh'h 'mm'm 'ss's '";
            else sExtra = @"mm'm 'ss's '";

            // Milliseconds are appended as three digits after the other parts.
            if (IncludeMilliseconds) sExtra += @"fff'ms '";

            return ts.ToString(sExtra);
        }
        #endregion TimeSpanToString


        #region Extract ICON Embedded Images

        /// <summary>
        /// Mirrors the 6-byte header at the start of an .ico file: three 2-byte fields, the last
        /// being the number of directory entries that follow.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct ICONDIR
        {
            public ushort MagicNumber;
            public ushort Type;
            public ushort ImageCount;
        }


        /// <summary>
        /// Mirrors one 16-byte .ico directory entry. The entries follow the header back to back.
        /// dwImageOffset is the image data's position from the start of the file, and dwBytesInRes
        /// is its length. A width or height byte of 0 stands for 256, so the log line takes the
        /// size from the decoded bitmap instead.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct ICONDIRENTRY
        {
            public byte bWidth;
            public byte bHeight;
            public byte bColorCount;
            public byte bReserved;
            public ushort wPlanes;
            public ushort wBitCount;
            public uint dwBytesInRes;
            public uint dwImageOffset;
        }

        /// <summary>
        /// Sequential layout of the 40-byte DIB header. Init stores that marshalled size in biSize.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct BITMAPINFOHEADER
        {
            public uint biSize;
            public int biWidth;
            public int biHeight;
            public ushort biPlanes;
            public ushort biBitCount;
            public BitmapCompressionMode biCompression;
            public uint biSizeImage;
            public int biXPelsPerMeter;
            public int biYPelsPerMeter;
            public uint biClrUsed;
            public uint biClrImportant;

            public void Init()
            {
                this.biSize = (uint)Marshal.SizeOf(this);
            }
        }

        /// <summary>
        /// The enum is backed by uint so the biCompression field stays 4 bytes wide and keeps the
        /// header layout.
        /// </summary>
        enum BitmapCompressionMode : uint
        {
            BI_RGB = 0,
            BI_RLE8 = 1,
            BI_RLE4 = 2,
            BI_BITFIELDS = 3,
            BI_JPEG = 4,
            BI_PNG = 5,
            BI_ALPHABITFIELDS = 6,
            BI_CMYK = 11,
            BI_CMYKRLE8 = 12,
            BI_CMYKRLE4 = 13,
        }

        /// <summary>
        /// Pack = 2 aligns fields on 2-byte boundaries, so the marshalled layout has no padding
        /// beyond that.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 2)]
        struct RESOURCEHEADER
        {
            uint DataSize;
            uint HeaderSize;
            ushort Magic1;
            ushort Type;
            ushort Magic2;
            ushort Name;
            uint DataVersion;
            ushort MemoryFlags;
            ushort LanguageId;
            uint Version;
            uint Characteristics;
        }


        /// <summary>
        /// Copies exactly SizeOf(T) bytes starting at startIDX into a new array, then marshals that
        /// array into a T. If the data is too short, it returns a default T with every field zero.
        /// For the icon header, that means an ImageCount of 0, so the entry loop never runs.
        /// </summary>
        private static T ByteArrayToStructure<T>(byte[] data, uint startIDX) where T : struct
        {
            T temp = new T();
            uint size = (uint)Marshal.SizeOf(temp);
            if (data.Length >= (startIDX + size))
            {
                byte[] rawData = new byte[size];
                Array.Copy(data, startIDX, rawData, 0, rawData.Length);

                // Pinning stops the garbage collector from moving the array while PtrToStructure
                // reads from its address.
                var handle = GCHandle.Alloc(rawData, GCHandleType.Pinned);
                temp = (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(T));
                handle.Free();
            }
            return temp;
        }

        /// <summary>
        /// Returns the highest-bit-depth PNG entry of the logo icon, or null if the icon has no PNG
        /// entry. The caller owns the returned bitmap, and every other decoded entry is disposed
        /// here.
        /// </summary>
        public static Bitmap GetLogoBMP()
        {
            Bitmap bmpIcon_0_01 = null;
            Icon icoIcon_01 = Properties.Resources.LogoIcon;
            var all = new List<Bitmap>();
            bmpIcon_0_01 = ExtractImages(icoIcon_01, ref all);
            // Only the returned entry is kept.
            foreach (Bitmap bm in all) { if (bm != bmpIcon_0_01) { bm.Dispose(); } }
            // The icon can be disposed at this point because the bitmaps were decoded from a
            // separate byte copy made by Icon.Save.
            icoIcon_01.Dispose();

            return bmpIcon_0_01;
        }
        /// <summary>
        /// Saves the icon to memory to get its .ico file bytes, then reads the header and each
        /// directory entry. PNG entries are decoded into Bitmaps, tagged with their bit count and
        /// added to AllBMPs. The entry with the highest wBitCount is returned. Entries that are not
        /// PNG are only logged into the local builder. Returns null if no PNG entry is found.
        /// </summary>
        private static Bitmap ExtractImages(Icon icoIcon, ref List<Bitmap> AllBMPs)
        {
            Bitmap retBitmap = null;
            StringBuilder sb = new StringBuilder("");

            int maxBPP = 0;
            // This constant is compared with the first eight bytes of each entry's image data,
            // read as a UInt64. A match marks the entry as PNG-encoded.
            ulong PNG_Header = 727905341920923785;


            // Marshal.SizeOf gives the unmanaged sizes, 6 for the header and 16 for an entry, so
            // entry i starts at 6 + 16 × i. For example, entry 2 starts at byte 38.
            uint sizeof_ICONDIR = (uint)Marshal.SizeOf<ICONDIR>();
            uint sizeof_ICONDIRENTRY = (uint)Marshal.SizeOf<ICONDIRENTRY>();
            uint sizeof_BITMAPINFOHEADER = (uint)Marshal.SizeOf<BITMAPINFOHEADER>();

            try
            {

                byte[] data = null;
                using (MemoryStream scopedMS = new MemoryStream())
                {
                    // Icon.Save writes the icon in .ico file format, which is the byte layout the
                    // structs above describe.
                    icoIcon.Save(scopedMS);
                    data = scopedMS.ToArray();
                }


                var info = ByteArrayToStructure<ICONDIR>(data, 0);

                int imageCount = info.ImageCount;
                for (uint i = 0; i < imageCount; i++)
                {
                    var entry = ByteArrayToStructure<ICONDIRENTRY>(data, sizeof_ICONDIR + sizeof_ICONDIRENTRY * i);

                    int height = entry.bHeight;
                    int width = entry.bWidth;
                    // BitConverter reads eight bytes at the entry's offset and throws if fewer
                    // remain. The catch below absorbs that.
                    UInt64 RawHeader = BitConverter.ToUInt64(data, (int)entry.dwImageOffset);
                    bool IsPPNG = (PNG_Header.Equals(RawHeader));

                    if (IsPPNG)
                    {
                        // Not disposed: the bitmap reads from its stream for as long as it lives.
                        MemoryStream scopedMS = new MemoryStream();
                        {
                            // Only the entry's own bytes are copied, so the stream holds one
                            // standalone PNG. Rewinding to the start lets the Bitmap constructor
                            // read it from the beginning.
                            scopedMS.Write(data, (int)entry.dwImageOffset, (int)entry.dwBytesInRes);
                            scopedMS.Seek(0, SeekOrigin.Begin);

                            // Create Bitmap.
                            Bitmap bm = new Bitmap(scopedMS);


                            // Write in "fake" information.
                            SetPropertyItems(bm, entry.wBitCount);
                            // Every decoded entry goes into the caller's list, including those not
                            // returned, so GetLogoBMP can dispose the extras.
                            AllBMPs.Add(bm);
                            width = bm.Width;
                            height = bm.Height;


                            // What it the biggest entry?
                            if (entry.wBitCount > maxBPP)
                            {
                                // The comparison is strictly greater, so among entries with equal
                                // bit counts the earliest one wins. For entries of 32, 32 and 8
                                // bpp, the first 32 bpp bitmap is returned.
                                maxBPP = entry.wBitCount;
                                retBitmap = bm;
                            }
                        }
                    }


                    // Debugging.
                    sb.AppendLine(string.Format("ExtractImages: Found ({0}, {1}) {2}bpp => Size: {3}, Offset: {4} => isPNG:{5}", width, height, entry.wBitCount, entry.dwBytesInRes, entry.dwImageOffset, IsPPNG));
                }

            }
            catch (Exception e)
            {
                // Any failure while parsing, such as short data, a bad offset or undecodable
                // bytes, ends the loop. retBitmap keeps the best entry found before the failure,
                // and AllBMPs keeps every bitmap added up to that point.
                bool bErr = (e != null);
            }

            string sPrompt = sb.ToString();

            return retBitmap;
        }

        /// <summary>
        /// GDI+ offers no public way to construct a PropertyItem, so the first item already on the
        /// bitmap is borrowed and rewritten for both tags. If the bitmap carries no property items,
        /// nothing is written and the method returns false.
        /// </summary>
        private static bool SetPropertyItems(Bitmap bm, UInt16 BPP)
        {
            bool bRetVal = false;
            if ((bm != null) && (bm.PropertyItems != null) && (bm.PropertyItems.Length > 0))
            {
                // Read out following PropertyTagBitsPerSample  
                System.Drawing.Imaging.PropertyItem p =
                bm.GetPropertyItem(bm.PropertyIdList[0]);

                // From: https://docs.microsoft.com/en-us/previous-versions/dotnet/netframework-4.0/hfa148x3(v=vs.100).

                /*
                    PropertyTagBitsPerSample

                    Requires the property to exist on the image.
                    The identifier is for bits per sample for each pixel in an image.
                    The values for the identifier are short integers in arrays of length 1, 2, 3, or 4,
                    depending on how many color channels and bits per sample are present.
                    For example, for a 32-bit RGB color image, there are three channels,
                    each with 8 bits per sample so the length of the array is 3.
                    All channels have an equal number of bits per sample for a given pixel format.
                */

                // Type
                p.Type = (short)PropertyTagType.PropertyTagTypeShort;
                // Identifier
                p.Id = (int)PropertyTagID.PropertyTagBitsPerSample;
                // GetBytes on a UInt16 yields two bytes, so Len becomes 2. For 32 bpp, the value
                // is the two bytes of 32.
                p.Value = BitConverter.GetBytes(BPP);
                p.Len = p.Value.Length;
                // After this first tag is stored, p is reused for the second one. Its Type of
                // short and its Len of 2 still fit the two-byte value written next.
                bm.SetPropertyItem(p);


                /* PropertyTagSamplesPerPixel

                    Requires the property to exist on the image.
                    The identifier specifies the number of samples, or color channels, per pixel.
                    For example, a (R,G,B,A) pixel has four samples so the value for this identifier would be 4.
                    For grayscale data, the value of this property is always 1.
                    The value of the property is an unsigned short integer.
                */
                // Identifier
                p.Id = (int)PropertyTagID.PropertyTagSamplesPerPixel;
                // Samples per pixel is always written as 1, whatever the bit depth stored above.
                p.Value = BitConverter.GetBytes((UInt16)1);
                bm.SetPropertyItem(p);


                bRetVal = true;
            }

            return bRetVal;
        }

        /// <summary>
        /// These are the numeric GDI+ property value types. Only the Short code is used here.
        /// </summary>
        public enum PropertyTagType
        {
            PropertyTagTypeByte = 1,
            PropertyTagTypeASCII = 2,
            PropertyTagTypeShort = 3,
            PropertyTagTypeLong = 4,
            PropertyTagTypeRational = 5,
            PropertyTagTypeUndefined = 7,
            PropertyTagTypeSLONG = 9,
            PropertyTagTypeSRational = 10
        }

        /// <summary>
        /// These are GDI+ property tag identifiers. Only BitsPerSample and SamplesPerPixel are
        /// written by SetPropertyItems.
        /// </summary>
        public enum PropertyTagID
        {
            PropertyTagPixelUnit = 0x5110,       // Specifies the unit of measure for horizontal 
            // resolution and vertical resolution
            PropertyTagPixelPerUnitX = 0x5111,       // Specifies the number of pixels per unit in the 
            // X axis dimension
            PropertyTagPixelPerUnitY = 0x5112,       // Specifies the number of pixels per unit in the 
            // Y axis dimension
            PropertyTagExifCompBPP = 0x9102,       // Specifies a compressed image's bits per pixel

            // Image properties
            PropertyTagBitsPerSample = 0x0102,
            PropertyTagCompression = 0x0103,
            PropertyTagSamplesPerPixel = 0x0115
        }
        #endregion Extract ICON Embedded Images

        #region DecorationHelpers / Button Helpers
        /// <summary>
        /// Does nothing for a null control. The "as Form" cast yields null for non-forms, and
        /// ApplyLogoIcon ignores null. Every Button at any depth gets the Blank not-active bitmap
        /// that matches its size. Each nested RxKeyboard is then themed again on its own, which
        /// gives it the background color and re-skins its buttons.
        /// </summary>
        public static void ThemeControlDialog(Control dlg, bool IncludeKeyboards = false)
        {
            if (dlg != null)
            {
                ApplyLogoIcon(dlg as Form);

                dlg.BackColor = Colors.BackgroundColor;

                // The walk is copied into a list so it finishes before any control is changed.
                List<Control> ctrls = new List<Control>(GetAll(dlg, typeof(Button)));
                foreach (Control cBT in ctrls)
                {
                    BlankButtonFromResource(Properties.Buttons.ResourceManager, cBT, ButtonState.NotActive);
                }

                List<Control> cKeyboards = new List<Control>(GetAll(dlg, typeof(RxKeyboard)));
                // GetAll only returns RxKeyboard or its subclasses, so the implicit cast in this
                // foreach always holds.
                foreach (RxKeyboard kb in cKeyboards)
                {
                    ThemeControlDialog(kb);
                }


            }
        }

        /// <summary>
        /// The dialog factories all follow the same pattern: create a new dialog, theme it and
        /// return it. The caller shows and disposes it.
        /// </summary>
        public static MsgBox MessageBox()
        {
            MsgBox mb = new MsgBox();
            ThemeControlDialog(mb);
            return mb;
        }
        public static InputBox InputBox()
        {
            InputBox mb = new InputBox()
            {
                NegativeClears = false
            };
            // InputBox, NumericInputBox, TimePicker and ProgressBox pass true for
            // IncludeKeyboards. MessageBox uses the default of false.
            ThemeControlDialog(mb, true);
            return mb;
        }
        public static NumericInputBox NumericInputBox()
        {
            NumericInputBox mb = new NumericInputBox();
            ThemeControlDialog(mb, true);
            return mb;
        }
        public static TimePicker TimePicker()
        {
            TimePicker mb = new TimePicker();
            ThemeControlDialog(mb, true);
            return mb;
        }
        /// <summary>
        /// The token is copied only when one is given. CancelTokenDialogResult is always assigned
        /// and defaults to No.
        /// </summary>
        public static ProgressBox ProgressBox(CancellationToken? CancelToken = null, DialogResult CancelTokenDialogResult = DialogResult.No)
        {
            ProgressBox mb = new ProgressBox();
            ThemeControlDialog(mb, true);

            if (CancelToken.HasValue)
                mb.CancelToken = CancelToken.Value;
            mb.CancelTokenDialogResult = CancelTokenDialogResult;

            return mb;
        }

        /// <summary>
        /// The background image is tiled over the theme color. Does nothing for null.
        /// </summary>
        public static void ThemeBackgroundColorAndImage(Control c)
        {
            if (c != null)
            {
                c.BackColor = Colors.BackgroundColor;
                c.BackgroundImage = Properties.Resources.Background_100x50;
                c.BackgroundImageLayout = ImageLayout.Tile;
            }
        }
        /// <summary>
        /// The container gets the color and image first. Its direct children, the two panels, then
        /// copy them, and Panel2's direct children copy them too.
        /// </summary>
        public static void ThemeSplitContainer(SplitContainer sp)
        {
            if (sp != null)
            {
                ThemeBackgroundColorAndImage(sp);
                SetBackgroundToChildren(sp);
                SetBackgroundToChildren(sp.Panel2);
            }
        }
        public static void ApplyLogoIcon(Form f)
        {
            if (f != null)
            {
                f.Icon = Properties.Resources.LogoIcon;
            }
        }

        /// <summary>
        /// Only direct children are affected, and they share the parent's Image object rather than
        /// receiving a copy. A null parent throws.
        /// </summary>
        public static void SetBackgroundToChildren(Control cParent)
        {
            // Theme all child controls with the same background.
            foreach (Control c in cParent.Controls)
            {
                c.BackColor = cParent.BackColor;
                c.BackgroundImage = cParent.BackgroundImage;
                c.BackgroundImageLayout = cParent.BackgroundImageLayout;
            }
        }

        /// <summary>
        /// Resource names are the control name without a leading "pb", then the state, then the
        /// pixel size. Example: pbStart at 120×60 looks up "Start_Active_120x60", falling back to
        /// "Button_Pushed_120x60". The not-active image uses "Start_NotActive_120x60" or
        /// "Button_NotPushed_120x60". The disabled image falls back to the not-active one. With a
        /// null manager, nothing changes.
        /// </summary>
        public static void SkinButtonFromResource(ResourceManager rm, PictureButton pb)
        {
            string sRemove = pb.Name;
            if (sRemove.StartsWith("pb")) sRemove = sRemove.Substring(2);
            // StandardButton, StandardButtonNotPushed


            if (rm != null)
            {
                string sAdding = pb.Width.ToString() + "x" + pb.Height.ToString();
                object oPushed = rm.GetObject(sRemove + "_Active_" + sAdding) ?? rm.GetObject("Button_Pushed_" + sAdding);
                object oNotPushed = rm.GetObject(sRemove + "_NotActive_" + sAdding) ?? rm.GetObject("Button_NotPushed_" + sAdding);
                object oDisabled = rm.GetObject(sRemove + "_Disabled_" + sAdding) ?? oNotPushed;

                // A resource that is missing with no fallback leaves null. A resource that exists
                // but is not a Bitmap makes the cast throw.
                pb.ImageSelected = (Bitmap)oPushed;
                pb.ImageUnselected = (Bitmap)oNotPushed;
                pb.ImageDisabled = (Bitmap)oDisabled;
            }
        }

        /// <summary>
        /// Sets one background image for the chosen state. The fallback is
        /// "Button_Pushed_&lt;size&gt;" for either state. Example: btOK at 80×40 with UseActive
        /// false tries "OK_NotActive_80x40" and then "Button_Pushed_80x40".
        /// </summary>
        public static void SkinButtonFromResource(ResourceManager rm, Button bt, bool UseActive)
        {
            string sRemove = bt.Name;
            if (sRemove.StartsWith("bt")) sRemove = sRemove.Substring(2);
            // StandardButton, StandardButtonNotPushed


            if (rm != null)
            {
                string sAdding = bt.Width.ToString() + "x" + bt.Height.ToString();
                string sState = ((UseActive) ?
                    "_Active_" :
                    "_NotActive_");
                object oPushed = rm.GetObject(sRemove + sState + sAdding) ?? rm.GetObject("Button_Pushed_" + sAdding);

                bt.BackgroundImage = (Bitmap)oPushed;
                bt.BackgroundImageLayout = ImageLayout.Center;
            }
        }
        /// <summary>
        /// Unlike the Button overload, this one has no fallback. A missing resource sets
        /// BackgroundImage to null.
        /// </summary>
        public static void SkinButtonFromResource(ResourceManager rm, PictureBox bt, bool UseActive)
        {
            string sRemove = bt.Name;
            if (sRemove.StartsWith("pb")) sRemove = sRemove.Substring(2);
            // StandardButton, StandardButtonNotPushed


            if (rm != null)
            {
                string sAdding = bt.Width.ToString() + "x" + bt.Height.ToString();
                string sState = ((UseActive) ?
                    "_Active_" :
                    "_NotActive_");
                object oPushed = rm.GetObject(sRemove + sState + sAdding);

                bt.BackgroundImage = (Bitmap)oPushed;
            }
        }
        /// <summary>
        /// Looks up "Blank" + state + size. Example: a 100×50 control in the Disabled state loads
        /// "Blank_Disabled_100x50". Because Set and NotSet share values with Active and NotActive,
        /// they map to the same names. A missing resource clears the background image.
        /// </summary>
        public static void BlankButtonFromResource(ResourceManager rm, Control bt, ButtonState bState)
        {
            string sRemove = "Blank";


            if (rm != null && bt != null)
            {
                string sAdding = bt.Width.ToString() + "x" + bt.Height.ToString();
                string sState = ((bState == ButtonState.NotActive) ?
                    "_NotActive_" :
                    (bState == ButtonState.Disabled) ? "_Disabled_" : "_Active_");
                object oPushed = rm.GetObject(sRemove + sState + sAdding);

                bt.BackgroundImage = (Bitmap)oPushed;
                bt.BackgroundImageLayout = ImageLayout.Center;

                Color textColor = (bState == ButtonState.Active) ? Colors.BlankButtonActive : Colors.BlankButtonNonActive;
                if (bState == ButtonState.Disabled) textColor = Colors.BlankButtonDisabled;
            }
        }
        /// <summary>
        /// Builds the name from direction, optional "All", state and size. Example: Right, isAll,
        /// active at 64×64 gives "RightArrowAll_Active_64x64". Every direction other than Left maps
        /// to RightArrow. The lookup reads Properties.Buttons.ResourceManager, and rm only takes
        /// part in the null check.
        /// </summary>
        public static void ArrowButtonFromResource(ResourceManager rm, Control bt, bool UseActive, ArrowDirection ad, bool isAll)
        {
            if (rm != null && bt != null)
            {
                string sArrowType = (ad == ArrowDirection.Left) ? "LeftArrow" : "RightArrow";
                string sNameAll = (isAll == true) ? "All" : "";
                string sState = ((UseActive) ?
                   "_Active_" :
                   "_NotActive_");
                string sAdding = bt.Width.ToString() + "x" + bt.Height.ToString();
                string sEval = sArrowType + sNameAll + sState + sAdding;
                Bitmap oPushed = (Bitmap)Properties.Buttons.ResourceManager.GetObject(sEval);

                bt.BackgroundImage = oPushed;
                bt.BackgroundImageLayout = ImageLayout.Center;

                // Remove text if bitmap is present.
                if (oPushed != null)
                {
                    bt.Text = "";
                }

                Color textColor = Colors.BlankButtonActive;

                bt.ForeColor = textColor;
            }
        }

        /// <summary>
        /// Only the direct children of cParent are handled. The handler is attached on every call,
        /// so calling this twice on the same parent makes each click fire the handler twice.
        /// </summary>
        public static void ThemeMasterPictureButtons(ResourceManager rm, Control cParent, EventHandler ClickHandler)
        {
            foreach (Control c in cParent.Controls)
            {
                PictureButton pb = c as PictureButton;
                if (pb != null)
                {
                    SkinButtonFromResource(rm, pb);
                    pb.BorderStyle = BorderStyle.None;
                    pb.BackColor = Color.Transparent;
                    pb.DisplayStyle = ToolStripItemDisplayStyle.Image;

                    // From Designer, this will turn it into a "normal" button.
                    if (pb.ImageUnselected == null)
                    {
                        pb.BorderStyle = BorderStyle.FixedSingle;
                        // new Color() equals Color.Empty, which clears the explicit back color.
                        pb.BackColor = new Color();
                        pb.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                    }

                    if (ClickHandler != null)
                        pb.Click += ClickHandler;
                }
            }
        }

        #region LayerCakeImage
        /// <summary>
        /// Shrinks the new image to the control size minus 4 in each dimension and draws it at
        /// (2,2) onto the existing background bitmap in place. For a 100×50 control, a 96×46 copy
        /// is drawn. If there is no bitmap background yet, nextImage itself is assigned unscaled.
        /// </summary>
        public static void LayerCakeImage(Control c, Image nextImage)
        {
            if (c != null)
            {
                Bitmap currBG = c.BackgroundImage as Bitmap;
                Bitmap nextBG = nextImage.GetThumbnailImage(c.Width - 4, c.Height - 4, null, IntPtr.Zero) as Bitmap;

                if (currBG != null)
                {
                    using (Graphics g = Graphics.FromImage(currBG))
                    {
                        g.DrawImage(nextBG, 2, 2);
                    }
                }
                else
                {
                    c.BackgroundImage = nextImage;
                }

                // The thumbnail is disposed on both paths. In the else branch it was created but
                // not drawn.
                nextBG.Dispose();
            }
        }
        #endregion

        #region PrepAlarmButton
        /// <summary>
        /// Prepares a flat, borderless, text-free button whose stretched background image is later
        /// set to the LED bitmaps by UpdateAlarmSection.
        /// </summary>
        public static void PrepAlarmButton(Button bt, EventHandler ClickHandler)
        {
            bt.BackgroundImageLayout = ImageLayout.Stretch;
            bt.Text = "";
            bt.FlatStyle = FlatStyle.Flat;
            bt.FlatAppearance.BorderSize = 0;
            bt.FlatAppearance.BorderColor = Color.Black;

            if (ClickHandler != null)
                bt.Click += ClickHandler;
        }
        /// <summary>
        /// Selected shows the red LED and unselected shows the green one. With no disabled image,
        /// the picture button is a plain two-state alarm lamp.
        /// </summary>
        public static void __PrepAlarmControl(PictureButton pb)
        {
            if (pb != null)
            {
                pb.ActLikeRadioButton = false;
                pb.ImageSelected = Properties.Resources.LED_STATE_RED_64;
                pb.ImageUnselected = Properties.Resources.LED_STATE_GREEN_64;
                pb.ImageDisabled = null;
                pb.BackColor = Color.Black;
                pb.BackgroundImageLayout = ImageLayout.Stretch;
                pb.DisplayStyle = ToolStripItemDisplayStyle.Image;
            }
        }
        #endregion PrepAlarmButton

        #endregion DecorationHelpers / Button Helpers

        #region Data Updates
        /// <summary>
        /// Loops over the longer of the two arrays. Switch r is shown only when its hardware bit is
        /// defined and its impedance is above zero. A switch with no power entry gets impedance 0
        /// and is hidden. Steps with no enable-state entry count as enabled.
        /// </summary>
        public static void UpdateSwitchVisuals(PictureBox[] cbSwitches, PowerTriangle[] swDeratedPowerValues, bool isAlarms, SwitchEnableStates[] arySwitchEnableStates,
            bool IgnoreLowFlow)
        {
            // A null array becomes an empty one, so every step takes the default enable values.
            if (arySwitchEnableStates == null) arySwitchEnableStates = new SwitchEnableStates[0];
            int iHighest = Math.Max(swDeratedPowerValues.Length, cbSwitches.Length);
            for (int r = 0; r < iHighest; r++)
            {
                double dblSwValue = 0;
                if (r < swDeratedPowerValues.Length)
                    dblSwValue = swDeratedPowerValues[r].ImpedanceZ;

                if (r < cbSwitches.Length)
                {
                    PictureBox cbSwitch = cbSwitches[r];

                    // Fetch Hardware enable.
                    SoftIOBitMask Sw_SBit_0 =
                        (SoftIOBitMask)(uint)Math.Pow(2.0, r + 4);
                    // Step r is tied to bit r+4 of SoftIOBitMask: r=0 gives 16 and r=2 gives 64.
                    // Enum.IsDefined only matches a single named value, so the breaker counts as
                    // present only when the enum has a member with exactly that value and it is
                    // not NA.
                    bool breakerEnabled =
                        (Enum.IsDefined(typeof(SoftIOBitMask), Sw_SBit_0) && (Sw_SBit_0 != SoftIOBitMask.NA)) ? true : false;

                    bool UserEnable = true;
                    bool FlowEnable = true;
                    if (r < arySwitchEnableStates.Length)
                    {
                        UserEnable = !arySwitchEnableStates[r].UserDisabled;
                        FlowEnable = !arySwitchEnableStates[r].LowFlowDisabled;
                    }

                    // Only a positive impedance makes the step count as present. Zero or negative
                    // values hide the picture.
                    bool CalcEnableState = (dblSwValue > 0);
                    bool CalcClickEnable = UserEnable && (FlowEnable || IgnoreLowFlow);
                    bool NewShowState = (breakerEnabled && CalcEnableState);

                    cbSwitch.Visible = NewShowState;
                }
            }
        }

        /// <summary>
        /// Builds the text for each step button: a power line, a reactive line when hasVAR is set,
        /// and an amps line when the setting asks for it. Single-phase mode swaps in the
        /// SinglePhaseFor values. SmallestKW and SmallestKVAR are running minima over positive
        /// values, shared with the caller by ref. NaN means unset, so the caller seeds them with
        /// NaN or a previous minimum.
        /// </summary>
        public static void UpdateSwitchButtons(Button[] btSteps, PowerTriangle[] swDeratedPowerValues, bool isAlarms, bool useSinglePhaseMode, ref double SmallestKW, ref double SmallestKVAR)
        {
            double LargestKW = double.NaN;
            double LargestKVAR = double.NaN;

            int iKwDigits = SettingsHandler.DisplayDigits.StepButtonKW;
            int iKvarDigits = SettingsHandler.DisplayDigits.StepButtonKVAR;
            int iAmpDigits = SettingsHandler.DisplayDigits.StepButtonAmps;

            bool bShowAmps = SettingsHandler.Individual.ShowAmpRatingOnButtons;

            int iHighest = Math.Max(swDeratedPowerValues.Length, btSteps.Length);
            for (int r = 0; r < iHighest; r++)
            {
                double dblDerated_KW = 0;

                // Fix, maintained both P-Q-S.
                double dblDerated_KVAR = 0;
                double dblDerated_Amp = 0;
                double dblDerated_VA = 0;

                double dblDerated_Z = 0;
                bool hasVAR = false;

                // Steps beyond the value array keep all zeros, so their button text is built from
                // zeros and the button is hidden because Z stays 0.
                if (r < swDeratedPowerValues.Length)
                {
                    PowerTriangle swv = swDeratedPowerValues[r];
                    dblDerated_KW = swv.KW;
                    dblDerated_Amp = swv.SystemAmps;

                    dblDerated_KVAR = swv.KVAR;
                    dblDerated_VA = swv.KVA;

                    if (useSinglePhaseMode)
                    {
                        dblDerated_KW = swv.SinglePhaseForKW;
                        dblDerated_Amp = swv.SinglePhaseForAmps;

                        dblDerated_KVAR = swv.SinglePhaseForKVAR;
                        dblDerated_VA = swv.SinglePhaseForKVA;
                    }

                    dblDerated_Z = swDeratedPowerValues[r].ImpedanceZ;
                    hasVAR = swDeratedPowerValues[r].hasVAR;

                    if (dblDerated_KW > 0)
                    {
                        // Only positive values count. Example: KW values 5, 0 and 2.5 with
                        // SmallestKW starting at NaN give 5, then stay at 5, then drop to 2.5.
                        if (double.IsNaN(SmallestKW) || (dblDerated_KW < SmallestKW)) SmallestKW = dblDerated_KW;
                    }
                    if (dblDerated_KW > 0)
                    {
                        if (double.IsNaN(LargestKW) || (dblDerated_KW > LargestKW)) LargestKW = dblDerated_KW;
                    }

                    if (dblDerated_KVAR > 0)
                    {
                        if (double.IsNaN(SmallestKVAR) || (dblDerated_KVAR < SmallestKVAR)) SmallestKVAR = dblDerated_KVAR;
                    }
                    if (dblDerated_KVAR > 0)
                    {
                        if (double.IsNaN(LargestKVAR) || (dblDerated_KVAR > LargestKVAR)) LargestKVAR = dblDerated_KVAR;
                    }
                }

                // Lines are joined with CRLF so a multi-line button shows one quantity per line.
                string sStepText = UNITS.DoubleToSIUnit(dblDerated_KW, 1, "W", iKwDigits, true);
                if (hasVAR)
                    sStepText += "\r\n" + UNITS.DoubleToSIUnit(dblDerated_KVAR, 1, "VAR", iKvarDigits, true);
               
                if (bShowAmps)
                    sStepText += "\r\n" + UNITS.DoubleToSIUnit(dblDerated_Amp, 0, "A", iAmpDigits, true);

                if (r < btSteps.Length)
                {
                    Button btStep = btSteps[r];
                    btStep.Text = sStepText;

                    // Fetch Hardware enable.
                    SoftIOBitMask Sw_SBit_0 =
                        (SoftIOBitMask)(uint)Math.Pow(2.0, r + 4);
                    // This is the same hardware-bit check as in UpdateSwitchVisuals: step r maps
                    // to the enum value 2^(r+4).
                    bool breakerEnabled =
                        (Enum.IsDefined(typeof(SoftIOBitMask), Sw_SBit_0) && (Sw_SBit_0 != SoftIOBitMask.NA)) ? true : false;

                    bool CalcEnableState = (dblDerated_Z > 0);
                    // Any alarm hides every step button, whatever its impedance.
                    CalcEnableState &= !isAlarms; // Force not allowed during alarms.

                    btStep.Visible = (breakerEnabled && CalcEnableState);
                }
            }
        }

        /// <summary>
        /// Loops only over the power array and indexes swDeratedAmps with the same index, so that
        /// array must be at least as long or this throws. The text uses Math.Round. Example: 12.345
        /// kW with 1 digit gives "12.3 KW". Buttons are both enabled and shown only for positive kW
        /// with the hardware bit present.
        /// </summary>
        public static void ___UpdateSwitchButtons(Button[] btSteps, PowerTriangle[] swDeratedPowerValues, double[] swDeratedAmps, ref double SmallestKW)
        {
            double LargestKW = double.NaN;

            int iKwDigits = SettingsHandler.DisplayDigits.StepButtonKW;
            int iAmpDigits = SettingsHandler.DisplayDigits.StepButtonAmps;

            bool bShowAmps = SettingsHandler.Individual.ShowAmpRatingOnButtons;

            for (int r = 0; r < swDeratedPowerValues.Length; r++)
            {
                double dblDerated_KW = swDeratedPowerValues[r].KW;

                if (dblDerated_KW > 0)
                {
                    if (double.IsNaN(SmallestKW) || (dblDerated_KW < SmallestKW)) SmallestKW = dblDerated_KW;
                }
                if (dblDerated_KW > 0)
                {
                    if (double.IsNaN(LargestKW) || (dblDerated_KW > LargestKW)) LargestKW = dblDerated_KW;
                }

                double dblDerated_Z = swDeratedAmps[r];

                if (r < btSteps.Length)
                {
                    Button btStep = btSteps[r];

                    string sStepText = Math.Round(dblDerated_KW, iKwDigits).ToString() + " KW";
                    if (bShowAmps)
                        sStepText += "\r\n" + Math.Round(dblDerated_Z, iAmpDigits).ToString() + " Amps";
                    btStep.Text = sStepText;

                    // Fetch Hardware enable.
                    SoftIOBitMask Sw_SBit_0 =
                        (SoftIOBitMask)(uint)Math.Pow(2.0, r + 4);
                    bool breakerEnabled =
                        (Enum.IsDefined(typeof(SoftIOBitMask), Sw_SBit_0) && (Sw_SBit_0 != SoftIOBitMask.NA)) ? true : false;

                    bool CalcEnableState = (dblDerated_KW > 0);

                    btStep.Enabled = CalcEnableState;
                    btStep.Visible = (breakerEnabled && CalcEnableState);
                }
            }
        }
        /// <summary>
        /// Works like the PowerTriangle overload, but the values are bare kW numbers. swDeratedAmps
        /// must again be at least as long as swDeratedVals.
        /// </summary>
        public static void ___UpdateSwitchButtons(Button[] btSteps, double[] swDeratedVals, double[] swDeratedAmps, ref double SmallestKW)
        {
            double LargestKW = double.NaN;

            int iKwDigits = SettingsHandler.DisplayDigits.StepButtonKW;
            int iAmpDigits = SettingsHandler.DisplayDigits.StepButtonAmps;

            bool bShowAmps = SettingsHandler.Individual.ShowAmpRatingOnButtons;

            for (int r = 0; r < swDeratedVals.Length; r++)
            {
                double dblDerated_KW = swDeratedVals[r];

                if (dblDerated_KW > 0)
                {
                    if (double.IsNaN(SmallestKW) || (dblDerated_KW < SmallestKW)) SmallestKW = dblDerated_KW;
                }
                if (dblDerated_KW > 0)
                {
                    if (double.IsNaN(LargestKW) || (dblDerated_KW > LargestKW)) LargestKW = dblDerated_KW;
                }

                double dblDerated_Z = swDeratedAmps[r];

                if (r < btSteps.Length)
                {
                    Button btStep = btSteps[r];

                    string sStepText = Math.Round(dblDerated_KW, iKwDigits).ToString() + " KW";
                    if (bShowAmps)
                        sStepText += "\r\n" + Math.Round(dblDerated_Z, iAmpDigits).ToString() + " Amps";
                    btStep.Text = sStepText;

                    // Fetch Hardware enable.
                    SoftIOBitMask Sw_SBit_0 =
                        (SoftIOBitMask)(uint)Math.Pow(2.0, r + 4);
                    bool breakerEnabled =
                        (Enum.IsDefined(typeof(SoftIOBitMask), Sw_SBit_0) && (Sw_SBit_0 != SoftIOBitMask.NA)) ? true : false;

                    bool CalcEnableState = (dblDerated_KW > 0);

                    btStep.Enabled = CalcEnableState;
                    btStep.Visible = (breakerEnabled && CalcEnableState);
                }
            }
        }


        /// <summary>
        /// Any nonzero mask shows the red LED and zero shows the green one. The label shows the
        /// mask as eight hex digits, so 5 becomes "0x00000005". It is visible only when the mask is
        /// nonzero. The font is taken from the label first, then the button, then the picture box.
        /// </summary>
        public static void UpdateAlarmSection(Button btAlarmsAll, uint AlarmsToUse, PictureBox pbAlarmPattern = null, Label lblAlarmCode = null)
        {
            Font f = null;

            // At least 1 alarm active.
            var bal1p = AlarmsToUse != 0;


            if (btAlarmsAll != null)
            {
                f = btAlarmsAll.Font;

                btAlarmsAll.BackgroundImage = (bal1p) ?
                    Buttons.AlarmTriggered :
                    Buttons.AlarmOK;
            }

            if (lblAlarmCode != null)
            {
                f = lblAlarmCode.Font;

                lblAlarmCode.Visible = bal1p;
                lblAlarmCode.Text = "0x" + AlarmsToUse.ToString("X8");
                // new Color() clears the label's background when there is no alarm.
                lblAlarmCode.BackColor = (AlarmsToUse > 0) ? Color.Red : new Color();
            }

            if (pbAlarmPattern != null)
            {
                // Text drawn through CreateGraphics lands only on the current surface, so the next
                // repaint of the picture box erases it.
                using (var gfxBeep = pbAlarmPattern?.CreateGraphics())
                {
                    if (f == null) f = pbAlarmPattern.Font;

                    gfxBeep.DrawString("Tap for info", f, Brushes.Black, 3, 3);
                }
            }
        }

        /// <summary>
        /// Checks 32 bits. Button r uses bit r of each mask, so r=3 tests 8. A disabled alarm shows
        /// no image, a set alarm shows red and any other alarm shows green. Buttons past index 31
        /// are never touched.
        /// </summary>
        public static void ___UpdateAlarmButtons(Button[] btAlarms, uint AlarmsEnabledMask,
              uint AlarmsToUse)
        {
            for (int r = 0; r < 32; r++)
            {
                var sb_sBit_0 = (SoftAlarmBitMask)(uint)Math.Pow(2.0, r);


                bool bIsEnabled = (AlarmsEnabledMask.IsSet(sb_sBit_0));
                bool isSet = (AlarmsToUse.IsSet(sb_sBit_0));


                if (r < btAlarms.Length)
                {
                    var button = btAlarms[r];

                    button.Enabled = bIsEnabled;
                    button.BackgroundImage = (!bIsEnabled) ? null :
                        (isSet) ? Buttons.AlarmTriggered :
                        Buttons.AlarmOK;
                }
            }
        }
        #endregion Data Updates

        #region Button State Helpers
        /// <summary>
        /// Set and NotSet share their values with Active and NotActive, so the two names cannot be
        /// told apart at run time.
        /// </summary>
        public enum ButtonState
        {
            Active = 0,
            NotActive = 1,
            Disabled = 2,
            Set = Active,
            NotSet = NotActive
        }
        /// <summary>
        /// Reads back the state that SetButtonState stored in Tag. A null button, or a Tag that
        /// holds no ButtonState, counts as Disabled.
        /// </summary>
        public static ButtonState ButtonStateFromButton(Button bt)
        {
            ButtonState retState = ButtonState.Disabled;
            if (bt != null)
            {
                ButtonState? p = bt.Tag as ButtonState?;
                if (p != null)
                {
                    retState = (ButtonState)p;
                }
            }
            return retState;
        }
        /// <summary>
        /// The state is stored in Tag before the image is applied, which is what
        /// ButtonStateFromButton relies on. The button is enabled unless the state is Disabled.
        /// </summary>
        public static void SetButtonState(ResourceManager rm, Button bt, ButtonState bState)
        {
            if (bt != null)
            {
                bt.Tag = bState;
                BlankButtonFromResource(rm, bt, bState);

                if (bState == ButtonState.Disabled)
                    bt.Enabled = false;
                else
                    bt.Enabled = true;
            }
        }
        /// <summary>
        /// The image always comes from Properties.Buttons.ResourceManager, whatever rm is. Enabled
        /// changes only when AlsoDoEnable is true.
        /// </summary>
        public static void SetButtonState(ResourceManager rm, Button bt, ButtonState bState, bool AlsoDoEnable)
        {
            if (bt != null)
            {
                bt.Tag = bState;
                BlankButtonFromResource(Properties.Buttons.ResourceManager, bt, bState);

                if (AlsoDoEnable)
                {
                    bt.Enabled = (bState == ButtonState.Disabled) ? false : true;
                }
            }
        }

        /// <summary>
        /// Uses State_ON and State_OFF as the label colors.
        /// </summary>
        public static void SetUIToggleControlState(Label lbl, Button btTrue, Button btFalse, bool? State, string strNullState = "-?-")
        {
            SetUIToggleControlState(lbl, btTrue, btFalse, State, strNullState, Colors.State_ON, Colors.State_OFF);
        }
        /// <summary>
        /// With a value, the label shows the text of the matching button in cOne or cZero, that
        /// button gets the Active bitmap and the other gets NotActive. With null, the label shows
        /// strNullState in black and both buttons are not active. The button for the current state
        /// must be non-null, because its Text is read. Refresh repaints at once.
        /// </summary>
        public static void SetUIToggleControlState(Label lbl, Button btTrue, Button btFalse, bool? State, string strNullState, Color cOne, Color cZero)
        {
            string TF = strNullState;
            Color TFColor = Color.Black;
            ButtonState TState = ButtonState.NotActive;
            ButtonState FState = ButtonState.NotActive;

            if (State != null)
            {
                TF = (State == true) ?
                    btTrue.Text :
                    btFalse.Text;
                TFColor = (State == true) ? cOne : cZero;

                if (State == true)
                    TState = ButtonState.Active;

                if (State == false)
                    FState = ButtonState.Active;
            }

            if (lbl != null)
            {
                lbl.Text = TF;
                lbl.ForeColor = TFColor;
                lbl.Refresh();
            }

            if (btTrue != null)
            {
                BlankButtonFromResource(Properties.Buttons.ResourceManager, btTrue, TState);
                btTrue.Refresh();
            }

            if (btFalse != null)
            {
                BlankButtonFromResource(Properties.Buttons.ResourceManager, btFalse, FState);
                btFalse.Refresh();
            }
        }
        #endregion Button State Helpers

        #region DataGridView Customization

        /// <summary>
        /// DoubleBuffered is protected on Control, so reflection with Instance | NonPublic is
        /// needed to set it from outside. If the property cannot be found, nothing happens.
        /// </summary>
        public static void SetDoubleBufferState(DataGridView dgv, bool dblBuffState)
        {
            if (dgv != null)
            {
                // Apply some removed items....
                Type objType = dgv.GetType();
                System.Reflection.PropertyInfo dbProp = objType.GetProperty("DoubleBuffered",
                    System.Reflection.BindingFlags.Instance |
                    System.Reflection.BindingFlags.NonPublic);
                if (dbProp != null)
                {
                    dbProp.SetValue(dgv, dblBuffState);
                }
            }
        }


        public static void CenterColumns(DataGridView dgv)
        {
            if (dgv != null)
            {
                foreach (DataGridViewColumn c in dgv.Columns)
                {
                    var ah = c.HeaderCell.Style;

                    var ac = c.DefaultCellStyle;
                    const
                    DataGridViewContentAlignment acShared
                        = DataGridViewContentAlignment.MiddleCenter;

                    // The chained assignment centers both the header cell and the body cells.
                    ac.Alignment = ah.Alignment = acShared;
                }
            }
        }
        /// <summary>
        /// Names missing from the grid are skipped. A null name array throws in the foreach.
        /// </summary>
        public static void CenterColumns(DataGridView dgv, string[] aryCols)
        {
            if (dgv != null)
            {
                foreach (string sCN in aryCols)
                {
                    if (dgv.Columns.Contains(sCN))
                    {
                        DataGridViewColumn c = dgv.Columns[sCN];

                        var ah = c.HeaderCell.Style;

                        var ac = c.DefaultCellStyle;
                        const
                        DataGridViewContentAlignment acShared
                            = DataGridViewContentAlignment.MiddleCenter;

                        ac.Alignment = ah.Alignment = acShared;
                    }
                }
            }
        }

        /// <summary>
        /// Every row must be bound to a DataRowView, or the cast throws, and the table needs a bool
        /// "State" column. Deleted and detached rows are skipped, because their current values
        /// cannot be read.
        /// </summary>
        public static void ColorizeDataGridViewCx(DataGridView dgv)
        {
            foreach (DataGridViewRow row in dgv.Rows)
            {
                DataRow dr = ((DataRowView)row.DataBoundItem).Row;
                if (dr != null)
                {
                    if ( (dr.RowState == DataRowState.Deleted) || (dr.RowState == DataRowState.Detached) )
                    {

                    }
                    else
                    {
                        var IsOnline = (bool)dr["State"];

                        row.DefaultCellStyle.BackColor = (IsOnline) ?
                            Colors.Connected :
                            Colors.Disconnected;
                        row.DefaultCellStyle.SelectionBackColor = (IsOnline) ?
                            Colors.ConntectedSelected :
                            Colors.DisconnectedSelected;
                    }
                }
            }
        }

        /// <summary>
        /// Colors the whole grid in one pass. Each row's background follows its online state. Cells
        /// in the alarm columns turn red when the connection reports alarms. The Version cell turns
        /// gold when the version comparison is nonzero. A style is written only when it differs.
        /// The count of rows whose background changed and rows already right goes to the console.
        /// </summary>
        public static void dnu_DataGridViewColorization(DataGridView dgv)
        {
            int iWL = 0;
            int iWh = 0;
            DataGridViewColumn dbgvModBH = null;
            List<DataGridViewColumn> lsAlarms = new List<DataGridViewColumn>();


            foreach (DataGridViewColumn pg in dgv.Columns)
            {
                string sTrimmed = pg.Name;
                if (sTrimmed == "Version")
                    dbgvModBH = dgv.Columns["Version"];
                if (aryAlarmColumnNames.Contains(pg.Name))
                    lsAlarms.Add(pg);
            }

            


            for (int i = 0; i < dgv.Rows.Count; i++)
            {
                DataGridViewRow row = dgv.Rows[i];
                // An unbound row yields a null DataRow and is skipped instead of throwing.
                DataRow dr = ((DataRowView)row.DataBoundItem)?.Row;
                if (dr != null)
                {
                    if ((dr.RowState == DataRowState.Deleted) || (dr.RowState == DataRowState.Detached))
                    {

                    }
                    else
                    {
                        bool IsOnline = (bool)dr["State"];

                        RxVersion TheVersion = new RxVersion();
                        BoardRevision? TheFirmwareBoardVersion = null;

                        // Object has it.
                        Color IsOnlineBG = (IsOnline) ?
                            Colors.Connected :
                            Colors.Disconnected;
                        Color IsOnlineSelBG = (IsOnline) ?
                            Colors.ConntectedSelected :
                            Colors.DisconnectedSelected;

                        if (row.DefaultCellStyle.BackColor != IsOnlineBG)
                        {
                            row.DefaultCellStyle.BackColor = IsOnlineBG;
                            iWL++;
                        }
                        else
                            iWh++;

                        if (row.DefaultCellStyle.SelectionBackColor != IsOnlineSelBG)
                            row.DefaultCellStyle.SelectionBackColor = IsOnlineSelBG;


                        bool bInAlarmState = false;
                        // The "Obj" column holds the connection. Only the two connection types
                        // below are read. Any other object leaves the row out of alarm and with no
                        // board version.
                        object o = dr["Obj"];
                        LoadbankTCPThreadConnection LBTCP = o as LoadbankTCPThreadConnection;

                        if (LBTCP != null)
                        {
                            bInAlarmState = (LBTCP.LastPayload.Alarms != 0);
                            TheVersion = LBTCP.LastModel.oVersion;
                            TheFirmwareBoardVersion = LBTCP.LastModel.TheBoardGeneration;
                        }
                        else
                        {
                            SigmaTCPThreadConnection STTCP = o as SigmaTCPThreadConnection;
                            if (STTCP != null)
                            {
                                bInAlarmState = STTCP.LastGlobalPayload.isAlarmsOrFaulted;
                            }
                        }

                        // If not online show as different colored.
                        Color NotInAlarm = row.DefaultCellStyle.BackColor;
                        Color NotInAlarmSel = row.DefaultCellStyle.SelectionBackColor;

                        // By Column color.
                        Color InAlarmBG = (bInAlarmState) ? Colors.InAlarmState : NotInAlarm;
                        // Cells not in alarm take the row's current colors, which were just set
                        // from its online state, so the row step must run first.
                        Color InAlarmSelBG = (bInAlarmState) ? Colors.InAlarmStateSelected : NotInAlarmSel;

                        foreach (DataGridViewColumn pg in lsAlarms)
                        {
                            DataGridViewCellStyle ds = row.Cells[pg.Index].Style;

                            // Set BG coclor.
                            if (ds.BackColor != InAlarmBG)
                            {
                                ds.BackColor = InAlarmBG;
                            }
                            if (ds.SelectionBackColor != InAlarmBG)
                            {
                                ds.SelectionBackColor = InAlarmSelBG;
                            }
                        }


                        if ( (dbgvModBH != null) && (TheFirmwareBoardVersion != null) )
                        {
                            // Set BG Color.
                            bool bIsBehind = false;
                            // TheFirmwareBoardVersion is only set for Loadbank connections, so the
                            // Version cell is recolored only for them. Any nonzero comparison
                            // result marks it.
                            bIsBehind = ((int)Program.CompareVersionToPackagedVersion(TheVersion, TheFirmwareBoardVersion.Value) != 0);
                            Color VersionBehindBG = (bIsBehind) ?
                                Colors.VersionBehind :
                                row.DefaultCellStyle.BackColor;
                            Color VersionBehindSelBG = (bIsBehind) ?
                                Colors.VersionBehindSelected :
                                row.DefaultCellStyle.SelectionBackColor;

                            DataGridViewCellStyle ds = row.Cells[dbgvModBH.Index].Style;

                            if (ds.BackColor != VersionBehindBG)
                            {
                                ds.BackColor = VersionBehindBG;
                            }
                            if (ds.SelectionBackColor != VersionBehindSelBG)
                            {
                                ds.SelectionBackColor = VersionBehindSelBG;
                            }
                        }
                    }
                }
            }


            Console.WriteLine(DateTime.Now.ToString() + " ::: Adj:" + iWL.ToString() + ", NOT Adj:" + iWh.ToString());
        }
        /// <summary>
        /// Meant for a CellFormatting handler. It writes the cell colors into e.CellStyle for this
        /// formatting pass and also updates the row's default colors. It returns early when the
        /// bound BindingSource has no Current item. Header cells and out-of-range indexes are
        /// ignored.
        /// </summary>
        public static void DataGridViewColorization(DataGridView dgv, DataGridViewCellFormattingEventArgs e)
        {
            if (dgv != null)
            {
                // Negative indexes, such as the header row or a row's header cell, and indexes out
                // of range are ignored.
                if (e.RowIndex > -1 && e.RowIndex < dgv.Rows.Count && e.ColumnIndex > -1 && e.ColumnIndex < dgv.Columns.Count)
                {
                    int i = e.RowIndex;
                    int v = e.ColumnIndex;
                    DataGridViewCellStyle ss = e.CellStyle;
                    DataGridViewRow row = dgv.Rows[i];
                    BindingSource bping = dgv.DataSource as BindingSource;
                    if (bping != null)
                    {
                        if (bping.Current == null)
                        { // This fixes a glitch where BindingSource and DataTable are out of sync. "Current" is NULL.
                            return;
                        }
                    }
                    DataRow dr = ((DataRowView)row.DataBoundItem)?.Row;
                    if (dr != null)
                    {
                        if ((dr.RowState == DataRowState.Deleted) || (dr.RowState == DataRowState.Detached))
                        {

                        }
                        else
                        {
                            bool IsOnline = (bool)dr["State"];
                            var o = dr["Obj"];

                            // Object has it.
                            Color IsOnlineBG = (IsOnline) ? 
                                Colors.Connected : 
                                Colors.Disconnected;
                            Color IsOnlineSelBG = (IsOnline) ?
                                Colors.ConntectedSelected :
                                Colors.DisconnectedSelected;

                            // Row colors are set before the cell checks, so the fallback colors of
                            // the alarm and version cells already reflect the current online
                            // state.
                            if (row.DefaultCellStyle.BackColor != IsOnlineBG)
                                row.DefaultCellStyle.BackColor = IsOnlineBG;
                            if (row.DefaultCellStyle.SelectionBackColor != IsOnlineSelBG)
                                row.DefaultCellStyle.SelectionBackColor = IsOnlineSelBG;


                            // Coloriztion avenues...
                            DataGridViewColumn vCol = dgv.Columns[v];
                            // Hidden columns get only the row colors and no cell coloring.
                            if (vCol.Visible)
                            {
                                LoadbankTCPThreadConnection LBTCP = o as LoadbankTCPThreadConnection;
                                SigmaTCPThreadConnection SIGTCP = o as SigmaTCPThreadConnection;

                                
                                // ColumnNames:   as number 3.
                                //      *) LoadbankTCPThreadConnection [Model, Serial#, Alarms]
                                //      *) SigmaTCPThreadConnection    [Model, Idx (as SerialNumber), Alarms]
                                if (aryAlarmColumnNames.Contains(vCol.Name))
                                {
                                    bool bInAlarmState = false;
                                    
                                    // Object has it.
                                    if (LBTCP != null)
                                        bInAlarmState = (LBTCP.LastPayload.Alarms != 0);
                                    else if (SIGTCP != null)
                                        bInAlarmState = SIGTCP.LastGlobalPayload.isAlarmsOrFaulted;

                                    // If not online show as different colored.
                                    Color NotInAlarm = row.DefaultCellStyle.BackColor;
                                    Color NotInAlarmSel = row.DefaultCellStyle.SelectionBackColor;

                                    Color InAlarmBG = (bInAlarmState) ? Colors.InAlarmState : NotInAlarm;
                                    Color InAlarmSelBG = (bInAlarmState) ? Colors.InAlarmStateSelected : NotInAlarmSel;

                                    if (ss.BackColor != InAlarmBG)
                                    {
                                        ss.BackColor = InAlarmBG;
                                    }
                                    if (ss.SelectionBackColor != InAlarmBG)
                                    {
                                        ss.SelectionBackColor = InAlarmSelBG;
                                    }
                                }

                                // Only Loadbank connections can mark the Version cell. For any
                                // other object, lbmd is null and the cell keeps the row colors.
                                if (vCol.Name == "Version")
                                {
                                    bool bIsBehind = false;

                                    // Object has it.
                                    LoadbankModelData lbmd = LBTCP?.LastModel;
                                    if (lbmd != null) 
                                    {
                                        bIsBehind = ((int)Program.CompareVersionToPackagedVersion(lbmd.oVersion, lbmd.TheBoardGeneration) != 0);
                                    }

                                    // If not online show as different colored.
                                    Color Behind = row.DefaultCellStyle.BackColor;
                                    Color BehindSel = row.DefaultCellStyle.SelectionBackColor;

                                    Color VersionBehindBG = (bIsBehind) ? 
                                        Colors.VersionBehind :
                                        Behind;
                                    Color VersionBehindSelBG = (bIsBehind) ?
                                        Colors.VersionBehindSelected :
                                        BehindSel;

                                    

                                    if (ss.BackColor != VersionBehindBG)
                                    {
                                        ss.BackColor = VersionBehindBG;
                                    }
                                    if (ss.SelectionBackColor != VersionBehindSelBG)
                                    {
                                        ss.SelectionBackColor = VersionBehindSelBG;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion DataGridView Customization

        /// <summary>
        /// The sort string is the column name, a space and the direction, such as "Model DESC". The
        /// DataTable is only used to confirm that the column exists. The sort goes to the binding
        /// source and view, and nothing happens if the column is absent.
        /// </summary>
        public static void ApplySortColumn(DataTable dt, DataView dv, BindingSource bs, string strSortColumn, string strSortDirection)
        {
            string s = strSortColumn + " " + strSortDirection;
            if (dt != null && dt.Columns.Contains(strSortColumn))
            {
                if (bs != null)
                {
                    bs.Sort = s;
                }
                if (dv != null)
                {
                    dv.Sort = s;
                }
            }
        }
        /// <summary>
        /// Passes the sorted column's name and "ASC", "DESC" or an empty string to the callbacks,
        /// then calls Nodes.AutoSaveCluster. The saved strings fit ApplySortColumn. If nothing is
        /// sorted, no callback runs and nothing is saved.
        /// </summary>
        public static void SaveSortColumn(DataGridView dgv, Action<string> pSortColumn, Action<string> pSortDirection)
        {
            var rule = dgv?.SortedColumn;
            if (rule != null)
            {
                string s = rule.Name;
                string d = "";
                if (dgv.SortOrder == SortOrder.Ascending)
                    d = "ASC";
                else if (dgv.SortOrder == SortOrder.Descending)
                    d = "DESC";

                // Save.
                if (pSortColumn != null) pSortColumn(s);
                if (pSortDirection != null) pSortDirection(d);

                // Use configuration resources.
                Nodes.AutoSaveCluster();
            }
        }

        #region Column Control
        /// <summary>
        /// Sets the display format of each listed column that exists. Other columns keep their
        /// format.
        /// </summary>
        public static void SetFormatString(DataGridView dgv, string[] aryCols, string strFormat)
        {
            if (dgv != null & aryCols != null)
            {
                foreach (string sCN in aryCols)
                {
                    if (dgv.Columns.Contains(sCN))
                        dgv.Columns[sCN].DefaultCellStyle.Format = strFormat;
                }
            }
        }
        /// <summary>
        /// Only hides columns and never shows any. Names are matched case-sensitively through
        /// List.Contains, and a null list throws.
        /// </summary>
        public static void HideColumnsExcept(DataGridView dgv, IEnumerable<string> ColsToKeep)
        {
            List<string> lsCols = new List<string>(ColsToKeep);
            foreach (DataGridViewColumn vCol in dgv.Columns)
            {
                if (!lsCols.Contains(vCol.Name))
                    vCol.Visible = false;
            }
        }
        /// <summary>
        /// Hides only the listed columns that exist. Their matching is case-sensitive, as in
        /// HideColumnsExcept.
        /// </summary>
        public static void HideColumns(DataGridView dgv, IEnumerable<string> ColsToHide)
        {
            List<string> lsCols = new List<string>(ColsToHide);
            foreach (DataGridViewColumn vCol in dgv.Columns)
            {
                if (lsCols.Contains(vCol.Name))
                    vCol.Visible = false;
            }
        }
        public static void SetColumnVisibility(DataGridView dgv, string[] aryCols, bool VisibileState)
        {
            if (dgv != null)
            {
                foreach (string sCN in aryCols)
                {
                    if (dgv.Columns.Contains(sCN))
                        dgv.Columns[sCN].Visible = VisibileState;
                }
            }
        }

        /// <summary>
        /// All listed columns share the one static 7 pt font object.
        /// </summary>
        public static void SetColumnFontSmall(DataGridView dgv, string[] aryCols)
        {
            if (dgv != null & aryCols != null)
            {

                foreach (string sCN in aryCols)
                {
                    if (dgv.Columns.Contains(sCN))
                    {
                        dgv.Columns[sCN].HeaderCell.Style.Font = font_dgvParameters;
                        dgv.Columns[sCN].DefaultCellStyle.Font = font_dgvParameters;
                    }
                }
            }
        }


        /// <summary>
        /// ColumnWidth is the local null, so iWidth is 0 for every column and each visible column
        /// is set to AllCells auto-size. Hidden columns are left as they are, and strWho only
        /// appears in the log lines.
        /// </summary>
        public static void AssignColumnWidths(string strWho, DataGridView dgv)
        {
            if (dgv != null)
            {
                Func<string, int> ColumnWidth = null; // Column name resource.
                if (ColumnWidth == null)
                {
                }
                else
                    Console.WriteLine("[" + strWho + "] is still passing a width function, fix that!");


                foreach (DataGridViewColumn pgc in dgv.Columns)
                {
                    if (pgc.Visible)
                    {
                        int iWidth = (ColumnWidth != null) ? ColumnWidth(pgc.Name) : 0;

                        if (iWidth > 0)
                        {
                            pgc.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                            pgc.Width = iWidth;
                        }
                        else
                        {
                            pgc.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

                            if (ColumnWidth != null)
                                Console.WriteLine("[" + strWho + "] No width set for {0}", pgc.Name);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// EnableHeadersVisualStyles must be false, or visual styles would override the header
        /// colors set here. A null color leaves that part of the header unchanged.
        /// </summary>
        public static void AssignColumnHeaderColors(DataGridView dgv, string[] aryCols, Color? BackColor, Color? ForeColor)
        {
            if (dgv != null)
            {
                dgv.EnableHeadersVisualStyles = false;

                foreach (string sCN in aryCols)
                {
                    if (dgv.Columns.Contains(sCN))
                    {
                        DataGridViewColumn pg = dgv.Columns[sCN];

                        // Back
                        if (BackColor != null)
                        {
                            pg.HeaderCell.Style.BackColor = BackColor.Value;
                        }

                        // Fore
                        if (ForeColor != null)
                        {
                            pg.HeaderCell.Style.ForeColor = ForeColor.Value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each call creates a new Font with the 7 pt family and size and the chosen style. The
        /// previous font is not disposed here.
        /// </summary>
        public static void SetFontSmall(CheckBox cb, bool BeBold = false)
        {
            if (cb != null)
            {
                cb.Font = new Font(font_dgvParameters, (BeBold) ? FontStyle.Bold : FontStyle.Regular);
                cb.Refresh();
            }
        }
        public static void SetFontSmall(Button bt, bool BeBold = false)
        {
            if (bt != null)
            {
                bt.Font = new Font(font_dgvParameters, (BeBold) ? FontStyle.Bold : FontStyle.Regular);
                bt.Refresh();
            }
        }
        #endregion Column Control

        #region Adjust Fonts & Controls
        /// <summary>
        /// Changes the row template height by the difference in font height. Example: a font going
        /// from 12 to 16 px adds 4. RowTemplate only affects rows created after the change.
        /// </summary>
        public static void __AdjustFont(DataGridView dgv, Font F)
        {
            if (dgv != null && F != null)
            {
                int m = (dgv.DefaultCellStyle.Font.Height);
                dgv.DefaultCellStyle.Font = F;
                int AfterChangeHEight = (dgv.DefaultCellStyle.Font.Height);
                dgv.RowTemplate.Height += (AfterChangeHEight - m);
            }
        }
        /// <summary>
        /// Both adjustments are clamped to the range -10 to 50, so a setting of 80 becomes 50 and
        /// -25 becomes -10.
        /// </summary>
        public static void AdjustRowsHeight(DataGridView dgv)
        {
            int iAdj = SettingsHandler.Environment.ColumnHeaderHeightAdjust;
            iAdj = Math.Max(-10, Math.Min(iAdj, 50));

            int iRowAdj = SettingsHandler.Environment.RowHeightAdjust;
            iRowAdj = Math.Max(-10, Math.Min(iRowAdj, 50));

            AdjustRowsHeight(dgv, iAdj, iRowAdj);
        }
        /// <summary>
        /// The adjustments are added to the current heights, so calling this again adds them again.
        /// </summary>
        public static void AdjustRowsHeight(DataGridView dgv, int HeaderAdj, int RowAdj)
        {
            if (dgv != null)
            {
                int headerHeight = (dgv.ColumnHeadersHeight);
                dgv.ColumnHeadersHeight = headerHeight + HeaderAdj;

                int iHeightTemplate = (dgv.RowTemplate.Height);
                dgv.RowTemplate.Height = iHeightTemplate + RowAdj;
            }
        }
        public static void __AdjustColumnHeight(DataGridView dgv, int Adj)
        {
            if (dgv != null)
            {
                int headerHeight = (dgv.ColumnHeadersHeight);
                dgv.ColumnHeadersHeight = headerHeight + Adj;
            }
        }

        /// <summary>
        /// Makes the grid read-only with single full-row selection and fill-width columns.
        /// DisableResizing keeps the header height fixed, which lets ColumnHeadersHeight changes
        /// from AdjustRowsHeight take effect instead of being overridden by auto-sizing.
        /// </summary>
        public static void DoThingsYouMightHaveForgottenToDataGridView(DataGridView dgv)
        {
            if (dgv != null)
            {
                dgv.AllowUserToAddRows = false;
                dgv.AllowUserToDeleteRows = false;
                dgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
                dgv.EditMode = DataGridViewEditMode.EditProgrammatically;
                dgv.MultiSelect = false;
                dgv.ReadOnly = true;
                dgv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            }
        }
        #endregion Adjust Fonts & Controls

        /// <summary>
        /// Centers body and header cells and gives both the shared 7 pt font.
        /// </summary>
        public static void ThemeDataGridView_LBParameters(DataGridView dgv)
        {
            if (dgv != null)
            {
                dgv.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dgv.DefaultCellStyle.Font = font_dgvParameters;

                dgv.ColumnHeadersDefaultCellStyle.Font = font_dgvParameters;
                dgv.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            }
        }

        #endregion Properties & Functions
    }
}
