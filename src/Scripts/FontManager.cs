using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;

namespace BlessGlobalLauncher.Scripts
{
    public class FontManager
    {
        Dictionary<string, PrivateFontCollection> fonts = new Dictionary<string, PrivateFontCollection>();

        public FontManager()
        {
            foreach (string file in Directory.GetFiles(Path.Combine(AppManager.Instance.setupPath, "Font"), "*.ttf"))
            {
                PrivateFontCollection collection = new PrivateFontCollection();
                collection.AddFontFile(file);
                fonts[Path.GetFileNameWithoutExtension(file)] = collection;
            }
        }

        public FontFamily GetFont(string name)
        {
            FontFamily family = fonts[name].Families[0];
            // Mono's libgdiplus measures text of a private font wrongly: an installed family of the same name is taken where there is one.
            return Array.Find(FontFamily.Families, installed => installed.Name == family.Name) ?? family;
        }
    }
}
