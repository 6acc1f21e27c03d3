/*
 * Puts a caption label docked left and a combo box filling the rest into one control, passes its
 * list, selection and text properties straight to the combo box, and re-raises the combo's
 * SelectedValueChanged with this control as sender.
 */
using System;
using System.Windows.Forms;

namespace BelviliaControls
{
    //Nhãn và hộp chọn
    public class VparlblComboBox : UserControl
    {
        private Label lblCaption = new Label();
        private ComboBox cboList = new ComboBox();

        public event EventHandler SelectedValueChanged;

        public VparlblComboBox()
        {
            cboList.Dock = DockStyle.Fill;
            lblCaption.Dock = DockStyle.Left;
            // The combo box is added before the label, so the label docks first and the combo box
            // fills only the width left beside it.
            Controls.Add(cboList);
            Controls.Add(lblCaption);
            // Subscribers are checked on each change, so having none is harmless; handlers receive
            // this control as sender, not the inner combo box.
            cboList.SelectedValueChanged += (s, e) => { if (SelectedValueChanged != null) SelectedValueChanged(this, e); };
        }

        public string BelviliaCaption { get { return lblCaption.Text; } set { lblCaption.Text = value; } }
        public int BelviliaWidth { get { return lblCaption.Width; } set { lblCaption.Width = value; } }
        public string BelviliaTagLabel { get; set; }
        public string SQLQuery { get; set; }
        public object DataSource { get { return cboList.DataSource; } set { cboList.DataSource = value; } }
        public string ValueMember { get { return cboList.ValueMember; } set { cboList.ValueMember = value; } }
        public string DisplayMember { get { return cboList.DisplayMember; } set { cboList.DisplayMember = value; } }
        public int SelectedIndex { get { return cboList.SelectedIndex; } set { cboList.SelectedIndex = value; } }
        public object SelectedItem { get { return cboList.SelectedItem; } set { cboList.SelectedItem = value; } }
        public object SelectedValue { get { return cboList.SelectedValue; } set { cboList.SelectedValue = value; } }
        public string BelviliaText { get { return cboList.Text; } set { cboList.Text = value; } }
    }
}
