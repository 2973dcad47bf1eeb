using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;

namespace LoadBankUI.Properties
{
    /// <summary>
    /// The program's images. Each is a blank placeholder of the size the code expects, made in code;
    /// like a generated resource class, every read returns a new object that the caller may dispose.
    /// </summary>
    public static class Resources
    {
        public static ResourceManager ResourceManager { get; } = new CodeResourceManager(typeof(Resources));

        public static Bitmap LED_STATE_RED_128 => Blank(128, 128);
        public static Bitmap LED_STATE_GREEN_128 => Blank(128, 128);
        public static Bitmap LED_STATE_RED_64 => Blank(64, 64);
        public static Bitmap LED_STATE_GREEN_64 => Blank(64, 64);
        public static Bitmap Options1 => Blank(64, 64);
        public static Bitmap Shields_Preview_Icon => Blank(32, 32);
        public static Bitmap Background_100x50 => Blank(100, 50);
        public static Bitmap Warning3D => Blank(50, 50);
        public static Bitmap VelterexPowerSolutions_1550 => Blank(1550, 400);

        /// <summary>The program icon: 16x16 and 32x32 bitmap entries and a 256x256 PNG entry, the largest.</summary>
        public static Icon LogoIcon
        {
            get
            {
                using (MemoryStream ms = new MemoryStream(LogoIconBytes.Value))
                    return new Icon(ms);
            }
        }

        static readonly Lazy<byte[]> LogoIconBytes = new Lazy<byte[]>(BuildIcon);

        internal static Bitmap Blank(int w, int h)
        {
            return new Bitmap(w, h, PixelFormat.Format32bppArgb);
        }

        /// <summary>Writes an .ico file: header, one 16-byte directory entry per image, then the images.</summary>
        static byte[] BuildIcon()
        {
            byte[] png;
            using (Bitmap b = Blank(256, 256))
            using (MemoryStream m = new MemoryStream())
            {
                b.Save(m, ImageFormat.Png);
                png = m.ToArray();
            }
            byte[][] images = { Dib(16), Dib(32), png };
            int[] sizes = { 16, 32, 0 };    // 0 stands for 256 in a directory entry
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                bw.Write((short)0);
                bw.Write((short)1);         // type: icon
                bw.Write((short)images.Length);
                int offset = 6 + 16 * images.Length;
                for (int i = 0; i < images.Length; i++)
                {
                    bw.Write((byte)sizes[i]);
                    bw.Write((byte)sizes[i]);
                    bw.Write((byte)0);      // colour count
                    bw.Write((byte)0);      // reserved
                    bw.Write((short)1);     // planes
                    bw.Write((short)32);    // bits per pixel
                    bw.Write(images[i].Length);
                    bw.Write(offset);
                    offset += images[i].Length;
                }
                foreach (byte[] img in images) bw.Write(img);
                return ms.ToArray();
            }
        }

        /// <summary>A blank square 32bpp icon image: BITMAPINFOHEADER (double height), colour bits, AND mask.</summary>
        static byte[] Dib(int size)
        {
            int maskStride = ((size + 31) / 32) * 4;
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter bw = new BinaryWriter(ms))
            {
                bw.Write(40);
                bw.Write(size);
                bw.Write(size * 2);
                bw.Write((short)1);
                bw.Write((short)32);
                bw.Write(0);
                bw.Write(size * size * 4 + maskStride * size);
                bw.Write(0L);
                bw.Write(0L);
                bw.Write(new byte[size * size * 4]);
                bw.Write(new byte[maskStride * size]);
                return ms.ToArray();
            }
        }
    }

    /// <summary>The button images; named lookups through ResourceManager find the ones defined here.</summary>
    public static class Buttons
    {
        public static ResourceManager ResourceManager { get; } = new CodeResourceManager(typeof(Buttons));

        public static Bitmap FolderClosed_32x32 => Resources.Blank(32, 32);
    }

    /// <summary>
    /// A ResourceManager whose objects are the public static properties of a class; any other
    /// name gives null, as a missing resource does.
    /// </summary>
    internal class CodeResourceManager : ResourceManager
    {
        readonly Type source;

        public CodeResourceManager(Type source) : base(source) { this.source = source; }

        public override object GetObject(string name) { return GetObject(name, null); }

        public override object GetObject(string name, CultureInfo culture)
        {
            PropertyInfo pi = (name == null) ? null : source.GetProperty(name, BindingFlags.Public | BindingFlags.Static);
            return (pi == null || pi.PropertyType == typeof(ResourceManager)) ? null : pi.GetValue(null);
        }

        public override string GetString(string name, CultureInfo culture) { return GetObject(name, culture) as string; }
    }
}
