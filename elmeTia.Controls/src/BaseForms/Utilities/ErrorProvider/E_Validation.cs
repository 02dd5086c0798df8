/*
 * Predefined validation rules that can be passed to AddValidation instead of a custom Func<bool>.
 */
namespace elmeTia.Controls.BaseForms.Utilities.ErrorProvider
{
    /// <summary>
    /// Gotowe reguły walidacji.
    /// </summary>
    public enum E_Validation
    {
        EditValueNull,
        EditValueNullOrZero,
        EditValueLessThanZero,
        EditValueLessOrEqualsZero,
        TextEmpty
    }
}
