/*
 * Code-behind for a fan control whose spinning follows the IsOn dependency property. The
 * constructor looks up the FanAnimation storyboard, starts it as controllable on grid and pauses
 * it at once, so a new fan sits still, matching IsOn's false default. Each later IsOn change
 * reaches OnIsOnPropertyChanged, which resumes or pauses that same storyboard against grid. The
 * two brush properties carry background and blade colors, defaulting to transparent and light
 * gray.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Belrador.Common.Controls.Fans
{
	/// <summary>
	/// Interaction logic for FanView.xaml
	/// </summary>
    public partial class FanView
    {
        #region Dependency Properties

        /// <summary>
        /// Each value change runs OnIsOnPropertyChanged to toggle the animation.
        /// </summary>
        public static readonly DependencyProperty IsOnProperty = DependencyProperty.Register(
            "IsOn", typeof(bool), typeof(FanView), new PropertyMetadata(default(bool), OnIsOnPropertyChanged));

        public bool IsOn
        {
            get { return (bool) GetValue(IsOnProperty); }
            set { SetValue(IsOnProperty, value); }
        }

        public SolidColorBrush FanBackgroundColor
        {
            get { return (SolidColorBrush) GetValue(FanBackgroundColorProperty); }
            set { SetValue(FanBackgroundColorProperty, value); }
        }

        public static readonly DependencyProperty FanBackgroundColorProperty = DependencyProperty.Register(
            "FanBackgroundColor", typeof(SolidColorBrush), typeof(FanView),
            new PropertyMetadata(new SolidColorBrush(Colors.Transparent)));

        public SolidColorBrush FanBladeColor
        {
            get { return (SolidColorBrush) GetValue(FanBladeColorProperty); }
            set { SetValue(FanBladeColorProperty, value); }
        }

        public static readonly DependencyProperty FanBladeColorProperty = DependencyProperty.Register(
            "FanBladeColor", typeof(SolidColorBrush), typeof(FanView),
            new PropertyMetadata(new SolidColorBrush(Colors.LightGray)));
        #endregion

        internal Storyboard FanAnimationStoryBoard { get; private set; }

        public FanView()
        {
            InitializeComponent();
            // The FanAnimation resource must resolve to a Storyboard; a failed lookup or cast
            // leaves null, and the Begin call below then throws.
            FanAnimationStoryBoard = TryFindResource("FanAnimation")
                as Storyboard;

            //begin + pause so we can use pause and resume
            FanAnimationStoryBoard.Begin(grid, true);
            FanAnimationStoryBoard.Pause(grid);
        }

        private static void OnIsOnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var value = e.NewValue;

            if (!(value is bool b)) return;
            if (!(d is FanView fanView)) return;

            // Resume continues from the paused position instead of restarting.
            if (b)
                fanView.FanAnimationStoryBoard.Resume(fanView.grid);
            else
                fanView.FanAnimationStoryBoard.Pause(fanView.grid);
        }
    }
}
