/*
 * Dialog for choosing an inclusive date range with two date editors and OK and Cancel buttons.
 * Validation stops the end date from coming before the start date. The setters write each date
 * both to its editor and to a field, and OnFormLoad copies the fields back into the editors. The
 * getters read the editors and drop the time of day.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using elmeTia.Controls.BaseForms.Interface;
using elmeTia.Controls.BaseForms.Presenter;
using elmeTia.Controls.BaseForms.Utilities.ErrorProvider;
using elmeTia.Controls.BaseForms.View;

namespace elmeTia.Controls.PeriodEdit.View
{
    /// <summary>
    /// Wybór dowolnego okresu; obie daty są włącznie.
    /// </summary>
    public class Frm_PeriodSelect : Frm_BaseForm
    {
        private readonly DateEdit dteFrom = new DateEdit();
        private readonly DateEdit dteTo = new DateEdit();
        /// <summary>
        /// Both fields default to today, so a dialog shown without setting the dates opens with
        /// today in both editors.
        /// </summary>
        private DateTime vrcPeriodFrom = DateTime.Today;
        private DateTime vrcPeriodTo = DateTime.Today;

        public Frm_PeriodSelect()
        {
            Text = "Wybierz okres";
            UseLoader = false;
            dteFrom.SetBounds(12, 12, 110, 20);
            dteTo.SetBounds(137, 12, 110, 20);
            Controls.AddRange(new Control[] { dteFrom, dteTo });
            ClientSize = new Size(259, 80);
            ChangeButtonsMode(E_ButtonsMode.OkAndCancel);
        }

        public DateTime PeriodFrom
        {
            get { return dteFrom.DateTime.Date; }
            // The value is kept in the field as well as the editor so that OnFormLoad can apply it
            // again.
            set { vrcPeriodFrom = dteFrom.DateTime = value; }
        }

        public DateTime PeriodTo
        {
            get { return dteTo.DateTime.Date; }
            set { vrcPeriodTo = dteTo.DateTime = value; }
        }

        /// <summary>
        /// Formatka bazowa ustawia przy ładowaniu bieżącą datę; przywracane są daty podane.
        /// </summary>
        protected override void OnFormLoad()
        {
            base.OnFormLoad();
            dteFrom.DateTime = vrcPeriodFrom;
            dteTo.DateTime = vrcPeriodTo;
        }

        protected override ClP_BaseForm CreatePresenter()
        {
            return new ClP_BaseListForm(this);
        }

        protected override I_ErrorProvider<Control> CreateValidation()
        {
            // The rule compares dates only, so a one-day range such as the 5th to the 5th passes.
            // The error is marked on the end-date editor.
            return new Cl_ErrorProvider().AddValidation(dteTo, () => PeriodTo < PeriodFrom, "Data końcowa nie może być wcześniejsza niż początkowa");
        }
    }
}
