/*
 * Exercises a filterable grid list through a small in-memory pair: ItemList is the view and
 * ItemsPresenter holds three items and answers add, edit and remove by changing its own list. Each
 * test hosts the list on a shown form so the control's handle exists and its load runs. It then
 * drives the list through its toolbar buttons with Ui.Click and checks grid row counts and
 * presenter state. The tests cover a before-remove handler cancelling one removal, a filter that
 * narrows rows while the merged source keeps every item, and when the presenter is disposed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using elmeTia.Controls.BaseForms.Interface;
using elmeTia.Controls.BaseForms.Presenter;
using elmeTia.Controls.BaseForms.View;
using Xunit;

namespace Tests.Controls
{
    public class BaseListTests
    {
        public class Item
        {
            public int Id { get; set; }
            public string Name { get; set; }
        }

        /// <summary>A list of items kept in memory by its presenter.</summary>
        public class ItemList : UC_FilterableBaseList, I_BaseList<Item>
        {
            /// <summary>
            /// Forwards to the base control's GetDataSource and SetDataSource, so the interface
            /// property reads and writes the base control's storage.
            /// </summary>
            public ICollection<Item> DataSource
            {
                get { return GetDataSource<Item>(); }
                set { SetDataSource(value); }
            }

            /// <summary>
            /// Gives tests typed access to Items, Filter and Disposed; the cast throws if
            /// PresenterBase is not an ItemsPresenter.
            /// </summary>
            public ItemsPresenter Presenter { get { return (ItemsPresenter)PresenterBase; } }

            /// <summary>
            /// The base control calls this override to build its presenter, which is handed this
            /// control as its view.
            /// </summary>
            protected override ClP_BaseList CreatePresenter() { return new ItemsPresenter(this); }

            /// <summary>
            /// RecreateHandle is protected on Control; it is exposed so a test can destroy and
            /// rebuild the native handle while the control stays on its form.
            /// </summary>
            public void Recreate() { RecreateHandle(); }
        }

        public class ItemsPresenter : ClP_FilterableBaseList<Item>
        {
            /// <summary>
            /// Two of the three starting names begin with "A" (ids 1 and 3), which the filter test
            /// relies on.
            /// </summary>
            public List<Item> Items = new List<Item> { new Item { Id = 1, Name = "Ala" }, new Item { Id = 2, Name = "Bob" }, new Item { Id = 3, Name = "Ania" } };
            /// <summary>
            /// Counts calls to Dispose(bool), so the handle test can see whether and how often the
            /// presenter was released.
            /// </summary>
            public int Disposed;
            public ItemsPresenter(I_BaseList<Item> vrpView) : base(vrpView) { }
            /// <summary>
            /// Every Add appends the same row (id 4, "Nowy") and reports success, so the grid grows
            /// by one.
            /// </summary>
            public override bool Add() { Items.Add(new Item { Id = 4, Name = "Nowy" }); return true; }
            /// <summary>
            /// Edits in place by appending "*", so "Bob" becomes "Bob*".
            /// </summary>
            public override bool Edit(Item vrpItem) { vrpItem.Name += "*"; return true; }
            public override bool Remove(Item vrpItem) { return Items.Remove(vrpItem); }
            /// <summary>
            /// Hands the presenter's own list to the view, so rows added or removed in Items show
            /// up when the list is loaded again.
            /// </summary>
            protected override void LoadDataSource() { vrcView.DataSource = Items; }
            /// <summary>
            /// Only counts; the base Dispose is not called.
            /// </summary>
            protected override void Dispose(bool disposing) { Disposed++; }
        }

        /// <summary>
        /// Adding the list to a form and showing it creates the handle and runs the list's load
        /// before a test touches the presenter.
        /// </summary>
        private static ItemList Show(Form vrpHost)
        {
            ItemList vrlList = new ItemList { Dock = DockStyle.Fill };
            vrpHost.Controls.Add(vrlList);
            vrpHost.Show();
            return vrlList;
        }

        [Fact]
        public void AddEditRemove_GoThroughPresenter_AndBeforeEventsCanCancel()
        {
            using (Form vrlHost = new Form())
            {
                ItemList vrlList = Show(vrlHost);
                ItemsPresenter vrlPresenter = vrlList.Presenter;
                List<int> vrlRemoved = new List<int>();
                // Cancels only the removal of id 2, so the removal of any other row still goes
                // through.
                vrlPresenter.BeforeRemoveObject += (s, e) => e.Cancel = e.Entity.Id == 2;
                vrlPresenter.RemovedObject += (s, e) => vrlRemoved.Add(e.Entity.Id);
                // Three rows come from the presenter's starting list.
                Assert.Equal(3, vrlList.GridView.RowCount);

                Ui.Click(vrlList, "btnAdd");
                Assert.Equal(4, vrlList.GridView.RowCount);

                // Selects the row whose key matches: the selector compares Id, so a new Item
                // carrying only Id 2 finds "Bob".
                vrlPresenter.SetCurrentObject(new Item { Id = 2 }, x => x.Id);
                Assert.Equal("Bob", vrlPresenter.GetCurrentObject().Name);
                Ui.Click(vrlList, "btnEdit");
                Assert.Equal("Bob*", vrlPresenter.Items[1].Name);

                // Removing "Bob" is cancelled by the handler, so the count stays at 4 and
                // RemovedObject is not raised for id 2.
                Ui.Click(vrlList, "btnRemove");
                Assert.Equal(4, vrlList.GridView.RowCount);

                vrlPresenter.SetCurrentObject(new Item { Id = 4 }, x => x.Id);
                Ui.Click(vrlList, "btnRemove");
                Assert.Equal(3, vrlList.GridView.RowCount);
                // Only the uncancelled removal of id 4 reached RemovedObject.
                Assert.Equal(new[] { 4 }, vrlRemoved);
            }
        }

        [Fact]
        public void Filter_NarrowsRows_AndKeepsTheFullData()
        {
            using (Form vrlHost = new Form())
            {
                ItemList vrlList = Show(vrlHost);
                // "Ala" and "Ania" match, so two rows (ids 1 and 3) remain, while the merged
                // source still holds all three items.
                vrlList.Presenter.Filter = i => i.Name.StartsWith("A");
                vrlList.RefreshDataSource();
                Assert.Equal(2, vrlList.GridView.RowCount);
                Assert.Equal(new[] { 1, 3 }, vrlList.Presenter.GetFilteredDataSource().Select(i => i.Id));
                Assert.Equal(3, vrlList.Presenter.GetMergedDataSource().Count());
            }
        }

        [Fact]
        public void HandleDestroyed_ReleasesThePresenterOnlyWhenTheListGoes()
        {
            using (Form vrlHost = new Form())
            using (MessageBoxes vrlBoxes = new MessageBoxes(DialogResult.OK))
            {
                ItemList vrlList = Show(vrlHost);
                // A list without a presenter: its Load only warns.
                UC_BaseList vrlBroken = new UC_BaseList();
                vrlHost.Controls.Add(vrlBroken);
                // The presenterless list's load shows exactly one message box, which MessageBoxes
                // answers with OK and records.
                Assert.Single(vrlBoxes.Texts);
                vrlBroken.Dispose();

                // Recreating the handle destroys the old one while the list stays on the form, so
                // the presenter must not be disposed.
                vrlList.Recreate();
                Assert.Equal(0, vrlList.Presenter.Disposed);
                // Disposing the form disposes the list with it, and only then is the presenter
                // released, once.
                vrlHost.Dispose();
                Assert.Equal(1, vrlList.Presenter.Disposed);
            }
        }
    }
}
