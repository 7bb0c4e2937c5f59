/*
 * Defines the data types a form field can have and the base field record, which holds an id, a
 * label, the current text, a hash string, a control type and a data type.
 */
using System.Diagnostics.CodeAnalysis;
using Ixvevo.LorreVio.Common.Types;

namespace Ixvevo.LorreVio.Model.CustomForm
{
    public enum CustomFormFieldDataType
    {
        Alpha = 0,
        Numeric = 1,
        Alphanumeric = 2,
        DropDownList = 3
    }

    public class CustomFormField
    {
        public string Id { get; set; }

        public string Label { get; set; }

        public string Text { get; set; }

        public string Hash { get; set; }

        public CustomFormFieldControlType FieldControlType { get; set; }

        public CustomFormFieldDataType DataType { get; set; }
    }
}
