/*
 * Checks that Cl_GridManager.Export writes a grid's rows to a semicolon-separated file chosen by
 * the user. Export opens modal windows on the test thread, so a WinForms timer ticks inside their
 * message loops and answers them: it types the path and saves, then closes the message box that
 * follows. The test then compares the file's lines, including the header row and non-ASCII text,
 * and deletes the file.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using elmeTia.Utilities;
using Xunit;

namespace Tests.Utilities
{
    public class GridManagerTests
    {
        /// <summary>Answers the modal windows Export opens: types the path into the save dialog and saves, then closes the message box.</summary>
        private static Timer AnswerDialogs(string vrpPath)
        {
            // A WinForms timer ticks on the UI thread, so it keeps firing while a modal loop
            // blocks the test inside Export.
            var vrlTimer = new Timer { Interval = 200 };
            vrlTimer.Tick += (s, e) =>
            {
                // The open forms are copied to a list first, because closing a form changes
                // Application.OpenForms while it is being enumerated.
                foreach (Form vrlForm in Application.OpenForms.Cast<Form>().ToList())
                {
                    var vrlFileName = vrlForm.Controls.OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                    // A form with an editable combo box and an accept button is treated as the
                    // save dialog; any other modal form, such as the message box, is simply
                    // closed.
                    if (vrlFileName != null && vrlForm.AcceptButton is Button vrlSave)
                    {
                        vrlFileName.Text = vrpPath;
                        vrlSave.PerformClick();
                    }
                    else if (vrlForm.Modal)
                        vrlForm.Close();
                }
            };
            vrlTimer.Start();
            return vrlTimer;
        }

        [Fact]
        public void Export_WritesGridRowsSemicolonSeparatedToChosenFile()
        {
            var vrlTable = new DataTable();
            vrlTable.Columns.Add("Numer");
            vrlTable.Columns.Add("Kontrahent");
            vrlTable.Rows.Add("ZK 1/2024", "Firma Żółć");
            vrlTable.Rows.Add("ZK 2/2024", "Firma B");
            var vrlGrid = new GridControl { MainView = new GridView(), DataSource = vrlTable };
            string vrlPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");

            // The using block disposes the timer once Export returns, so it stops answering forms
            // opened by later code.
            using (AnswerDialogs(vrlPath))
                Cl_GridManager.Export(vrlGrid, false);

            Assert.Equal(new[] { "Numer;Kontrahent", "ZK 1/2024;Firma Żółć", "ZK 2/2024;Firma B" }, File.ReadAllLines(vrlPath));
            File.Delete(vrlPath);
        }
    }
}
