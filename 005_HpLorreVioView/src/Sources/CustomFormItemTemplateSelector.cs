/*
 * Picks which DataTemplate renders a custom form field by reading the item's FieldControlType
 * property through reflection. Any item class works as long as it exposes that property holding a
 * CustomFormFieldControlType. The five template properties are filled in from outside, such as
 * from XAML, and SelectTemplate only returns whichever one matches, so an unset template comes
 * back as null.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Ixvevo.LorreVio.Common.Types;

namespace Hp.LorreVio.View.Sources
{
    public class CustomFormItemTemplateSelector : DataTemplateSelector
    {
        public DataTemplate TextBoxCustomFieldTemplate
        {
            get;
            set;
        }

        public DataTemplate PasswordCustomFieldTemplate
        {
            get;
            set;
        }

        public DataTemplate ComboBoxCustomFieldTemplate
        {
            get;
            set;
        }

        public DataTemplate CheckBoxCustomFieldTemplate
        {
            get;
            set;
        }

        public DataTemplate SeparatorCustomFieldTemplate
        {
            get;
            set;
        }

        /// <summary>
        /// A null item, or an enum value outside the five handled cases, yields null. A missing
        /// FieldControlType property, or one whose value is null or of another type, throws
        /// ArgumentException instead of falling back, so a wrong item type shows up at once.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item != null)
            {
                // GetProperty with only a name finds public properties, so a non-public
                // FieldControlType is treated as missing.
                PropertyInfo pFieldControlType = item.GetType().GetProperty("FieldControlType");
                if (pFieldControlType == null)
                {
                    throw new ArgumentException("The property FieldControlType is not defined at the DataContext");
                }

                object fieldControlType = pFieldControlType.GetValue(item);
                if (!(fieldControlType is CustomFormFieldControlType))
                {
                    throw new ArgumentException("The property Type is not of CustomFormFieldControlType type");
                }

                switch ((CustomFormFieldControlType)fieldControlType)
                {
                    case CustomFormFieldControlType.TextBox:
                        return TextBoxCustomFieldTemplate;
                    case CustomFormFieldControlType.PasswordTextBox:
                        return PasswordCustomFieldTemplate;
                    case CustomFormFieldControlType.ComboBox:
                        return ComboBoxCustomFieldTemplate;
                    case CustomFormFieldControlType.CheckBox:
                        return CheckBoxCustomFieldTemplate;
                    case CustomFormFieldControlType.Separator:
                        return SeparatorCustomFieldTemplate;
                }
            }

            return null;
        }
    }
}
