/*
 * Exercises the base form's dialog flow through a presenter whose overrides only count their
 * calls. A save that fails validation must leave the form open without reaching Save, a later
 * valid save must go through OnSaving and Save once, and Cancel must close with Cancel without
 * saving and reach OnClosed. It also checks that a form with no presenter still closes on Cancel
 * after one message text, and that blocking and unblocking controls switch editors to read-only
 * and back and change the buttons' visibility and texts.
 */
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using elmeTia.Controls.BaseForms.Interface;
using elmeTia.Controls.BaseForms.Presenter;
using elmeTia.Controls.BaseForms.Utilities.ErrorProvider;
using elmeTia.Controls.BaseForms.View;
using Xunit;

namespace Tests.Controls
{
    public class BaseFormTests
    {
        private class Presenter : ClP_BaseForm
        {
            /// <summary>
            /// Each override bumps its own counter, so after the dialog closes the tests can read
            /// how many times the base form called it.
            /// </summary>
            public int Loaded, Checked, Saved, Closed;
            public Presenter(I_BaseForm vrpView) : base(vrpView) { }
            public override void LoadDataSources() { Loaded++; }
            protected override bool OnSaving() { Checked++; return true; }
            protected override void Save() { Saved++; }
            protected override void OnClosed() { Closed++; }
        }

        /// <summary>Two tabs: a required name on the first, a field with only a warning on the second.</summary>
        private class Form : Frm_BaseForm
        {
            public readonly TextEdit Txt = new TextEdit(), Warn = new TextEdit();
            public readonly XtraTabPage Page1 = new XtraTabPage(), Page2 = new XtraTabPage();
            public readonly XtraTabControl Tabs = new XtraTabControl();
            public readonly Presenter P;
            /// <summary>
            /// Set by CreateValidation, so the tests can ask it which controls were marked.
            /// </summary>
            public Cl_ErrorProvider Errors;

            public Form()
            {
                Page1.Controls.Add(Txt);
                Page2.Controls.Add(Warn);
                Tabs.TabPages.AddRange(new[] { Page1, Page2 });
                Controls.Add(Tabs);
                P = new Presenter(this);
                // P keeps the typed presenter for reading the counters, while Presenter is the
                // base form's own reference to it.
                Presenter = P;
            }

            protected override I_ErrorProvider<Control> CreateValidation()
            {
                Errors = new Cl_ErrorProvider();
                Errors.AddValidation(Txt, E_Validation.TextEmpty, "Podaj nazwę")
                      .AddValidation(Warn, E_Validation.TextEmpty, "Brak opisu", E_ErrorType.Warning);
                return Errors;
            }
        }

        /// <summary>A form that gets no presenter: its load fails.</summary>
        private class FormWithoutPresenter : Frm_BaseForm { }

        [Fact]
        public void Save_FailedValidationKeepsFormOpen_ThenSavesThroughPresenter()
        {
            using (Form vrlForm = new Form())
            {
                bool vrlOpen = false, vrlMarked = false; int vrlSaved = -1; XtraTabPage vrlPage = null;
                E_DialogResult vrlResult = E_DialogResult.None;
                // With both fields empty the first btnSave leaves DialogResult at None, Saved at 0
                // and Txt marked; after both are filled the second gives OK, and Checked ending at
                // 1, not 2, shows OnSaving was not reached on the failed try.
                Ui.OnDialog<Form>(() => vrlResult = vrlForm.ShowDialogWindow(), f =>
                {
                    f.Tabs.SelectedTabPage = f.Page1;
                    Ui.Click(f, "btnSave");
                    vrlOpen = f.DialogResult == DialogResult.None;
                    vrlSaved = f.P.Saved;
                    vrlMarked = f.Errors.GetAllControlsWithErrors().Contains(f.Txt);
                    vrlPage = f.Tabs.SelectedTabPage;
                    f.Txt.Text = "Ala";
                    f.Warn.Text = "opis";
                    Ui.Click(f, "btnSave");
                });
                Assert.True(vrlOpen);
                Assert.True(vrlMarked);
                Assert.Equal(0, vrlSaved);
                // The tab holding only a warning is brought forward.
                Assert.Same(vrlForm.Page2, vrlPage);
                Assert.Equal(E_DialogResult.OK, vrlResult);
                // LoadDataSources ran once for the single showing of the dialog.
                Assert.Equal(1, vrlForm.P.Loaded);
                Assert.Equal(1, vrlForm.P.Checked);
                Assert.Equal(1, vrlForm.P.Saved);
            }
        }

        [Fact]
        public void Cancel_ClosesWithoutSaving()
        {
            using (Form vrlForm = new Form())
            {
                E_DialogResult vrlResult = E_DialogResult.None;
                Ui.OnDialog<Form>(() => vrlResult = vrlForm.ShowDialogWindow(), f => Ui.Click(f, "btnCancel"));
                Assert.Equal(E_DialogResult.Cancel, vrlResult);
                Assert.Equal(0, vrlForm.P.Saved);
                Assert.Equal(1, vrlForm.P.Closed);
            }
        }

        [Fact]
        public void Cancel_ClosesAFormWhoseLoadFailed()
        {
            using (FormWithoutPresenter vrlForm = new FormWithoutPresenter())
            using (MessageBoxes vrlBoxes = new MessageBoxes(DialogResult.OK))
            {
                E_DialogResult vrlResult = E_DialogResult.None;
                Ui.OnDialog<FormWithoutPresenter>(() => vrlResult = vrlForm.ShowDialogWindow(), f => Ui.Click(f, "btnCancel"));
                Assert.Single(vrlBoxes.Texts);
                Assert.Equal(E_DialogResult.Cancel, vrlResult);
            }
        }

        [Fact]
        public void BlockAllControls_MakesEditorsReadOnlyAndButtonsCloseOnly()
        {
            using (Form vrlForm = new Form())
            {
                // When blocked, the editor is read-only, btnSave is hidden and btnCancel,
                // relabelled Zamknij, stays enabled so the form can still be closed.
                vrlForm.BlockAllControls();
                Assert.True(vrlForm.Txt.Properties.ReadOnly);
                Assert.False(Ui.Find<SimpleButton>(vrlForm, "btnSave").Visible);
                Assert.Equal("Zamknij", Ui.Find<SimpleButton>(vrlForm, "btnCancel").Text);
                Assert.True(Ui.Find<SimpleButton>(vrlForm, "btnCancel").Enabled);

                vrlForm.UnblockAllControls();
                // Unblocking restores editing, and ChooseAndCancel mode relabels the buttons
                // Wybierz and Anuluj.
                vrlForm.ChangeButtonsMode(E_ButtonsMode.ChooseAndCancel);
                Assert.False(vrlForm.Txt.Properties.ReadOnly);
                Assert.Equal("Wybierz", Ui.Find<SimpleButton>(vrlForm, "btnSave").Text);
                Assert.Equal("Anuluj", Ui.Find<SimpleButton>(vrlForm, "btnCancel").Text);
            }
        }
    }
}
