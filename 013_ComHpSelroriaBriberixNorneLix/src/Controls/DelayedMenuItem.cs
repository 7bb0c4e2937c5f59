namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;

    /// <summary>
    /// A menu item that displays its submenu shortly after the mouse cursor is over it.
    /// </summary>
    public class DelayedMenuItem : MenuItem
    {
        /// <summary>
        ///  Dependency property for the ShowMenuTimerInterval property.
        /// </summary>
        public static readonly DependencyProperty ShowMenuTimerIntervalProperty =
            DependencyProperty.Register("ShowMenuTimerInterval", typeof(double), typeof(DelayedMenuItem));

        /// <summary>
        /// Dependency property for the IsSubmenuItemSelected property.
        /// </summary>
        public static readonly DependencyProperty IsSubmenuItemSelectedProperty =
            DependencyProperty.Register("IsSubmenuItemSelected", typeof(bool), typeof(DelayedMenuItem));

        /// <summary>
        /// Initializes a new instance of the DelayedMenuItem class.
        /// </summary>
        public DelayedMenuItem()
        {
            // The tunneling preview event runs before MenuItem's own mouse handling, so marking it
            // handled below keeps the item from opening its submenu or clicking at once.
            PreviewMouseLeftButtonDown += ControlPreviewMouseLeftButtonDown;
        }

        /// <summary>
        /// Gets or sets the time in milliseconds to display the submenu.
        /// </summary>
        public double ShowMenuTimerInterval
        {
            get
            {
                return (double)GetValue(ShowMenuTimerIntervalProperty);
            }

            set
            {
                SetValue(ShowMenuTimerIntervalProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether an item inside the submenu is selected.
        /// </summary>
        public bool IsSubmenuItemSelected
        {
            get
            {
                return (bool)GetValue(IsSubmenuItemSelectedProperty);
            }

            set
            {
                SetValue(IsSubmenuItemSelectedProperty, value);
            }
        }

        /// <summary>
        /// Event handler for the PreviewMouseLeftButtonDown event of the Control class.
        /// </summary>
        /// <param name="sender">Sender object that raised the event</param>
        /// <param name="eventArgs">Object that contains the event data</param>
        private void ControlPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs eventArgs)
        {
            // An already open submenu gets the default MenuItem handling.
            if (IsSubmenuOpen)
            {
                return;
            }

            // Each press starts its own one-shot timer. ShowMenuTimerInterval has no default
            // metadata, so it is 0 unless set and the tick comes on the next dispatcher pass.
            DispatcherTimer timer = new DispatcherTimer(DispatcherPriority.Normal)
            {
                Interval = TimeSpan.FromMilliseconds(ShowMenuTimerInterval)
            };

            timer.Tick += TimerElapsed;
            timer.Start();

            eventArgs.Handled = true;
        }

        /// <summary>
        /// Method called after a certain amount of time.
        /// </summary>
        /// <param name="sender">Timer object that raised the event</param>
        /// <param name="eventArgs">Object that contains the event data</param>
        private void TimerElapsed(object sender, EventArgs eventArgs)
        {
            DispatcherTimer timer = sender as DispatcherTimer;

            if (timer != null)
            {
                // Unhooking and stopping makes the timer fire once; a running DispatcherTimer
                // keeps ticking.
                timer.Tick -= TimerElapsed;
                timer.Stop();

                // If the button is still pressed over the item when the timer ticks, the submenu
                // opens; a release or leaving the item before then counts as a click and runs
                // Command.
                if (IsMouseOver && Mouse.LeftButton == MouseButtonState.Pressed)
                {
                    IsSubmenuOpen = true;
                }
                else
                {
                    if (Command != null)
                    {
                        Command.Execute(CommandParameter);
                    }
                }
            }
        }
    }
}
