/*
 * Checks that the settings dialog first shows the stored Folder value in its bound control, and
 * that the edits made in the dialog callback before btnSave are what a fresh Parameters object
 * reads once the dialog has returned. The test database is created and the user ID set before the
 * form is built.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using elmeTia.Controls.Administration.PropertyBinder;
using elmeTia.Controls.Administration.View;
using elmeTia.Utilities;
using elmeTia.Utilities.Parameter;
using Tests.Support;
using Xunit;

namespace Tests.Controls
{
    public class AdministrationTests
    {
        private class Parameters : Cl_ParameterBase
        {
            public Parameters() : base(7) { }
            protected override void Init()
            {
                // On a freshly created database the test expects the Folder control to show this
                // third argument.
                InitParam("Folder", "Folder zamówień", "C:\\Zamowienia");
                InitParam("Delete", "Usuwaj po wysłaniu", false);
            }
        }

        /// <summary>The program's settings dialog: its own page of controls bound to its parameters.</summary>
        private class Frm_Settings : Frm_BaseAdministration
        {
            public readonly TextEdit Folder = new TextEdit { Name = "txtFolder" };
            public readonly CheckEdit Delete = new CheckEdit { Name = "chkDelete", Top = 30 };

            public Frm_Settings() : base(Setup.Common(), new[] { new Cl_TestLicense() })
            {
                XtraTabPage vrlPage = new XtraTabPage { Text = "Ogólne" };
                vrlPage.Controls.Add(Folder);
                vrlPage.Controls.Add(Delete);
                tabSettings.TabPages.Add(vrlPage);
            }

            public override I_Bindable<Control> Bind()
            {
                // The names passed to Bind are the ones given to InitParam, Folder and Delete.
                return new Cl_Binder(new Parameters()).Bind(Folder, "Folder").Bind(Delete, "Delete");
            }
        }

        [Fact]
        public void Settings_ShowParametersAndSaveChangedControls()
        {
            TestDatabase.Create("elmeTia.Utilities/Scripts/elmeTia.Utilities.sql");
            Cl_ProgramProperties.vrsUserId = 1;
            string vrlShownFolder = null;
            using (Frm_Settings vrlForm = new Frm_Settings())
                Ui.OnDialog<Frm_Settings>(() => vrlForm.ShowDialog(), f =>
                {
                    vrlShownFolder = f.Folder.Text;
                    f.Folder.Text = "D:\\Zamowienia";
                    f.Delete.Checked = true;
                    Ui.Click(f, "btnSave");
                });

            Parameters vrlSaved = new Parameters();
            Assert.Equal("C:\\Zamowienia", vrlShownFolder);
            Assert.Equal("D:\\Zamowienia", vrlSaved["Folder"]);
            // The fresh Parameters reads the saved values back, and the checked box is expected as
            // the text True rather than a bool.
            Assert.Equal("True", vrlSaved["Delete"]);
        }
    }
}
