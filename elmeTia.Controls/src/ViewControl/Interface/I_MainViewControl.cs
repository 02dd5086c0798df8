/*
 * Members a control holding grid views exposes to its manager: its position, size and parent, its
 * lifecycle and mouse events, a disposed flag, whether it is a view control, its presenter, and
 * its current serializable view.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Serializing;
using elmeTia.Controls.ViewControl.Presenter;

namespace elmeTia.Controls.ViewControl.Interface
{
    /// <summary>
    /// Kontrolka z widokami widziana przez Cl_ViewControlManager.
    /// </summary>
    public interface I_MainViewControl
    {
        Point Location { get; }
        Size Size { get; }
        Control Parent { get; }
        event EventHandler ParentChanged;
        event EventHandler SizeChanged;
        event EventHandler HandleCreated;
        event EventHandler HandleDestroyed;
        event MouseEventHandler MouseUp;
        bool IsControlDisposed { get; set; }
        bool IsViewControl { get; }
        ClP_ViewControl Presenter { get; }
        ISupportXtraSerializer CurrentView { get; }
    }
}
