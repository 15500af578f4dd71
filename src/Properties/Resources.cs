using System.Drawing;
using System.IO;

namespace BlessGlobalLauncher.Properties
{
    // The art embedded in the assembly: blank placeholders (icon.ico, background.png).
    internal static class Resources
    {
        internal static Icon icon
        {
            get { return new Icon(Open("icon.ico")); }
        }

        internal static Bitmap background
        {
            get { return new Bitmap(Open("background.png")); }
        }

        static Stream Open(string name)
        {
            return typeof(Resources).Assembly.GetManifestResourceStream(name);
        }
    }
}
