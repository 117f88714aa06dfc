using System;
using Xamarin.Forms;

namespace torsaTro.DateTimePicker
{
    /// <summary>
    /// What the Hour, Minutes and Seconds picker panels share, in the form of Date and Month: a grid
    /// of number buttons (the tapped one marked), and Previous, Next and Ok raised to the host.
    /// </summary>
    public class NumberPanel : ContentView
    {
        Button btnPrevious, btnCurrent;
        EventHandler picked;

        public event EventHandler btnPreviousChange;
        public event EventHandler btnNextChange;
        public event EventHandler btnClose;

        /// <summary>
        /// Fills grid with buttons 0 to count - 1, six a row; a tap raises picked with the pressed
        /// button as sender, so the host reads its Text.
        /// </summary>
        protected void AddButtons(Grid grid, int count, EventHandler picked)
        {
            this.picked = picked;
            for (int i = 0; i < count; i++)
            {
                var btn = new Button
                {
                    Text = i.ToString(),
                    Padding = 0,
                    BackgroundColor = Color.Transparent,
                    FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Button)),
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.Center
                };
                btn.Clicked += Button_Clicked;
                grid.Children.Add(btn, i % 6, i / 6);
            }
        }

        /// <summary>
        /// Raised by the Ok button.
        /// </summary>
        protected void btnCancel(object sender, EventArgs e)
        {
            btnClose?.Invoke(sender, e);
        }

        protected void btnNext_Click(object sender, EventArgs e)
        {
            btnNextChange?.Invoke(this, EventArgs.Empty);
        }

        protected void btnPrevious_Click(object sender, EventArgs e)
        {
            btnPreviousChange?.Invoke(this, EventArgs.Empty);
        }

        void Button_Clicked(object sender, EventArgs e)
        {
            Button btnClicked = (Button)sender;
            btnCurrent = btnClicked;
            btnCurrent.BackgroundColor = Color.LightGreen;
            if (btnPrevious == null)
            {
                btnPrevious = btnClicked;
                btnPrevious.BackgroundColor = Color.LightGreen;
            }
            if (btnPrevious != btnCurrent)
            {
                btnPrevious.BackgroundColor = Color.Transparent;
                btnPrevious = btnClicked;
            }
            picked?.Invoke(sender, e);
        }
    }
}
