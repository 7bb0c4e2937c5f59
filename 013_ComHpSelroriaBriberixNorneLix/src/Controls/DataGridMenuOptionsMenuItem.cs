namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Menu item for the "Options" entry of a data grid menu, with an additional secondary check state exposed via SecondaryCheckIsChecked.
    /// </summary>
    public class DataGridMenuOptionsMenuItem : MenuItem
    {
        /// <summary>
        ///  Dependency property for the SecondaryCheckIsChecked property.
        /// </summary>
        public static readonly DependencyProperty SecondaryCheckIsCheckedProperty = DependencyProperty.Register(
            "SecondaryCheckIsChecked", typeof(bool), typeof(DataGridMenuOptionsMenuItem));

        /// <summary>
        /// Gets or sets a value indicating whether the option secondary checkbox is checked.
        /// </summary>
        public bool SecondaryCheckIsChecked
        {
            get
            {
                // Registered without metadata, so the value defaults to false and a binding to it
                // is one-way unless the binding sets Mode=TwoWay.
                return (bool)GetValue(SecondaryCheckIsCheckedProperty);
            }

            set
            {
                SetValue(SecondaryCheckIsCheckedProperty, value);
            }
        }
    }
}
