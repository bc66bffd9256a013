/*
 * A WPF user control whose code-behind only declares dependency properties: a group name and, for
 * each of four valves, a display name, a toggle command and a checked state. Each CLR property is
 * a thin wrapper over GetValue and SetValue on its static identifier, so values set in XAML, by
 * bindings or by styles are held by the dependency property system rather than in fields. The
 * control keeps no other state and runs no logic of its own; what a toggle does is decided by the
 * BelradorCommand instances the host supplies.
 */
using Belrador.MVVM.Commands;
using System.Windows;
using System.Windows.Controls;

namespace TalreBex.Infrastructure.Controls
{
    /// <summary>
    /// Interaction logic for ValvesToggleView.xaml
    /// </summary>
    public partial class ValvesToggleView : UserControl
    {
        /// <summary>
        /// InitializeComponent builds the visual tree from the control's XAML; nothing else is set
        /// up here, so every property starts from its registered default.
        /// </summary>
        public ValvesToggleView() => InitializeComponent();

        /// <summary>
        /// Bindings and XAML attributes write through SetValue on GroupNameProperty directly and
        /// bypass this wrapper, so any logic added to these accessors would not run for them; the
        /// accessors should stay plain GetValue and SetValue calls.
        /// </summary>
        public string GroupName
        {
            get => (string)GetValue(GroupNameProperty);
            set => SetValue(GroupNameProperty, value);
        }

        /// <summary>
        /// The registered name must stay identical to the CLR property name, or XAML and bindings
        /// will not resolve it; the default is an empty string, not null.
        /// </summary>
        public static readonly DependencyProperty GroupNameProperty =
            DependencyProperty.Register("GroupName", typeof(string)
                , typeof(ValvesToggleView)
                , new PropertyMetadata(string.Empty));

        public string Valve1Name
        {
            get => (string)GetValue(Valve1NameProperty);
            set => SetValue(Valve1NameProperty, value);
        }

        /// <summary>
        /// With the empty-string default, reading Valve1Name before anything sets it yields an
        /// empty string, never null.
        /// </summary>
        public static readonly DependencyProperty Valve1NameProperty =
            DependencyProperty.Register("Valve1Name"
                , typeof(string)
                , typeof(ValvesToggleView)
                , new PropertyMetadata(string.Empty));

        /// <summary>
        /// Typed as BelradorCommand rather than ICommand, so a binding must supply that type or a
        /// subclass of it.
        /// </summary>
        public BelradorCommand Valve1ToggleCommand
        {
            get => (BelradorCommand)GetValue(Valve1ToggleCommandProperty);
            set => SetValue(Valve1ToggleCommandProperty, value);
        }

        /// <summary>
        /// The default BelradorCommand is constructed once, when this static field initializes.
        /// That single object is the default for every ValvesToggleView instance that does not set
        /// its own command.
        /// </summary>
        public static readonly DependencyProperty Valve1ToggleCommandProperty =
            DependencyProperty.Register("Valve1ToggleCommand"
                , typeof(BelradorCommand)
                , typeof(ValvesToggleView)
                , new PropertyMetadata(new BelradorCommand(null)));

        /// <summary>
        /// Valve2 through Valve4 repeat the Valve1 name and command pattern with their own
        /// identifiers and the same defaults.
        /// </summary>
        public string Valve2Name
        {
            get => (string)GetValue(Valve2NameProperty);
            set => SetValue(Valve2NameProperty, value);
        }

        public static readonly DependencyProperty Valve2NameProperty =
            DependencyProperty.Register("Valve2Name"
                , typeof(string)
                , typeof(ValvesToggleView)
                , new PropertyMetadata(string.Empty));

        public BelradorCommand Valve2ToggleCommand
        {
            get => (BelradorCommand)GetValue(Valve2ToggleCommandProperty);
            set => SetValue(Valve2ToggleCommandProperty, value);
        }

        /// <summary>
        /// Like the other toggle commands, its default instance is shared by every control that
        /// leaves Valve2ToggleCommand unset.
        /// </summary>
        public static readonly DependencyProperty Valve2ToggleCommandProperty =
            DependencyProperty.Register("Valve2ToggleCommand", typeof(BelradorCommand), typeof(ValvesToggleView), new PropertyMetadata(new BelradorCommand(null)));

        /// <summary>
        /// Gets or sets the Valve3Name property. This dependency property 
        /// indicates the name of Valve3.
        /// </summary>
        public string Valve3Name
        {
            get => (string)GetValue(Valve3NameProperty);
            set => SetValue(Valve3NameProperty, value);
        }

        /// <summary>
        /// Identifies the Valve3Name dependency property.
        /// </summary>
        public static readonly DependencyProperty Valve3NameProperty =
            DependencyProperty.Register("Valve3Name", typeof(string)
                , typeof(ValvesToggleView), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Gets or sets the command that toggles Valve3.
        /// </summary>
        public BelradorCommand Valve3ToggleCommand
        {
            get => (BelradorCommand)GetValue(Valve3ToggleCommandProperty);
            set => SetValue(Valve3ToggleCommandProperty, value);
        }

        /// <summary>
        /// Identifies the Valve3ToggleCommand dependency property.
        /// </summary>
        public static readonly DependencyProperty Valve3ToggleCommandProperty =
            DependencyProperty.Register("Valve3ToggleCommand",
                typeof(BelradorCommand)
                , typeof(ValvesToggleView),
                new PropertyMetadata(new BelradorCommand(null)));

        public string Valve4Name
        {
            get => (string)GetValue(Valve4NameProperty);
            set => SetValue(Valve4NameProperty, value);
        }

        public static readonly DependencyProperty Valve4NameProperty =
            DependencyProperty.Register("Valve4Name",
                typeof(string),
                typeof(ValvesToggleView),
                new PropertyMetadata(string.Empty));

        public BelradorCommand Valve4ToggleCommand
        {
            get => (BelradorCommand)GetValue(Valve4ToggleCommandProperty);
            set => SetValue(Valve4ToggleCommandProperty, value);
        }

        public static readonly DependencyProperty Valve4ToggleCommandProperty =
            DependencyProperty.Register("Valve4ToggleCommand",
                typeof(BelradorCommand),
                typeof(ValvesToggleView),
                new PropertyMetadata(new BelradorCommand(null)));

        /// <summary>
        /// Specifies whether Valve1 is toggled on or off
        /// </summary>
        public bool Valve1IsChecked
        {
            // The registered default of false means an unset valve reads as off rather than null.
            get => (bool)GetValue(Valve1IsCheckedProperty);
            set => SetValue(Valve1IsCheckedProperty, value);
        }

        /// <summary>
        /// Identifies the Valve1IsChecked dependency property.
        /// </summary>
        public static readonly DependencyProperty Valve1IsCheckedProperty =
            DependencyProperty.Register("Valve1IsChecked"
                , typeof(bool)
                , typeof(ValvesToggleView)
                , new PropertyMetadata(false));

        /// <summary>
        /// Specifies whether Valve2 is toggled on or off
        /// </summary>
        public bool Valve2IsChecked
        {
            get => (bool)GetValue(Valve2IsCheckedProperty);
            set => SetValue(Valve2IsCheckedProperty, value);
        }

        /// <summary>
        /// Identifies the Valve2IsChecked dependency property.
        /// </summary>
        public static readonly DependencyProperty Valve2IsCheckedProperty =
            DependencyProperty.Register("Valve2IsChecked", typeof(bool), typeof(ValvesToggleView), new PropertyMetadata(false));

        /// <summary>
        /// Specifies whether Valve3 is toggled on or off
        /// </summary>
        public bool Valve3IsChecked
        {
            get => (bool)GetValue(Valve3IsCheckedProperty);
            set => SetValue(Valve3IsCheckedProperty, value);
        }

        /// <summary>
        /// Identifies the Valve3IsChecked dependency property.
        /// </summary>
        public static readonly DependencyProperty Valve3IsCheckedProperty =
            DependencyProperty.Register("Valve3IsChecked", typeof(bool), typeof(ValvesToggleView), new PropertyMetadata(false));

        /// <summary>
        /// Specifies whether Valve4 is toggled on or off
        /// </summary>
        public bool Valve4IsChecked
        {
            // The four checked flags are independent of each other; nothing here stops several
            // valves from being on at once.
            get => (bool)GetValue(Valve4IsCheckedProperty);
            set => SetValue(Valve4IsCheckedProperty, value);
        }

        /// <summary>
        /// Identifies the Valve4IsChecked dependency property.
        /// </summary>
        public static readonly DependencyProperty Valve4IsCheckedProperty =
            DependencyProperty.Register("Valve4IsChecked", typeof(bool), typeof(ValvesToggleView), new PropertyMetadata(false));
    }
}
