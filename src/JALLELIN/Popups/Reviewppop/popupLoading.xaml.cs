/*
 * Shows a loading popup whose dot pulse animation starts in the constructor and loops until the
 * page disappears. Progress reaches the view directly through UpdateProgress, or through the bound
 * ActivityText via updateValues.
 */
using torsaTro.Pages;
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace JALLELIN.Popups.Reviewppop
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class popupLoading : PopupPage
    {
        Animation pulseAni;

        public ActivityText activity = new ActivityText();

        public popupLoading()
        {
            InitializeComponent();
            // Bindings resolve against activity, which updateValues writes to.
            BindingContext = activity;
            runAnimation();
        }
        
        public void UpdateProgress(double progress)
        {
            progressBar.Progress = progress;
            // The cast truncates, so 0.456 gives 45, not 46.
            int percentage = (int)(progress * 100); // Calculate the progress percentage
            progressText.Text = $"{percentage}% completed";
        }

        public void updateValues(double progress, string Text = "")
        {
            activity.LabelText = Text;
            activity.ProgressVal = progress;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // The name must match the one given to Commit, since the repeat callback always
            // returns true.
            this.AbortAnimation("loadingIndiactorPulseAnimation");
        }

        private void runAnimation()
        {
            pulseAni = new Animation();
            // Each dot fades out during its quarter of the cycle, then fades back in over 250 ms.
            pulseAni.Add(0, 0.25, new Animation(alp => dot1.Opacity = alp, 1, 0, Easing.CubicInOut, () => dot1.FadeTo(1, 250)));
            pulseAni.Add(0.25, 0.5, new Animation(alp => dot2.Opacity = alp, 1, 0, Easing.CubicInOut, () => dot2.FadeTo(1, 250)));
            pulseAni.Add(0.50, 0.75, new Animation(alp => dot3.Opacity = alp, 1, 0, Easing.CubicInOut, () => dot3.FadeTo(1, 250)));
            pulseAni.Add(0.75, 0.99, new Animation(alp => dot4.Opacity = alp, 1, 0, Easing.CubicInOut, () => dot4.FadeTo(1, 250)));
            // Ticks every 10 ms over an 1100 ms cycle.
            pulseAni.Commit(this, "loadingIndiactorPulseAnimation", 10, 1100, null, null, () => true);
        }
    }
}
