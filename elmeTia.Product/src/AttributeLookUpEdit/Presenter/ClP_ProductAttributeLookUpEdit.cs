/*
 * Provides a lookup of product attributes: the constructor adds one "Cecha" column showing each
 * attribute's Name, LoadDataSource fills the view from the attribute dictionary, and Id and Name
 * act as the value and display members.
 */
using elmeTia.Controls.BaseForms.Interface;
using elmeTia.Controls.BaseLookUp.Presenter;
using elmeTia.Product.Business;
using elmeTia.Product.Entity;
using elmeTia.Utilities;
using System.Linq;

namespace elmeTia.Product.AttributeLookUpEdit.Presenter
{
    public class ClP_ProductAttributeLookUpEdit : ClP_BaseLookUp<ClE_ProdAttribute>
    {
        public ClP_ProductAttributeLookUpEdit(I_BaseList<ClE_ProdAttribute> vrpView)
            : base(vrpView)
        {
            AddColumn(GetProperty<string>(p => p.Name), "Cecha");
        }

        public override void LoadDataSource()
        {
            // Keeps only entries whose Id is above zero, so an entry with Id 0 or below never
            // reaches the list.
            vrcView.DataSource = ClM_Attribute.LoadAttributeDictionary(Cl_Connection.ConnectionString, 0).Where(a => a.Id > 0).ToList();
        }

        protected override System.Reflection.PropertyInfo DisplayMember
        {
            get { return GetProperty<string>(a => a.Name); }
        }
        protected override System.Reflection.PropertyInfo ValueMember
        {
            get { return GetProperty<int>(a => a.Id); }
        }

        protected override string NullText { get { return "Wybierz cechę"; } }
    }
}
