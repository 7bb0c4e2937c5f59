/*
 * Holds an integer key, display text and level for one list entry; Value and Level notify bindings
 * on change, Key never does, and ToString shows the text.
 */
using Prism.Mvvm;

namespace Ixvevo.LorreVio.ViewModel.CustomForm
{
    public class IntegerKeyValueLevel : BindableBase
    {
        private string m_value;

        /// <summary>
        /// Fields are set directly, so construction raises no change notifications.
        /// </summary>
        public IntegerKeyValueLevel(int key, string value, int level)
        {
            Key = key;
            m_value = value;
            m_level = level;
        }

        public int Key { get; set; }

        public string Value
        {
            get { return m_value; }
            set
            {
                // An equal assignment returns early, so no redundant notification fires.
                if (m_value == value) return;
                m_value = value;
                OnPropertyChanged(() => Value);
            }
        }

        private int m_level;
        public int Level
        {
            get { return m_level; }
            set
            {
                if (m_level == value) return;
                m_level = value;
                OnPropertyChanged(() => Level);
            }
        }

        public override string ToString()
        {
            return Value;
        }
    }
}
