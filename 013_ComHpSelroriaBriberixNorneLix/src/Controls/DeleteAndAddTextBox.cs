namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// Textbox control with add button on the right, and additionally a delete button on the left visible depending on dependency property "HasText".
    /// </summary>
    public class DeleteAndAddTextBox : TextBox
    {
        /// <summary>
        /// Dependency property for the AddSource property.
        /// </summary>
        public static readonly DependencyProperty AddSourceProperty;

        /// <summary>
        /// Dependency property for the AddCommand property
        /// </summary>
        public static readonly DependencyProperty AddCommandProperty;

        /// <summary>
        /// Dependency property for the DeleteSource property.
        /// </summary>
        public static readonly DependencyProperty DeleteSourceProperty;

        /// <summary>
        /// Dependency property for the DeleteCommand property.
        /// </summary>
        public static readonly DependencyProperty DeleteCommandProperty;

        /// <summary>
        /// Dependency property for the HasText property
        /// </summary>
        public static readonly DependencyProperty HasTextProperty;

        /// <summary>
        /// Dependency property for the DeleteToolTipText.
        /// </summary>
        public static readonly DependencyProperty DeleteToolTipTextProperty;

        /// <summary>
        /// Dependency property for the AddToolTipText.
        /// </summary>
        public static readonly DependencyProperty AddToolTipTextProperty;

        // In this case the static constructor is relevant to assign the new control's style with default template.
        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "In this case the static constructor is relevant to assign the new control's style with default template.")]
        static DeleteAndAddTextBox()
        {
            // The image and command properties have no metadata, so they start as null; they are
            // only stored here and take effect through template bindings.
            AddSourceProperty =
                DependencyProperty.Register(
                "AddSource",
                typeof(ImageSource),
                typeof(DeleteAndAddTextBox));

            AddCommandProperty =
                DependencyProperty.Register(
                "AddCommand",
                typeof(ICommand),
                typeof(DeleteAndAddTextBox));

            DeleteSourceProperty =
                DependencyProperty.Register(
                "DeleteSource",
                typeof(ImageSource),
                typeof(DeleteAndAddTextBox));

            DeleteCommandProperty =
                DependencyProperty.Register(
                "DeleteCommand",
                typeof(ICommand),
                typeof(DeleteAndAddTextBox));

            // Starts false to match empty text. It is registered with Register rather than
            // RegisterReadOnly, so only the CLR setter is private.
            HasTextProperty =
                DependencyProperty.Register(
                    "HasText",
                    typeof(bool),
                    typeof(DeleteAndAddTextBox),
                    new PropertyMetadata());

            DeleteToolTipTextProperty =
                DependencyProperty.Register(
                    "DeleteToolTipText",
                    typeof(string),
                    typeof(DeleteAndAddTextBox),
                    new PropertyMetadata());

            AddToolTipTextProperty =
                DependencyProperty.Register(
                    "AddToolTipText",
                    typeof(string),
                    typeof(DeleteAndAddTextBox),
                    new PropertyMetadata());

            // Points the control at a default style keyed by this type; that style's template
            // supplies the add and delete buttons, which the inherited TextBox template lacks.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DeleteAndAddTextBox), new FrameworkPropertyMetadata(typeof(DeleteAndAddTextBox)));
        }

        /// <summary>
        /// Gets or sets the add button image source
        /// </summary>
        public ImageSource AddSource
        {
            get
            {
                return (ImageSource)GetValue(AddSourceProperty);
            }

            set
            {
                SetValue(AddSourceProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the add button command
        /// </summary>
        public ICommand AddCommand
        {
            get
            {
                return (ICommand)GetValue(AddCommandProperty);
            }

            set
            {
                SetValue(AddCommandProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the delete button image source
        /// </summary>
        public ImageSource DeleteSource
        {
            get
            {
                return (ImageSource)GetValue(DeleteSourceProperty);
            }

            set
            {
                SetValue(DeleteSourceProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the delete button command
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                return (ICommand)GetValue(DeleteCommandProperty);
            }

            set
            {
                SetValue(DeleteCommandProperty, value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the textbox has text or not
        /// </summary>
        public bool HasText
        {
            get
            {
                return (bool)GetValue(HasTextProperty);
            }

            private set
            {
                SetValue(HasTextProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the tooltip for the Delete button.
        /// </summary>
        public string DeleteToolTipText
        {
            get
            {
                return (string)GetValue(DeleteToolTipTextProperty);
            }

            set
            {
                SetValue(DeleteToolTipTextProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the tooltip for the Add button.
        /// </summary>
        public string AddToolTipText
        {
            get
            {
                return (string)GetValue(AddToolTipTextProperty);
            }

            set
            {
                SetValue(AddToolTipTextProperty, value);
            }
        }

        /// <summary>
        /// When the Text property value changes, update the HasText property value.
        /// </summary>
        /// <param name="eventArgs">Arguments with event change</param>
        protected override void OnTextChanged(TextChangedEventArgs eventArgs)
        {
            // The base call raises TextChanged first, so handlers of that event still see the old
            // HasText value.
            base.OnTextChanged(eventArgs);

            // Any character counts, including whitespace: a single space makes HasText true.
            HasText = Text.Length != 0;
        }

        /// <summary>
        /// When the Escape key is pressed, clear the text inside
        /// </summary>
        /// <param name="eventArgs">Arguments with key pressed event</param>
        protected override void OnKeyDown(KeyEventArgs eventArgs)
        {
            // A null argument skips the base call too, so nothing is handled.
            if (eventArgs != null)
            {
                if (eventArgs.Key == Key.Escape)
                {
                    // Clearing Text goes through OnTextChanged and sets HasText to false. The key
                    // is not marked handled here and is still passed to base.
                    Text = string.Empty;
                }

                base.OnKeyDown(eventArgs);
            }
        }
    }
}
