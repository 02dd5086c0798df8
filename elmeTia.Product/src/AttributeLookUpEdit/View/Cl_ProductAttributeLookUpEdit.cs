/*
 * Makes the generic lookup edit control list product attributes by giving it the attribute
 * presenter.
 */
using elmeTia.Controls.BaseLookUp.Presenter;
using elmeTia.Controls.BaseLookUp.View;
using elmeTia.Product.AttributeLookUpEdit.Presenter;
using elmeTia.Product.Entity;

namespace elmeTia.Product.AttributeLookUpEdit.View
{
    public class Cl_ProductAttributeLookUpEdit : Cl_BaseLookUpEdit<ClE_ProdAttribute>
    {
        protected override ClP_BaseLookUp<ClE_ProdAttribute> Presenter
        {
            // Each read of Presenter builds a new presenter bound to this control, and nothing
            // here caches it.
            get { return new ClP_ProductAttributeLookUpEdit(this); }
        }
    }
}
