/*
 * Tests that Frm_Administration saves what a user enters and refuses an empty required GLN.
 * Ui.OnDialog runs the form as a dialog and hands it to a callback. That callback fills editors
 * reached by reflection through Zedi.Field and presses Save. Saved values are checked by reloading
 * Cl_Common.Parameter from the database and reading its entries.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using elmeTia.Controls.BaseForms.Utilities.ErrorProvider;
using elmeTia.Utilities;
using KomunikacjaZEDI.Administration.View;
using KomunikacjaZEDICommon;
using Tests.Controls;
using Xunit;

namespace Tests.Program
{
    public class SettingsTests
    {
        /// <summary>Fills the required settings and a few others as a user would, then presses Zapisz.</summary>
        private static void Fill(Frm_Administration vrpForm, string vrpGln)
        {
            // Each folder path is built from the field name, for example C:\EDI\frstrKZ, which the
            // first test reads back.
            foreach (string vrlName in new[] { "frstrKZ", "frstrKF", "frstrKFZ" }) Zedi.Field<TextEdit>(vrpForm, vrlName).Text = @"C:\EDI\" + vrlName;
            Zedi.Field<TextEdit>(vrpForm, "frstrGLND").Text = vrpGln;
            Zedi.Field<TextEdit>(vrpForm, "frstrADFT").Text = "127.0.0.1";
            Zedi.Field<TextEdit>(vrpForm, "frstrOperator").Text = "Szef";
            // These editors are set through BaseEdit.EditValue, so each receives the value 1
            // regardless of its concrete editor type.
            foreach (string vrlName in new[] { "frintTypKon", "frintDokTyp", "frintFieldIdent", "frintMatchFieldBy", "frintSKUTEK" })
                Zedi.Field<BaseEdit>(vrpForm, vrlName).EditValue = 1;
            Zedi.Field<CheckEdit>(vrpForm, "frbitDodKK").Checked = true;
            Zedi.Field<SimpleButton>(vrpForm, "btnSave").PerformClick();
        }

        [Fact]
        public void Administration_SavesEnteredSettings_ReadBackByParameter()
        {
            Zedi.Database();
            // Cleared first, so the later assertion proves that saving copied the operator name
            // here.
            Cl_ProgramProperties.vrsUserNameSub = "";
            using (Frm_Administration vrlForm = new Frm_Administration())
            {
                Ui.OnDialog<Frm_Administration>(() => vrlForm.ShowDialog(), f => Fill(f, "5900000000001"));
                Assert.Equal(DialogResult.OK, vrlForm.DialogResult);
            }
            Assert.Equal("Szef", Cl_ProgramProperties.vrsUserNameSub);

            // Reloads so the assertions see the values that were saved, not those set on the form.
            Cl_Common.Parameter.ReloadParameters();
            Assert.Equal(@"C:\EDI\frstrKZ", Cl_Common.Parameter[Cl_ParameterName.cnsKZ]);
            Assert.Equal("5900000000001", Cl_Common.Parameter[Cl_ParameterName.cnsGLND]);
            Assert.Equal("127.0.0.1", Cl_Common.Parameter[Cl_ParameterName.cnsADFT]);
            Assert.Equal("Szef", Cl_Common.Parameter[Cl_ParameterName.cnsOperator]);
            Assert.Equal(1, Convert.ToInt32(Cl_Common.Parameter[Cl_ParameterName.cnsMatchFieldBy]));
            Assert.True(Convert.ToBoolean(Cl_Common.Parameter[Cl_ParameterName.cnsDodKK]));
            // This setting is not touched by Fill, so it is expected to read back as false.
            Assert.False(Convert.ToBoolean(Cl_Common.Parameter[Cl_ParameterName.cnsEPU]));
        }

        [Fact]
        public void Administration_EmptyRequiredSetting_IsRefusedWithItsMessage()
        {
            Zedi.Database();
            string vrlError = null;
            bool vrlOpen = false;
            using (Frm_Administration vrlForm = new Frm_Administration())
            {
                Ui.OnDialog<Frm_Administration>(() => vrlForm.ShowDialog(), f =>
                {
                    Fill(f, "");
                    // Captured inside the callback while the form is still shown: a refused save
                    // leaves it visible with DialogResult None.
                    vrlOpen = f.Visible && f.DialogResult == DialogResult.None;
                    Cl_ErrorProvider vrlErrors = Zedi.Field<Cl_ErrorProvider>(f, "vrcErrorProvider");
                    TextEdit vrlGln = Zedi.Field<TextEdit>(f, "frstrGLND");
                    // The text is read from the inner DXErrorProvider only if the GLN editor is
                    // listed with an error; otherwise vrlError stays null and the assertion fails.
                    if (vrlErrors.GetAllControlsWithErrors().Contains(vrlGln)) vrlError = Zedi.Field<DXErrorProvider>(vrlErrors, "vrcErrorProvider").GetError(vrlGln);
                });
            }

            Assert.True(vrlOpen);
            Assert.Equal("Nie podano numeru GLN", vrlError);
            Cl_Common.Parameter.ReloadParameters();
            // Although the folders were filled, nothing is saved when validation fails.
            Assert.Null(Cl_Common.Parameter[Cl_ParameterName.cnsKZ]);
        }
    }
}
