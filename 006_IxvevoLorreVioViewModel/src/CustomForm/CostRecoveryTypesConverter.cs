using System;
using System.Collections.Generic;
using Ixvevo.LorreVio.Common.Types;
using Ixvevo.LorreVio.Model.CustomForm;

namespace Ixvevo.LorreVio.ViewModel.CustomForm
{
   /// <summary>
   /// Converter between ViewModel and Model custom form field objects
   /// </summary>
   public static class CostRecoveryTypesConverter
   {
      /// <summary>
      /// Converts a list of custom fields from Model to ViewModel
      /// </summary>
      /// <param name="fields">The list of custom fields (Model).</param>
      /// <returns>The list of custom fields (ViewModel).</returns>
      [System.Diagnostics.CodeAnalysis.SuppressMessage(
         "Microsoft.Design", 
         "CA1002:DoNotExposeGenericLists",
         Justification = "Reviewed")]
      public static List<CustomFormFieldVM> ModelToVM(List<CustomFormField> fields)
      {
         if (fields == null)
         {
            // A null list converts to null rather than to an empty list, so callers must check for
            // null.
            return null;
         }

         // Output keeps the input order, one entry per input entry; a null entry yields a null
         // entry.
         var fieldsVM = new List<CustomFormFieldVM>();

         foreach (CustomFormField field in fields)
         {
            CustomFormFieldVM fieldVM = ModelToVM(field);
            fieldsVM.Add(fieldVM);
         }

         return fieldsVM;
      }

      /// <summary>
      /// Converts a list of custom fields from ViewModel to Model
      /// </summary>
      /// <param name="fieldsVM">The list of custom fields (ViewModel).</param>
      /// <returns>The list of custom fields (Model).</returns>
      [System.Diagnostics.CodeAnalysis.SuppressMessage(
         "Microsoft.Design",
         "CA1002:DoNotExposeGenericLists",
         Justification = "Reviewed")]
      public static List<CustomFormField> VMToModel(List<CustomFormFieldVM> fieldsVM)
      {
         if (fieldsVM == null)
         {
            // Null maps to null, mirroring ModelToVM.
            return null;
         }

         var fields = new List<CustomFormField>();

         foreach (CustomFormFieldVM fieldVM in fieldsVM)
         {
            CustomFormField field = VMToModel(fieldVM);
            fields.Add(field);
         }

         return fields;
      }

      /// <summary>
      /// Converts the specified field.
      /// </summary>
      /// <param name="field">The field.</param>
      /// <returns>The converted instance.</returns>
      private static CustomFormFieldVM ModelToVM(CustomFormField field)
      {
         if (field == null)
         {
            return null;
         }

         var listField = field as CustomFormListField;
         CustomFormFieldVM fieldVM;
         if (listField != null)
         {
            // Each option becomes level 1 with no numeric value, because the model carries only a
            // key and a text.
            var listFieldVM = new CustomFormListFieldVM { SelectedId = listField.SelectedId, Items = new List<IntegerKeyValueNumericLevel>() };

            foreach (var item in listField.Items)
            {
                  listFieldVM.Items.Add(new IntegerKeyValueNumericLevel(item.Key, item.Value, 1, null ));
            }

            fieldVM = listFieldVM;
         }
         else
         {
            fieldVM = new CustomFormFieldVM();
         }
         
         fieldVM.Id = field.Id;
         fieldVM.Label = field.Label;
         fieldVM.Text = field.Text;
         fieldVM.Hash = field.Hash;
         fieldVM.FieldControlType = field.FieldControlType;
         fieldVM.DataType = field.DataType;
         // Every converted field starts as Ok, so validation state never comes from the
         // model.
         fieldVM.ValidationStatus = ValidationStatus.Ok;
         return fieldVM;
      }


      /// <summary>
      /// Converts the specified field.
      /// </summary>
      /// <param name="fieldVM">The field.</param>
      /// <returns>The converted instance.</returns>
      private static CustomFormField VMToModel(CustomFormFieldVM fieldVM)
      {
         if (fieldVM == null)
         {
            return null;
         }

         var listFieldVM = fieldVM as CustomFormListFieldVM;
         CustomFormField field;
         if (listFieldVM != null)
         {
            // Only key and text are copied back; Level and NumericValue are dropped.
            var listField = new CustomFormListField()
            {
               Items = new List<KeyValuePair<int, string>>(),
               SelectedId = listFieldVM.SelectedId
            };

            foreach (var item in listFieldVM.Items)
            {
               listField.Items.Add(new KeyValuePair<int, string>(item.Key, item.Value));
            }

            field = listField;
         }
         else
         {
            field = new CustomFormField();
         }

         // These shared properties are copied for both list and non-list fields.
         field.Id = fieldVM.Id;
         field.Hash = fieldVM.Hash;
         field.Label = fieldVM.Label;
         field.Text = fieldVM.Text;
         field.FieldControlType = fieldVM.FieldControlType;
         field.DataType = fieldVM.DataType;

         return field;
      }
   }
}
