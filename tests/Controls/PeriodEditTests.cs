/*
 * Checks Cl_PeriodEditAccounting, whose EditValue is a period type number and which exposes the
 * resulting PeriodFrom and PeriodTo, with PeriodTo being the start of the day after the last
 * included day. Types 1 to 7 are computed from today. Types 8 and 9 open month and range dialogs
 * that Ui.OnDialog answers, and type 10 reads fiscal years from a database table. Other tests
 * cover the popup's open and close handlers, the DevExpress editor registration, and saving and
 * restoring the chosen period as XML. Every test puts the editor on a shown form through Show
 * before setting values.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors.Registrator;
using System.Xml.Linq;
using elmeTia.Controls.PeriodEdit.View;
using Tests.Support;
using Xunit;

namespace Tests.Controls
{
    public class PeriodEditTests
    {
        private static Cl_PeriodEditAccounting Show(Form vrpHost)
        {
            Cl_PeriodEditAccounting vrlEdit = new Cl_PeriodEditAccounting();
            vrpHost.Controls.Add(vrlEdit);
            vrpHost.Show();
            return vrlEdit;
        }

        [Fact]
        public void EachPeriodType_GivesItsHalfOpenRange()
        {
            // DayOfWeek counts Sunday as 0, so (d + 6) % 7 is the number of days since Monday: a
            // Sunday gives 6 and a Wednesday gives 2.
            DateTime vrlToday = DateTime.Today, vrlMonday = vrlToday.AddDays(-(((int)vrlToday.DayOfWeek + 6) % 7));
            // Start month of the quarter: month 5 gives (5 - 1) / 3 * 3 + 1 = 4, and month 12
            // gives 10.
            DateTime vrlMonth = new DateTime(vrlToday.Year, vrlToday.Month, 1), vrlQuarter = new DateTime(vrlToday.Year, (vrlToday.Month - 1) / 3 * 3 + 1, 1);
            // The expected ranges for types 1 to 7 in order are today, this week, this month, this
            // quarter, this year, the last 7 days and the last 30 days. Each one ends at the start
            // of the day after its last day; for example, the last 7 days run from today minus 6
            // up to today plus 1.
            DateTime[][] vrlExpected =
            {
                new[] { vrlToday, vrlToday.AddDays(1) }, new[] { vrlMonday, vrlMonday.AddDays(7) },
                new[] { vrlMonth, vrlMonth.AddMonths(1) }, new[] { vrlQuarter, vrlQuarter.AddMonths(3) },
                new[] { new DateTime(vrlToday.Year, 1, 1), new DateTime(vrlToday.Year + 1, 1, 1) },
                new[] { vrlToday.AddDays(-6), vrlToday.AddDays(1) }, new[] { vrlToday.AddDays(-29), vrlToday.AddDays(1) }
            };
            using (Form vrlHost = new Form())
            {
                Cl_PeriodEditAccounting vrlEdit = Show(vrlHost);
                for (int vrlType = 1; vrlType <= 7; vrlType++)
                {
                    // Setting EditValue alone is expected to recalculate PeriodFrom and PeriodTo.
                    vrlEdit.EditValue = vrlType;
                    Assert.Equal(vrlExpected[vrlType - 1], new[] { vrlEdit.PeriodFrom, vrlEdit.PeriodTo });
                }

                // Type 8 opens the month dialog. Answering month 2 of year 2024 gives the first
                // day of that month up to the first day of the next month, with the text "Luty
                // 2024".
                Ui.OnDialog<Frm_MonthSelect>(() => vrlEdit.EditValue = 8, f => { f.Month = 2; f.Year = 2024; Ui.Click(f, "btnSave"); });
                Assert.Equal(new[] { new DateTime(2024, 2, 1), new DateTime(2024, 3, 1) }, new[] { vrlEdit.PeriodFrom, vrlEdit.PeriodTo });
                Assert.Equal("Luty 2024", vrlEdit.Text);

                Ui.OnDialog<Frm_PeriodSelect>(() => vrlEdit.EditValue = 9, f =>
                {
                    f.PeriodFrom = new DateTime(2024, 1, 10);
                    f.PeriodTo = new DateTime(2024, 1, 20);
                    Ui.Click(f, "btnSave");
                });
                // The dialog's end day 20 is stored as day 21, the exclusive end, while the text
                // shows the day as it was picked.
                Assert.Equal(new[] { new DateTime(2024, 1, 10), new DateTime(2024, 1, 21) }, new[] { vrlEdit.PeriodFrom, vrlEdit.PeriodTo });
                Assert.Equal("Od " + new DateTime(2024, 1, 10).ToShortDateString() + " do " + new DateTime(2024, 1, 20).ToShortDateString(), vrlEdit.Text);

                // A cancelled dialog keeps the previous choice.
                Ui.OnDialog<Frm_MonthSelect>(() => vrlEdit.EditValue = 8, f => Ui.Click(f, "btnCancel"));
                Assert.Equal(9, vrlEdit.PeriodType);
            }
        }

        [Fact]
        public void Popup_OtherTypeCancelled_OpensNoDialog_AndClearedChoiceIsAllowed()
        {
            using (Form vrlHost = new Form())
            {
                Cl_PeriodEditAccounting vrlEdit = Show(vrlHost);
                Ui.OnDialog<Frm_MonthSelect>(() => vrlEdit.EditValue = 8, f => { f.Month = 2; f.Year = 2024; Ui.Click(f, "btnSave"); });
                // The editor's first child control is taken as a ComboBox, and its protected
                // OnDropDown and OnDropDownClosed methods are called through reflection to stand
                // for the popup opening and closing.
                ComboBox vrlList = (ComboBox)vrlEdit.Controls[0];
                Action<string> vrlPopup = vrpEvent => typeof(ComboBox).GetMethod(vrpEvent, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(vrlList, new object[] { EventArgs.Empty });

                // In the popup type 9 is picked and its dialog dismissed: closing the popup opens no month dialog.
                vrlPopup("OnDropDown");
                Ui.OnDialog<Frm_PeriodSelect>(() => vrlEdit.EditValue = 9, f => Ui.Click(f, "btnCancel"));
                bool vrlReopened = false;
                // A month dialog appearing when the popup closes would set the flag; the test
                // expects none, and the type stays 8 from the earlier choice.
                Ui.OnDialog<Frm_MonthSelect>(() => vrlPopup("OnDropDownClosed"), f => vrlReopened = true);
                Assert.False(vrlReopened);
                Assert.Equal(8, vrlEdit.PeriodType);

                // Clearing EditValue is allowed and gives PeriodType 0.
                vrlEdit.EditValue = null;
                Assert.Equal(0, vrlEdit.PeriodType);
            }
        }

        [Fact]
        public void EditorRegistration_CreatesThePeriodEditor()
        {
            new Cl_PeriodEditAccounting().Dispose();
            // The registry entry for the properties name must have an EditorType that creates this
            // editor class.
            EditorClassInfo vrlInfo = EditorRegistrationInfo.Default.Editors["PeriodEditAccountingProperties"];
            using (Control vrlEditor = Activator.CreateInstance(vrlInfo.EditorType) as Control)
                Assert.IsType<Cl_PeriodEditAccounting>(vrlEditor);
        }

        [Fact]
        public void FiscalYear_ComesFromTheDatabase_AndTheChoiceIsRestored()
        {
            // This test builds its database from the controls' own SQL script, because it needs
            // the fiscal year table.
            string vrlConnectionString = TestDatabase.Create("elmeTia.Controls/Scripts/elmeTia.Controls.sql");
            int vrlYear = DateTime.Today.Year;
            using (SqlConnection vrlConnection = new SqlConnection(vrlConnectionString))
            {
                vrlConnection.Open();
                // Fiscal years are inserted for last year, this year and next year, each running
                // from the first to the last day of its year; type 10 is expected to pick the
                // current one and end at the start of next year.
                for (int i = -1; i <= 1; i++)
                {
                    SqlCommand vrlCommand = new SqlCommand("INSERT INTO sl_RokObrotowy (robr_DataOd, robr_DataDo) VALUES (@od, @do)", vrlConnection);
                    vrlCommand.Parameters.AddWithValue("@od", new DateTime(vrlYear + i, 1, 1));
                    vrlCommand.Parameters.AddWithValue("@do", new DateTime(vrlYear + i, 12, 31));
                    vrlCommand.ExecuteNonQuery();
                }
            }
            XElement vrlSaved = new XElement("Data");
            using (Form vrlHost = new Form())
            {
                Cl_PeriodEditAccounting vrlEdit = Show(vrlHost);
                vrlEdit.EditValue = 10;
                Assert.Equal(new[] { new DateTime(vrlYear, 1, 1), new DateTime(vrlYear + 1, 1, 1) }, new[] { vrlEdit.PeriodFrom, vrlEdit.PeriodTo });

                // SetEditorValues sets type 9 with an end that is already exclusive. The result of
                // GetControlData is kept in a detached Data element and then restored into a new
                // editor on a new form.
                vrlEdit.SetEditorValues(9, new DateTime(2024, 1, 10), new DateTime(2024, 1, 21), 1, 2024);
                vrlSaved.Add(vrlEdit.GetControlData());
            }
            using (Form vrlHost = new Form())
            {
                Cl_PeriodEditAccounting vrlEdit = Show(vrlHost);
                vrlEdit.RestoreControlData(vrlSaved);
                Assert.Equal(9, vrlEdit.PeriodType);
                Assert.Equal(new[] { new DateTime(2024, 1, 10), new DateTime(2024, 1, 21) }, new[] { vrlEdit.PeriodFrom, vrlEdit.PeriodTo });
                // The stored end is exclusive; the description shows the last included day, as the dialog does.
                Assert.Equal("Od " + new DateTime(2024, 1, 10).ToShortDateString() + " do " + new DateTime(2024, 1, 20).ToShortDateString(), vrlEdit.Text);
            }
        }
    }
}
