namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{

    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// The textbox that will be used to display a zoom value.
    /// </summary>
    public class ZoomTextBoxControl : TextBox
    {
        /// <summary>
        /// The default minimum value a zoom textbox control can have.
        /// </summary>
        private const double MinimumDefaultValue = 0d;

        /// <summary>
        /// The default maximum value a zoom textbox control can have.
        /// </summary>
        private const double MaximumDefaultValue = 9999d;

        /// <summary>
        /// The flag that denotes whether the escape key is pressed or not.
        /// </summary>
        private bool m_escapeKeyPressed;

        /// <summary>
        /// Identifies the ZoomValue Dependency Property.
        /// </summary>
        public static readonly DependencyProperty ZoomValueProperty = DependencyProperty.Register("ZoomValue", typeof(double?), typeof(ZoomTextBoxControl), new FrameworkPropertyMetadata(new PropertyChangedCallback(ZoomValuePropertyChangedEventHandler)));

        /// <summary>
        /// Identifies the Minimum Dependency Property.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(double), typeof(ZoomTextBoxControl), new FrameworkPropertyMetadata(MinimumDefaultValue));

        /// <summary>
        /// Identifies the Maximum Dependency Property.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(double), typeof(ZoomTextBoxControl), new FrameworkPropertyMetadata(MaximumDefaultValue));

        /// <summary>
        /// Identifies the ZoomSuffix Dependency Property.
        /// </summary>
        public static readonly DependencyProperty ZoomSuffixProperty = DependencyProperty.Register("ZoomSuffix", typeof(string), typeof(ZoomTextBoxControl), new FrameworkPropertyMetadata("%"));

        /// <summary>
        /// Initializes the Zoom TextBox control.
        /// </summary>
        public ZoomTextBoxControl()
        {
            this.LostFocus += this.LostFocusEventHandler;
            this.KeyDown += this.KeyDownEventHandler;
        }

        /// <summary>
        /// Gets or sets the zoom value in the textbox control.
        /// </summary>
        /// <value>
        /// The zoom value in the textbox control.
        /// </value>
        public double? ZoomValue
        {
            get
            {
                return (double?)this.GetValue(ZoomValueProperty);
            }

            set
            {
                this.SetValue(ZoomValueProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the minimum value that zoom textbox control can hold.
        /// </summary>
        /// <value>
        /// The minimum value of the zoom text box control.
        /// </value>
        public double Minimum
        {
            get
            {
                return (double)this.GetValue(MinimumProperty);
            }

            set
            {
                this.SetValue(MinimumProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the maximum value that the zoom text box control can hold.
        /// </summary>
        /// <value>
        /// The maximum zoom value of the zoom text box control.
        /// </value>
        public double Maximum
        {
            get
            {
                return (double)this.GetValue(MaximumProperty);
            }

            set
            {
                this.SetValue(MaximumProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the zoom suffix - "%".
        /// </summary>
        /// <value>
        /// The zoom suffix - "%".
        /// </value>
        public string ZoomSuffix
        {
            get
            {
                return (string)this.GetValue(ZoomSuffixProperty);
            }

            set
            {
                this.SetValue(ZoomSuffixProperty, value);
            }
        }

        /// <summary>
        /// Callback event handler when the zoom value for the zoom textbox is changed.
        /// </summary>
        /// <param name="obj">
        /// The zoom textbox control object
        /// </param>
        /// <param name="eventArgs">
        /// The instance containing the event data
        /// </param>
        private static void ZoomValuePropertyChangedEventHandler(DependencyObject obj, DependencyPropertyChangedEventArgs eventArgs)
        {
            var zoomTextBoxControl = (ZoomTextBoxControl)obj;
            var zoomValue = (double?)eventArgs.NewValue;

            // A null value is not clamped and is shown as an empty box.
            if (zoomValue.HasValue)
            {
                // We need to validate when the value is changed programmatically
                if (zoomValue > zoomTextBoxControl.Maximum)
                {
                    // This assignment re-enters this callback with the clamped value, which passes
                    // the checks and refreshes the text. For example, typing 12000 with the
                    // default Maximum stores 9999 and shows "9999%".
                    zoomTextBoxControl.ZoomValue = zoomTextBoxControl.Maximum;
                }
                else if (zoomValue < zoomTextBoxControl.Minimum)
                {
                    zoomTextBoxControl.ZoomValue = zoomTextBoxControl.Minimum;
                }
            }

            // This also runs after a clamping assignment has already refreshed the text. Repeating
            // it leaves the same result.
            zoomTextBoxControl.UpdateText();
        }

        /// <summary>
        /// The event handler when the focus is lost.
        /// </summary>
        /// <param name="sender">
        /// The sender object - ZoomTextBoxControl
        /// </param>
        /// <param name="eventArgs">
        /// The instance containing the event data
        /// </param>
        private void LostFocusEventHandler(object sender, RoutedEventArgs eventArgs)
        {
            // Any focus loss that does not follow Escape commits the typed text, including Tab, a
            // mouse click elsewhere and Enter.
            if (!this.m_escapeKeyPressed)
            {
                this.UpdateValue();
            }
            else
            {
                this.UpdateText();
                // The flag is cleared so the next focus loss commits normally.
                this.m_escapeKeyPressed = false;
            }
        }

        /// <summary>
        /// The event handler when the key is pressed on the ZoomTextBoxControl.
        /// </summary>
        /// <param name="sender">
        /// The sender object - ZoomTextBoxControl.
        /// </param>
        /// <param name="eventArgs">
        ///  The instance containing the event data
        /// </param>
        private void KeyDownEventHandler(object sender, KeyEventArgs eventArgs)
        {
            if (eventArgs.Key == Key.Enter)
            {
                // Only focus moves here. The typed value is committed by the LostFocus handler
                // that this move triggers.
                var traversalRequest = new TraversalRequest(FocusNavigationDirection.Next);
                var uiElement = Keyboard.FocusedElement as UIElement;
                if (uiElement != null)
                {
                    uiElement.MoveFocus(traversalRequest);
                }
            }
            else if (eventArgs.Key == Key.Escape)
            {
                // Moving focus away raises LostFocus. This flag makes that handler discard the
                // typed text instead of committing it.
                this.m_escapeKeyPressed = true;
                var traversalRequest = new TraversalRequest(FocusNavigationDirection.Previous);
                var uiElement = Keyboard.FocusedElement as UIElement;
                if (uiElement != null)
                {
                    uiElement.MoveFocus(traversalRequest);
                }
            }
        }

        /// <summary>
        /// Updates the text in the zoom textbox control.
        /// </summary>
        private void UpdateText()
        {
            // "0.#" shows at most one decimal place, for example 12.345 as "12.3%" and 100 as
            // "100%". Only the display is rounded, not the stored value. A null value shows an
            // empty box.
            this.Text = this.ZoomValue == null
                            ? string.Empty
                            : string.Format(
                                CultureInfo.CurrentCulture,
                                "{0:0.#}{1}",
                                this.ZoomValue,
                                this.ZoomSuffix);
        }

        /// <summary>
        /// Updates the zoom value while clicking Tab key, or mouse out of focus.
        /// </summary>
        private void UpdateValue()
        {
            // An emptied box restores the previous value instead of clearing it to null.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.UpdateText();
                return;
            }

            // Strips the suffix from its first occurrence, ignoring case, so "150%" parses as
            // "150". Text without the suffix is parsed as it is.
            var text = string.IsNullOrEmpty(this.ZoomSuffix) || !this.Text.EndsWith(this.ZoomSuffix, StringComparison.CurrentCultureIgnoreCase)
                           ? this.Text
                           : this.Text.Substring(0, this.Text.IndexOf(this.ZoomSuffix, StringComparison.CurrentCultureIgnoreCase));

            double value;
            // Parsing uses the current culture, so the decimal separator follows it.
            // NumberStyles.Float allows surrounding spaces, a sign and an exponent, but not
            // thousands separators. Text that fails to parse restores the previous value's text.
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                // Setting an equal value raises no property change, so the text is rebuilt here
                // instead; otherwise typed "50" would stay without its suffix. A null ZoomValue
                // always counts as different.
                if (value != this.ZoomValue)
                {
                    this.ZoomValue = value;
                }
                else
                {
                    this.UpdateText();
                }
            }
            else
            {
                this.UpdateText();
            }
        }
    }
}
