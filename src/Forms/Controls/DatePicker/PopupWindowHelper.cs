using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuameTix.Forms.Controls.DatePicker
{
    /// <summary>
    /// Shows a form as a drop-down popup at a screen point and closes it as soon as the user
    /// clicks anywhere else. PopupCancel is raised first and can keep the popup open;
    /// PopupClosed follows the close, however the popup was closed.
    /// </summary>
    public class PopupWindowHelper
    {
        private Form _popup;

        public event EventHandler<PopupCancelEventArgs> PopupCancel;
        public event EventHandler<PopupClosedEventArgs> PopupClosed;

        public void ShowPopup(Form owner, Form popup, Point location)
        {
            if (_popup != null && !_popup.IsDisposed)
                _popup.Close();

            _popup = popup;
            popup.StartPosition = FormStartPosition.Manual;
            popup.Location = location;
            popup.ShowInTaskbar = false;
            popup.Deactivate += Popup_Deactivate;
            popup.FormClosed += Popup_FormClosed;
            popup.Show(owner);
        }

        private void Popup_Deactivate(object sender, EventArgs e)
        {
            Form popup = (Form)sender;
            PopupCancelEventArgs args = new PopupCancelEventArgs(popup, Cursor.Position);
            PopupCancel?.Invoke(this, args);
            if (!args.Cancel && !popup.IsDisposed)
                popup.Close();
        }

        private void Popup_FormClosed(object sender, FormClosedEventArgs e)
        {
            Form popup = (Form)sender;
            popup.Deactivate -= Popup_Deactivate;
            popup.FormClosed -= Popup_FormClosed;
            if (_popup == popup) _popup = null;
            PopupClosed?.Invoke(this, new PopupClosedEventArgs(popup));
        }
    }
}
