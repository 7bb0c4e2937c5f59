/*
 * Extends the base form field with selectable entries, each an integer key with a caption, and the
 * key that is currently selected.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Ixvevo.LorreVio.Model.CustomForm
{
    public class CustomFormListField : CustomFormField
    {
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Reviewed")]
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Reviewed")]
        public IList<KeyValuePair<int, string>> Items { get; set; }

        /// <summary>
        /// Being an int, this defaults to 0 even when Items is empty or holds no 0 key.
        /// </summary>
        public int SelectedId { get; set; }
    }
}
