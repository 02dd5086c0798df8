/*
 * Presents integer-keyed text pairs in a lookup. The pair's Value is displayed and its Key is the
 * selected value, with a single column headed "Typ". LoadDataSource is empty, so this presenter
 * loads no pairs itself.
 */
using elmeTia.Controls.BaseForms.Interface;
using elmeTia.Controls.BaseLookUp.Presenter;
using elmeTia.Controls.Utilities;
using System.Collections.Generic;
using System.Reflection;

namespace elmeTia.Controls.DictionaryEnumLookUpEdit.Presenter
{
    public class ClP_DictionaryEnumLookUpEdit : 
        ClP_BaseLookUp<KeyValuePair<int, string>>
    {
        public ClP_DictionaryEnumLookUpEdit(I_BaseList<KeyValuePair<int,string>> vrpView) : 
            base(vrpView)
        {
            AddColumn(base.GetProperty<string>(p => p.Value), "Typ");
        }

        public override void LoadDataSource() { }

        protected internal override PropertyInfo DisplayMember
        {
            get { return this.GetProperty<string>(p => p.Value); }
        }

        protected internal override PropertyInfo ValueMember
        {
            get { return this.GetProperty<int>(p => p.Key); }
        }

        protected internal override string NullText
        {
            get
            {
                return "Wybierz typ";
            }
        }
    }
}
