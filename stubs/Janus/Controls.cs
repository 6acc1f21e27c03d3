// Stand-in for Janus.Windows.UI.Tab, Janus.Windows.Ribbon and Janus.Windows.EditControls:
// plain WinForms controls with the members the form's Designer sets.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Janus.Windows.UI.Tab
{
    public class UITab : TabControl, ISupportInitialize
    {
        public UITabPage InputFocusTab { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class UITabPage : TabPage
    {
    }
}

namespace Janus.Windows.Ribbon
{
    // Only skins the form: keeps its settings.
    public class OfficeFormAdorner : Component, ISupportInitialize
    {
        public OfficeFormAdorner(IContainer container) { container.Add(this); }
        public Form Form { get; set; }
        public Color Office2007CustomColor { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace Janus.Windows.EditControls
{
    public class UIButton : Button
    {
    }
}
