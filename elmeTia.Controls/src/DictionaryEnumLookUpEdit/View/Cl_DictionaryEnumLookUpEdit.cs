/*
 * Lookup edit over integer-keyed text pairs. Each read of Presenter builds a new
 * ClP_DictionaryEnumLookUpEdit bound to this control, so no presenter instance is kept here.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using elmeTia.Controls.BaseForms.View;
using elmeTia.Controls.BaseLookUp.Presenter;
using elmeTia.Controls.BaseLookUp.View;
using elmeTia.Controls.DictionaryEnumLookUpEdit.Presenter;

namespace elmeTia.Controls.DictionaryEnumLookUpEdit.View
{
    public class Cl_DictionaryEnumLookUpEdit : Cl_BaseLookUpEdit<KeyValuePair<int, string>>
    {
        protected override ClP_BaseLookUp<KeyValuePair<int, string>> Presenter
        {
            get { return new ClP_DictionaryEnumLookUpEdit(this); }
        }
    }
}
