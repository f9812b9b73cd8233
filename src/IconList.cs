using System.Drawing;
using System.Windows.Forms;

namespace Obsalin
{
    /// <summary>
    /// The tree's icons: blank 22 px placeholders (list, "All" list, selected).
    /// </summary>
    public static class IconList
    {
        public static ImageList Ionicons22 { get; } = Create();

        private static ImageList Create()
        {
            var list = new ImageList { ImageSize = new Size(22, 22) };
            for (var i = 0; i < 3; i++) list.Images.Add(new Bitmap(22, 22));
            return list;
        }
    }
}
