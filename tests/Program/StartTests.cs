/*
 * Tests how Frm_Main starts in three cases: with a config file and a licence, without a config
 * file, and without a licence. Zedi.Config writes the program's config file for a database or
 * deletes it. The finally blocks delete it again so that later tests start without one.
 */
using System.Linq;
using System.Windows.Forms;
using elmeTia.Controls.MenuManager.Interface;
using elmeTia.Controls.SelectDatabase.View;
using elmeTia.Utilities;
using KomunikacjaZEDI;
using KomunikacjaZEDI.Orders.View;
using KomunikacjaZEDICommon;
using Tests.Controls;
using Xunit;

namespace Tests.Program
{
    public class StartTests
    {
        [Fact]
        public void MainForm_WithLicence_BuildsMenuOpensOrdersAndOffersSettings()
        {
            Zedi.Config(Zedi.Database());
            // The orders folder and operator are set beforehand; the test then expects no message
            // box at all.
            Cl_Common.Parameter[Cl_ParameterName.cnsKZ] = Zedi.Folder();
            Cl_Common.Parameter[Cl_ParameterName.cnsOperator] = "Szef";
            Cl_ProgramProperties.vrsUserNameSub = "";
            try
            {
                using (Frm_Main vrlForm = new Frm_Main())
                using (MessageBoxes vrlBoxes = new MessageBoxes(DialogResult.OK))
                {
                    vrlForm.Show();
                    Assert.Equal(new[] { "Zamówienia", "Faktury" }, vrlForm.MenuManager.Groups.SelectMany(g => g.Modules).Select(m => m.Module.Name));
                    // Opens the first module of the first group, which the previous assertion
                    // shows is Zamówienia.
                    vrlForm.PanelManager.ShowControl((I_Module)vrlForm.MenuManager.Groups[0].Modules[0]);
                    Application.DoEvents();
                    Assert.IsType<UC_Orders>(vrlForm.MainPanel.Controls[0]);
                    Assert.Contains("Ustawienia", vrlForm.BarManager.Bars["MainMenu"].ItemLinks.Select(l => l.Item.Caption));
                    Assert.Empty(vrlBoxes.Texts);
                    Assert.Equal("Szef", Cl_ProgramProperties.vrsUserNameSub);
                }
            }
            finally { Zedi.Config(null); }
        }

        [Fact]
        public void MainForm_WithoutConfig_AsksForDatabaseAndClosesWithoutOne()
        {
            Zedi.Config(null);
            // The connection string is cleared too, so a database left by an earlier test is not
            // used.
            Cl_Connection.ConnectionString = null;
            bool vrlAsked = false;
            using (Frm_Main vrlForm = new Frm_Main())
            {
                Ui.OnDialog<Frm_SelectDatabase>(() => vrlForm.Show(), f => vrlAsked = true);
                Assert.True(vrlAsked);
                Assert.False(vrlForm.Visible);
                Assert.Null(vrlForm.MenuManager);
            }
        }

        [Fact]
        public void MainForm_WithoutValidLicence_OpensNoModules()
        {
            Zedi.Config(Zedi.Database(false));
            string vrlDialog = null;
            try
            {
                using (Frm_Main vrlForm = new Frm_Main())
                using (MessageBoxes vrlBoxes = new MessageBoxes(DialogResult.No))
                using (Timer vrlTimer = new Timer { Interval = 50 })
                {
                    int vrlTicks = 0;
                    // Polls every 50 ms for a modal form that is not a message box. Ticks are
                    // counted only while that dialog is open, so it is cancelled on the 21st such
                    // tick, about one second after it appears.
                    vrlTimer.Tick += (s, e) =>
                    {
                        // Mono's file dialog lists the folder on a worker thread: it is cancelled once that is done.
                        Form vrlFileDialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.GetType().Name != "MessageBoxForm");
                        if (vrlFileDialog != null && ++vrlTicks > 20) { vrlDialog = vrlFileDialog.Text; vrlFileDialog.DialogResult = DialogResult.Cancel; }
                    };
                    vrlTimer.Start();
                    vrlForm.Show();
                    Assert.Equal("Wskaż plik licencji", vrlDialog);
                    // Exactly one message box is shown along the way.
                    Assert.Single(vrlBoxes.Texts);
                    Assert.Null(vrlForm.MenuManager);
                    Assert.Empty(vrlForm.MainPanel.Controls);
                    // The licence stays unset after the file dialog is cancelled.
                    Assert.Null(Cl_Common.Common.LicenseDetails);
                }
            }
            finally { Zedi.Config(null); }
        }
    }
}
