// Stands in for the skin framework ActiveX control (AxXtremeSkinFramework wrapper,
// XtremeSkinFramework type library). A skin only changes how windows are painted, so loading and
// applying one changes nothing here; the control still serves as the owner window of dialogs.
using System.ComponentModel;
using System.Windows.Forms;

namespace XtremeSkinFramework
{
    public interface SkinFrameworkGlobalSettings
    {
    }
}

namespace AxXtremeSkinFramework
{
    public class AxSkinFramework : Control, ISupportInitialize
    {
        public AxSkinFramework()
        {
            Size = new System.Drawing.Size(0, 0);
        }

        public void BeginInit() { }
        public void EndInit() { }

        public void LoadSkin(string path, string iniFileName) { }
        public void ApplyWindow(int hwnd) { }
    }
}
