/*
 * Adds an optional number to a keyed list entry; the converter builds every entry with level 1 and
 * a null number.
 */
namespace Ixvevo.LorreVio.ViewModel.CustomForm
{
    public class IntegerKeyValueNumericLevel : IntegerKeyValueLevel
    {
        private double? m_numericValue;

        public IntegerKeyValueNumericLevel(int key, string value, int level, double? numericValue) :
            base(key, value, level)
        {
            m_numericValue = numericValue;
        }

        public double? NumericValue
        {
            get { return m_numericValue; }
            set
            {
                // Nullable comparison treats two nulls as equal, so reassigning null raises
                // nothing.
                if (m_numericValue == value) return;
                m_numericValue = value;
                OnPropertyChanged(() => NumericValue);
            }
        }

        /// <summary>
        /// Compares numeric values only, ignoring key, text and level; a null other gives false.
        /// </summary>
        protected bool Equals(IntegerKeyValueNumericLevel other)
        {
            if (other == null)
                return false;
            
            if (m_numericValue != other.m_numericValue)
                return false;

            return (m_numericValue == other.m_numericValue);
        }
    }
}
