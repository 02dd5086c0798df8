/*
 * Checks two panel features: saving the panel's filter editors into module XML and restoring them,
 * and saving a module as a variant that carries copies of its grid's view layouts. FilterPanel is
 * a UC_Panel with two filter editors in one GroupControl and a grid that has a main view plus a
 * second view, and both tests build on it. The first test round-trips values through ClP_Panel,
 * with Module.Data as the store between GetModuleFilters and RestoreModuleFromData. The second
 * starts from a new database holding a module row whose control is FilterPanel, creates the panel
 * through Cl_Module, then drives ClP_SaveModule with SaveAs followed by Save.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraEditors;
using elmeTia.Controls;
using elmeTia.Controls.FormManager.Interface;
using elmeTia.Controls.FormManager.Presenter;
using elmeTia.Controls.FormManager.Utilities;
using elmeTia.Controls.FormManager.View;
using elmeTia.Controls.MenuManager.Entity;
using elmeTia.Controls.MenuManager.Utilities;
using elmeTia.Controls.ViewControl.Entity;
using elmeTia.Controls.ViewControl.Manager;
using elmeTia.Controls.ViewControl.View;
using elmeTia.Utilities;
using Tests.Support;
using Xunit;

namespace Tests.Controls
{
    public class PanelTests
    {
        /// <summary>
        /// All filters sit in one GroupControl, so a single group can be handed to
        /// GetModuleFilters, and the grid's two views have distinct names so their stored layouts
        /// can be told apart.
        /// </summary>
        public class FilterPanel : UC_Panel
        {
            public readonly GroupControl Filters = new GroupControl();
            public readonly DateEdit From = new DateEdit { Name = "dteFrom" };
            public readonly LookUpEdit Kind = new LookUpEdit { Name = "lkpKind" };
            public readonly Cl_ViewGrid Grid = new Cl_ViewGrid { Name = "grcDocuments", LoadInThread = false };

            public FilterPanel()
            {
                // Because ValueMember is Id, EditValue holds the code string, which the test sets
                // to "PZ" and compares back after restore.
                Kind.Properties.DataSource = new[] { new { Id = "FZ", Name = "Faktura" }, new { Id = "PZ", Name = "Przyjęcie" } }.ToList();
                Kind.Properties.ValueMember = "Id";
                Kind.Properties.DisplayMember = "Name";
                Filters.Controls.Add(From);
                Filters.Controls.Add(Kind);
                Controls.Add(Filters);
                Grid.MainView = new DevExpress.XtraGrid.Views.Grid.GridView { Name = "grvDocuments" };
                // The second view has one column, colQuantity, and the main view has none; the
                // later test uses this to prove each stored layout belongs to its own view.
                DevExpress.XtraGrid.Views.Grid.GridView vrlPositions = new DevExpress.XtraGrid.Views.Grid.GridView { Name = "grvPositions" };
                vrlPositions.Columns.Add(new DevExpress.XtraGrid.Columns.GridColumn { Name = "colQuantity", FieldName = "Quantity" });
                Grid.ViewCollection.Add(vrlPositions);
                Controls.Add(Grid);
            }
        }

        /// <summary>
        /// ProgramId is fixed at 7, the same program id given to the module row inserted by the
        /// test, so ModuleList reads that program's modules.
        /// </summary>
        private class SaveModuleView : I_SaveModule
        {
            public E_SaveVariant SaveType { get; set; }
            public ClE_Module Module { get; set; }
            public ClE_Module NewModule { get; set; }
            public UC_Panel Panel { get; set; }
            public int ProgramId { get { return 7; } }
            public IEnumerable<ClE_Module> ModuleList { get { return Cl_MenuManager.GetModules(7); } }
        }

        [Fact]
        public void PanelFilters_SavedAsXmlAndRestored()
        {
            // A module is attached up front because the test stores the filters in Module.Data,
            // and restore reads them from there.
            FilterPanel vrlPanel = new FilterPanel { Module = new ClE_Module() };
            vrlPanel.From.EditValue = new DateTime(2024, 3, 15);
            vrlPanel.Kind.EditValue = "PZ";
            ClP_Panel vrlPresenter = new ClP_Panel(vrlPanel);

            // The filter elements are wrapped in a Module root and stored as text; both editors
            // are then changed, so the asserts pass only if restore writes the saved values back.
            vrlPanel.Module.Data = new XElement("Module", vrlPresenter.GetModuleFilters(vrlPanel.Filters)).ToString();
            vrlPanel.From.EditValue = null;
            vrlPanel.Kind.EditValue = "FZ";
            vrlPresenter.RestoreModuleFromData();

            Assert.Equal(new DateTime(2024, 3, 15), vrlPanel.From.DateTime);
            Assert.Equal("PZ", vrlPanel.Kind.EditValue);

            // An empty date stays empty.
            vrlPanel.From.EditValue = null;
            // The XML is saved while the date is null and a date is set before restoring, which
            // shows that restore clears the editor instead of keeping its current value.
            vrlPanel.Module.Data = new XElement("Module", vrlPresenter.GetModuleFilters(vrlPanel.Filters)).ToString();
            vrlPanel.From.EditValue = new DateTime(2024, 3, 15);
            vrlPresenter.RestoreModuleFromData();
            Assert.Null(vrlPanel.From.EditValue);
        }

        [Fact]
        public void SaveModule_SaveAsCreatesVariantWithGridLayoutThenSaveRenamesIt()
        {
            // A new database from the shared setup script, with user id 1 set globally before
            // anything is saved.
            TestDatabase.Create(Setup.Script);
            Cl_ProgramProperties.vrsUserId = 1;
            using (SqlConnection vrlConnection = new SqlConnection(Cl_Connection.ConnectionString))
            using (SqlCommand vrlCommand = new SqlCommand("INSERT INTO tb_men_Module (md_name, md_type, md_control, md_pr_id) VALUES ('Dokumenty', 1, @control, 7)", vrlConnection))
            {
                // The control column holds FilterPanel's assembly-qualified name, and Cl_Module
                // later creates the panel from this module row.
                vrlCommand.Parameters.AddWithValue("@control", typeof(FilterPanel).AssemblyQualifiedName);
                vrlConnection.Open();
                vrlCommand.ExecuteNonQuery();
            }
            ClE_Module vrlModule = Cl_MenuManager.GetModules(7).Single();
            using (Form vrlHost = new Form())
            {
                FilterPanel vrlPanel = (FilterPanel)new Cl_Module(vrlModule).CreateControl();
                vrlHost.Controls.Add(vrlPanel);
                vrlHost.Show();
                // SaveAs is given a NewModule of Type 2 that shares the original control name;
                // after SaveModule the name counts as taken.
                SaveModuleView vrlView = new SaveModuleView { SaveType = E_SaveVariant.SaveAs, Module = vrlModule, Panel = vrlPanel,
                    NewModule = new ClE_Module { Name = "Dokumenty - wariant", Type = 2, ProgramId = 7, ControlName = vrlModule.ControlName } };
                ClP_SaveModule vrlPresenter = new ClP_SaveModule(vrlView);

                vrlPresenter.SaveModule();
                Assert.False(vrlPresenter.CheckNameAvailability("Dokumenty - wariant"));

                // For the second pass the saved variant is reloaded by its type and renamed, then
                // saved with Save; Single in the asserts shows it updated that row rather than
                // adding one.
                vrlView.SaveType = E_SaveVariant.Save;
                vrlView.Module = Cl_MenuManager.GetModules(7).Single(m => m.Type == 2);
                vrlView.Module.Name = "Dokumenty 2";
                vrlPresenter.SaveModule();
            }

            ClE_Module vrlVariant = Cl_MenuManager.GetModules(7).Single(m => m.Type == 2);
            Assert.Equal("Dokumenty 2", vrlVariant.Name);
            // The variant links back to the original module through ParentId.
            Assert.Equal(vrlModule.Id, vrlVariant.ParentId);
            // Views stored for the variant's grid control grcDocuments must include both of the
            // panel's views.
            List<ClE_ModuleView> vrlViews = new ClM_ModuleView(Cl_Connection.ConnectionString).ModuleViewLoad(0, vrlVariant.Id, null, "grcDocuments", null);
            Assert.Equal(new[] { "grvDocuments", "grvPositions" }, vrlViews.Select(v => v.Name).OrderBy(n => n));
            // Each copied view keeps its own layout.
            Assert.Contains("colQuantity", Encoding.UTF8.GetString(vrlViews.Single(v => v.Name == "grvPositions").DefaultData));
            Assert.DoesNotContain("colQuantity", Encoding.UTF8.GetString(vrlViews.Single(v => v.Name == "grvDocuments").DefaultData));
        }
    }
}
