/*
 * Keeps a remembered, unfiltered data source behind the list control's binding source and binds a
 * filtered view of it. The DataSourceChanged handler remembers each new non-null value as the
 * original, but only while vrcRememberDataSource is set. When a Type is assigned, the handler puts
 * the remembered original back instead. SetDataSource binds a copy of the given items and then
 * calls GetDataSource, which moves to the UI thread when needed. GetDataSourceAndMerge then
 * appends new view items to the original, applies the ClP_FilterableBaseList<T> presenter's Filter
 * and binds the result. GetAllEntities reaches the full set through the presenter by reflection.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using elmeTia.Controls.BaseForms.Interface;
using elmeTia.Controls.Utilities;
using elmeTia.Controls.BaseForms.Presenter;
using elmeTia.Controls.Properties;

namespace elmeTia.Controls.BaseForms.View
{
    public class UC_FilterableBaseList : UC_BaseList
    {

        #region Members
        /// <summary>
        /// Unfiltered collection that merging and filtering start from. It follows each non-null,
        /// non-Type assignment made while vrcRememberDataSource is true, so the filtered lists
        /// written back by GetDataSourceAndMerge never replace it.
        /// </summary>
        private object vrcOryginalDataSource;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Cleared around internal reassignments of MainBindingSource.DataSource so that
        /// DataSourceChanged does not take them as a new original.
        /// </summary>
        private bool vrcRememberDataSource = true;
        #endregion

        #region Contructor

        public UC_FilterableBaseList() : base()
        {
            Init();
        }

        public UC_FilterableBaseList(elmeTia.Utilities.I_Common vrpCommon) : base(vrpCommon)
        {
            Init();
        }

        private void Init()
        {
            // Only outside design mode: the current binding data is captured before subscribing,
            // so the remembered original starts from what was bound at construction.
            if (Cl_Utilities.IsInDesignMode() == false)
            {
                this.vrcOryginalDataSource = this.MainBindingSource.DataSource;
                this.MainBindingSource.DataSourceChanged += new EventHandler(MainBindingSource_DataSourceChanged);
            }
        }

        private void MainBindingSource_DataSourceChanged(object sender, EventArgs e)
        {
            // A Type as data source is not item data, so the remembered data is put back; this
            // assignment raises the event once more with the restored value.
            if (this.MainBindingSource.DataSource is Type)
            {
                this.MainBindingSource.DataSource = vrcOryginalDataSource;
            }
            else if (this.MainBindingSource.DataSource != null && vrcRememberDataSource == true)
            {
                this.vrcOryginalDataSource = this.MainBindingSource.DataSource;
            }
        }
        #endregion

        #region Protected Methods

        protected internal void SetDataSource<T>(ICollection<T> vrpDataSource) where T : class
        {
            if (this.InvokeRequired == true)
            {
                // The delegate runs on the control's UI thread, and GetDataSource called there
                // needs no further Invoke.
                this.Invoke(new MethodInvoker(delegate()
                {
                    // The first assignment is remembered as the new original through
                    // DataSourceChanged; the second replaces the view with the filtered list and
                    // leaves that original alone.
                    this.MainBindingSource.DataSource = vrpDataSource.ToList();
                    this.MainBindingSource.DataSource = GetDataSource<T>();
                }));
            }
            else
            {
                this.MainBindingSource.DataSource = vrpDataSource.ToList();
                this.MainBindingSource.DataSource = GetDataSource<T>();
            }
        }

        protected internal ICollection<T> GetDataSource<T>() where T : class
        {
            // In the designer nothing is read and null is returned.
            if (this.DesignMode == false)
            {
                ICollection<T> resultCollection = null;

                if (this.InvokeRequired == true)
                {
                    this.Invoke(new MethodInvoker(delegate()
                    {
                        resultCollection = this.GetDataSourceAndMerge<T>();
                    }));
                }
                else
                {
                    resultCollection = this.GetDataSourceAndMerge<T>();
                }

                return (resultCollection);
            }

            return null;
        }

        private ICollection<T> GetDataSourceAndMerge<T>() where T : class
        {
            ICollection<T> resultCollection;

            // A lazy sequence is materialised to a List with remembering off, so the original
            // still refers to the sequence that was handed in.
            if (this.MainBindingSource.DataSource is IEnumerable<T> && !(this.MainBindingSource.DataSource is ICollection<T>))
            {
                this.vrcRememberDataSource = false;
                this.MainBindingSource.DataSource = (this.MainBindingSource.DataSource as IEnumerable<T>).ToList();
                this.vrcRememberDataSource = true;
            }

            if (this.MainBindingSource.DataSource is System.Collections.Generic.HashSet<T> && 
                !(this.MainBindingSource.DataSource is ICollection<T>))
            {
                this.vrcRememberDataSource = false;
                this.MainBindingSource.DataSource = 
                    (this.MainBindingSource.DataSource as HashSet<T>).ToList();
                this.vrcRememberDataSource = true;
            }

            // Filtering needs the presenter's Filter predicate for the same T, so a presenter of
            // any other type is rejected.
            if ((PresenterBase is ClP_FilterableBaseList<T>) == false)
	        {
		        throw new ArgumentException("Prezenter musi dziedziczyć po ClP_FilterableBaseList");
	        }

            ClP_FilterableBaseList<T> vrlPresenter = (this.PresenterBase as ClP_FilterableBaseList<T>);

            if (vrlPresenter.Filter != null)
            {
                if (this.MainBindingSource.DataSource == null)
                {
                    throw new ArgumentException("DataSource jest nullem. Filtruj dane dopiero PO ich wczytaniu/podpięciu");
                }

                // The filter runs over the merged set rather than the current view, so items
                // dropped by an earlier filter can show again. Example: original [a,b,c] and view
                // [b,d] merge to [a,b,c,d]; a filter keeping b and d binds [b,d].
                resultCollection = this.GetMergedLists<T>().Where(e => vrlPresenter.Filter(e)).ToList();
            }
            else
            {
                // Without a filter the current view is copied and not merged with the original.
                resultCollection = (this.MainBindingSource.DataSource as ICollection<T>).ToList();
            }

            // Written back without remembering, so the filtered list never becomes the original.
            this.vrcRememberDataSource = false;
            this.MainBindingSource.DataSource = resultCollection;
            this.vrcRememberDataSource = true;

            return resultCollection;
        }

        protected internal ICollection<T> GetMergedLists<T>() where T : class
        {
            // A List<T> is also an IEnumerable<T>, so any sequence of T passes; anything else,
            // null included, yields an empty list.
            if (vrcOryginalDataSource is List<T> ||
                vrcOryginalDataSource is IEnumerable<T>)
            {
                ICollection<T> usedDataSource;
                ICollection<T> vrlOryginalList;

                // When the original is a collection it is extended in place and returned itself;
                // otherwise both sides are copied and only the copy grows.
                if (vrcOryginalDataSource is ICollection<T>)
                {
                    usedDataSource = (this.MainBindingSource.DataSource as ICollection<T>);
                    vrlOryginalList = (vrcOryginalDataSource as ICollection<T>);
                }
                else
                {
                    usedDataSource = (this.MainBindingSource.DataSource as IEnumerable<T>).ToList();
                    vrlOryginalList = (vrcOryginalDataSource as IEnumerable<T>).ToList();
                }

                // View items that the original does not already contain, by Contains equality, are
                // appended in view order. Example: original [a,b,c] and view [b,d] leave
                // [a,b,c,d].
                foreach (T item in usedDataSource.Where(o => vrlOryginalList.Contains(o) == false))
                {
                    vrlOryginalList.Add(item);
                }

                return vrlOryginalList;
            }
            else
            {
                return new List<T>();
            }
        }

        /// <summary>
        /// Wszystkie obiekty listy, także odfiltrowane (czytane przez Cl_BindHelper).
        /// </summary>
        public object GetAllEntities()
        {
            // The method is found by name on the presenter's run-time type, so that type must
            // declare a public parameterless GetMergedDataSource.
            return PresenterBase.GetType().GetMethod("GetMergedDataSource").Invoke(PresenterBase, null);
        }
        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion
    }
}
