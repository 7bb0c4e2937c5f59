/*
 * Turns a TextBox into text that looks like a label until double clicked. The field keeps the text
 * from when editing began. Escape restores it, while Return and focus loss keep the typed text,
 * and all three make the box read-only again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    /// <summary>
    /// Text that reads like a TextBlock and becomes editable on double click; Return or leaving
    /// it ends the edit, Escape also undoes it.
    /// </summary>
    public class EditableTextBlock : TextBox
    {
        /// <summary>
        /// Written only when an edit starts, so Escape always returns to the text from the start of
        /// the current edit.
        /// </summary>
        private string m_textBeforeEdit;

        public EditableTextBlock()
        {
            IsReadOnly = true;
            BorderThickness = new Thickness(0);
            Background = Brushes.Transparent;
        }

        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            // The check means a double click during an edit does not overwrite the saved text or
            // reselect everything.
            if (IsReadOnly)
            {
                m_textBeforeEdit = Text;
                IsReadOnly = false;
                SelectAll();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // In read-only mode, Return and Escape are left untouched for the base class and any
            // parents.
            if (!IsReadOnly && (e.Key == Key.Return || e.Key == Key.Escape))
            {
                if (e.Key == Key.Escape)
                {
                    Text = m_textBeforeEdit;
                }

                IsReadOnly = true;
                // Marking the key as handled keeps Return or Escape from also acting on enclosing
                // controls once it has ended the edit.
                e.Handled = true;
            }

            base.OnKeyDown(e);
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            // Losing focus commits whatever was typed; only Escape reverts.
            IsReadOnly = true;
        }
    }
}
