/*
 * Puts a caption label docked left and a text box filling the rest into one control, exposing the
 * label's text and width and the text box's text, multiline and read-only settings.
 */
using System.Windows.Forms;

namespace BelviliaControls
{
    //Nhãn và ô nhập
    public class VparlblEditBox : UserControl
    {
        private Label lblCaption = new Label();
        private TextBox txtEdit = new TextBox();

        public VparlblEditBox()
        {
            txtEdit.Dock = DockStyle.Fill;
            lblCaption.Dock = DockStyle.Left;
            // Added before the label so the label docks first and the text box fills the space
            // beside it.
            Controls.Add(txtEdit);
            Controls.Add(lblCaption);
        }

        public string BelviliaCaption { get { return lblCaption.Text; } set { lblCaption.Text = value; } }
        public int BelviliaWidth { get { return lblCaption.Width; } set { lblCaption.Width = value; } }
        public bool BelviliaMultiline { get { return txtEdit.Multiline; } set { txtEdit.Multiline = value; } }
        public bool BelviliaReadOnly { get { return txtEdit.ReadOnly; } set { txtEdit.ReadOnly = value; } }
        public string BelviliaText { get { return txtEdit.Text; } set { txtEdit.Text = value; } }
    }
}
