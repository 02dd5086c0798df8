// Stand-in for DevExpress XtraWaitForm: the namespace the code imports; a wait form is a plain form.
namespace DevExpress.XtraWaitForm
{
    public class WaitForm : XtraEditors.XtraForm { }
}
