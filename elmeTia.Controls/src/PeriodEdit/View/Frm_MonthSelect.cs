/*
 * Dialog for choosing a month and a year, with OK and Cancel buttons from the base form. A lookup
 * lists the months from ClM_MonthSelect, bound by Id and showing Name, and a spin editor holds the
 * year. Callers set Month and Year before showing the dialog and read them back afterwards.
 * MonthName maps the chosen Id back to its display name.
 */
using System;
using System.Drawing;
using System.Linq;
using DevExpress.XtraEditors;
using elmeTia.Controls.BaseForms.Interface;
using elmeTia.Controls.BaseForms.Presenter;
using elmeTia.Controls.BaseForms.View;
using elmeTia.Controls.PeriodEdit.Business;

namespace elmeTia.Controls.PeriodEdit.View
{
    /// <summary>
    /// Wybór miesiąca i roku.
    /// </summary>
    public class Frm_MonthSelect : Frm_BaseForm
    {
        private readonly LookUpEdit lueMonth = new LookUpEdit();
        private readonly SpinEdit speYear = new SpinEdit();

        public Frm_MonthSelect()
        {
            Text = "Wybierz miesiąc";
            UseLoader = false;
            lueMonth.Properties.DisplayMember = "Name";
            lueMonth.Properties.ValueMember = "Id";
            lueMonth.Properties.DataSource = ClM_MonthSelect.GetMonthsList();
            lueMonth.SetBounds(12, 12, 140, 20);
            speYear.SetBounds(160, 12, 87, 20);
            Controls.AddRange(new System.Windows.Forms.Control[] { lueMonth, speYear });
            ClientSize = new Size(259, 80);
            ChangeButtonsMode(E_ButtonsMode.OkAndCancel);
        }

        public int Month
        {
            // When no month is chosen, EditValue is null and Convert.ToInt32 turns it into 0.
            get { return Convert.ToInt32(lueMonth.EditValue); }
            set { lueMonth.EditValue = value; }
        }

        public int Year
        {
            get { return Convert.ToInt32(speYear.Value); }
            set { speYear.Value = value; }
        }

        public string MonthName
        {
            // First throws when Month matches no listed Id, for example 0 when nothing is
            // selected.
            get { return ClM_MonthSelect.GetMonthsList().First(m => m.Id == Month).Name; }
        }

        protected override ClP_BaseForm CreatePresenter()
        {
            return new ClP_BaseListForm(this);
        }
    }
}
