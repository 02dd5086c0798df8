/*
 * Small fixed dialog used by Cl_Loader, centred on the screen, with the caption in a label above a
 * progress bar. The bar starts as an endless marquee and turns into a stepped bar once
 * CreateProgress gives it a range. The dialog cancels every close request until Finish marks the
 * work as done, so the user cannot dismiss it in the middle of a task.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace elmeTia.Controls.Loader.View
{
    /// <summary>
    /// Okno oczekiwania Cl_Loader: napis i pasek postępu.
    /// </summary>
    internal class Frm_Loader : Form
    {
        private readonly Label lblText = new Label { Dock = DockStyle.Top, Height = 30, TextAlign = ContentAlignment.MiddleCenter };
        private readonly ProgressBar prbProgress = new ProgressBar { Dock = DockStyle.Bottom, Style = ProgressBarStyle.Marquee };
        private bool vrcFinished;

        internal Frm_Loader(string vrpCaption)
        {
            Text = vrpCaption;
            lblText.Text = vrpCaption;
            ClientSize = new Size(320, 60);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(lblText);
            Controls.Add(prbProgress);
        }

        internal void CreateProgress(int vrpMinimum, int vrpMaximum)
        {
            // Blocks style is needed for Value to show, because a marquee bar does not display it.
            prbProgress.Style = ProgressBarStyle.Blocks;
            prbProgress.Minimum = vrpMinimum;
            prbProgress.Maximum = vrpMaximum;
        }

        internal void ReportProgress(int vrpValue)
        {
            // Clamps the value to the current range, since ProgressBar throws for values outside
            // it; with 0..5, a value of 7 shows as 5 and -1 shows as 0.
            prbProgress.Value = Math.Max(prbProgress.Minimum, Math.Min(prbProgress.Maximum, vrpValue));
        }

        internal void SetText(string vrpText)
        {
            lblText.Text = vrpText;
        }

        internal void Finish()
        {
            // The flag is set before Close so that OnFormClosing lets this close go through.
            vrcFinished = true;
            Close();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Okno zamyka tylko koniec pracy.
            e.Cancel = !vrcFinished;
            base.OnFormClosing(e);
        }
    }
}
