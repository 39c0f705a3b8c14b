using System.Drawing;

namespace PGM.Properties
{
    /// <summary>
    /// The form's images. The artwork is not part of the repository: each is a blank placeholder
    /// of the size its picture box shows.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap pulldown { get { return new Bitmap(16, 16); } }
        internal static Bitmap Folder { get { return new Bitmap(24, 24); } }
        internal static Bitmap TABEL2 { get { return new Bitmap(300, 120); } }
        internal static Bitmap logo1 { get { return new Bitmap(68, 47); } }
    }
}
