// Replacement for the NotifyIcon add-on library of the BASIC compiler: an icon in the system tray
// (System.Windows.Forms.NotifyIcon) that reports clicks.
using System;
using System.Drawing;

namespace NotifyIconNS
{
    public class NotifyIcon
    {
        global::System.Windows.Forms.NotifyIcon icon;

        public event EventHandler Click;

        public void Add()
        {
            icon = new global::System.Windows.Forms.NotifyIcon { Icon = SystemIcons.Application, Visible = true };
            icon.Click += (s, e) => { if (Click != null) Click(this, EventArgs.Empty); };
        }
    }
}
