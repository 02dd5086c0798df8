/*
 * Main window of the program. It sets its title from the shared program name and supplies ClP_Main
 * as the presenter the base form asks for. It also appends a settings button to the main menu that
 * opens the administration dialog modally.
 */
using DevExpress.XtraBars;
using elmeTia.Controls.FormManager.Presenter;
using elmeTia.Controls.FormManager.View;
using KomunikacjaZEDI.Administration.View;
using KomunikacjaZEDICommon;

namespace KomunikacjaZEDI
{
    /// <summary>
    /// Forma główna programu: moduły Zamówienia i Faktury oraz ustawienia
    /// </summary>
    public class Frm_Main : Frm_MainBaseForm
    {
        #region Constructors

        public Frm_Main()
        {
            Text = Cl_Common.Common.ProgramName;
        }

        #endregion

        #region Methods

        protected override ClP_MainBaseForm CreatePresenter()
        {
            return new ClP_Main(this);
        }

        /// <summary>
        /// Menu modułów i przycisk ustawień (tylko z ważną licencją)
        /// </summary>
        protected override void CreateMenu()
        {
            // The base menu is built first, so the settings button is appended after whatever
            // links the base already placed in barMainMenu.
            base.CreateMenu();
            BarButtonItem vrlSettings = new BarButtonItem(barManager, "Ustawienia");
            vrlSettings.ItemClick += mciSettings_ItemClick;
            barMainMenu.ItemLinks.Add(vrlSettings);
        }

        private void mciSettings_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The using block disposes the dialog once ShowDialog returns, and passing this makes
            // the main window its owner.
            using (Frm_Administration vrlForm = new Frm_Administration())
                vrlForm.ShowDialog(this);
        }

        #endregion
    }
}
