using System.Windows.Forms;

namespace BlessGlobalLauncher
{
    public static class MessageBoxEx
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            return MessageBox.Show(text, caption, buttons);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            return MessageBox.Show(owner, text, caption, buttons);
        }
    }
}
