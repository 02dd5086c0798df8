using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using elmeTia.Utilities;
using elmeTia.Utilities.Utilities;
using Tests.Support;

namespace Tests.Controls
{
    internal class Cl_TestCommon : Cl_CommonBase
    {
        public override string ProgramVersion { get { return "1.0"; } }
        public override string ProgramName { get { return "Test"; } }
    }

    internal class Cl_TestLicense : I_LicenseDetails
    {
        public string LicenseName { get { return "TEST"; } }
        public int ProgramId { get; set; } = 7;
        public E_SystemType System { get { return E_SystemType.Subiekt; } }
        public IEnumerable<string> Scripts { get { return new[] { "elmeTia.Controls.sql" }; } }
    }

    internal static class Setup
    {
        public const string Script = "elmeTia.Controls/Scripts/elmeTia.Controls.sql";

        /// <summary>A common object whose licence is already verified, as the tests begin behind the licence check.</summary>
        public static Cl_TestCommon Common()
        {
            Cl_TestCommon vrlCommon = new Cl_TestCommon();
            ((I_Common)vrlCommon).CurrentLicense = new Cl_TestLicense();
            return vrlCommon;
        }
    }

    internal static class FileDialogs
    {
        /// <summary>Runs show(); types the path into the file dialog it opens and confirms it.</summary>
        public static void Answer(Action vrpShow, string vrpPath)
        {
            // Mono's dialog lists the folder on a worker thread; answering before it is done can crash that thread.
            Timer vrlTimer = new Timer { Interval = 1000 };
            vrlTimer.Tick += (s, e) =>
            {
                Form vrlDialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm" && f.Visible);
                if (vrlDialog == null) return;
                vrlTimer.Dispose();
                vrlDialog.Controls.OfType<ComboBox>().Last(c => c.GetType() == typeof(ComboBox)).Text = vrpPath;
                vrlDialog.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
            };
            vrlTimer.Start();
            vrpShow();
            vrlTimer.Dispose();
        }
    }

    /// <summary>Answers the message boxes shown (on any thread) while it lives and keeps their texts.</summary>
    internal sealed class MessageBoxes : IDisposable
    {
        private readonly Timer vrcTimer = new Timer { Interval = 50 };
        public readonly List<string> Texts = new List<string>();

        public MessageBoxes(DialogResult vrpAnswer) : this(t => vrpAnswer) { }

        /// <summary>Answers each box by its text.</summary>
        public MessageBoxes(Func<string, DialogResult> vrpAnswer)
        {
            vrcTimer.Tick += (s, e) =>
            {
                List<Form> vrlBoxes;
                try { vrlBoxes = Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible && f.Tag == null).ToList(); }
                catch (InvalidOperationException) { return; }
                foreach (Form vrlBox in vrlBoxes)
                {
                    vrlBox.Tag = this;
                    string vrlText = (string)vrlBox.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(vrlBox);
                    lock (Texts) Texts.Add(vrlText);
                    MethodInvoker vrlClose = () => vrlBox.DialogResult = vrpAnswer(vrlText);
                    if (vrlBox.InvokeRequired) vrlBox.BeginInvoke(vrlClose); else vrlClose();
                }
            };
            vrcTimer.Start();
        }

        public void Dispose() { vrcTimer.Dispose(); }
    }
}
