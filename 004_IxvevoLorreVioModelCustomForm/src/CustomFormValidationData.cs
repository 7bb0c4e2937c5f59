/*
 * Reports whether a form passed validation and the id of a field that failed; the constructor sets
 * both, but either can be changed later.
 */
namespace Ixvevo.LorreVio.Model.CustomForm
{
    public class CustomFormValidationData
    {
        public CustomFormValidationData(bool isValidForm, string invalidFieldId)
        {
            IsValidForm = isValidForm;
            InvalidFieldId = invalidFieldId;
        }

        public bool IsValidForm { get; set; }

        public string InvalidFieldId { get; set; }
    }
}
