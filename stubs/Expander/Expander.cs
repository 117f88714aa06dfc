// Stand-in for the Expander that Xamarin.Forms 4.8 held (5.0 and the served packages have none).
using System;
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://xamarin.com/schemas/2014/forms", "Xamarin.Forms")]

namespace Xamarin.Forms
{
    // A header that is always shown and a content shown only while expanded; a tap on the header
    // toggles IsExpanded and then raises Tapped.
    public class Expander : StackLayout
    {
        public static readonly BindableProperty HeaderProperty = BindableProperty.Create(nameof(Header), typeof(View), typeof(Expander),
            propertyChanged: (b, o, n) => ((Expander)b).SetHeader((View)o, (View)n));
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(Expander),
            propertyChanged: (b, o, n) => ((Expander)b).SetContent((View)o, (View)n));
        public static readonly BindableProperty IsExpandedProperty = BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(Expander), false,
            propertyChanged: (b, o, n) => ((Expander)b).UpdateContentVisibility());

        readonly TapGestureRecognizer headerTap = new TapGestureRecognizer();

        /// <summary>
        /// No Forms.SetFlags call is needed here, unlike Xamarin.Forms, which requires the
        /// Expander_Experimental flag.
        /// </summary>
        public Expander()
        {
            Spacing = 0;
            headerTap.Tapped += (s, e) =>
            {
                IsExpanded = !IsExpanded;
                Tapped?.Invoke(this, EventArgs.Empty);
            };
        }

        public event EventHandler Tapped;

        public View Header { get => (View)GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }
        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public bool IsExpanded { get => (bool)GetValue(IsExpandedProperty); set => SetValue(IsExpandedProperty, value); }

        void SetHeader(View oldHeader, View header)
        {
            if (oldHeader != null)
            {
                oldHeader.GestureRecognizers.Remove(headerTap);
                Children.Remove(oldHeader);
            }
            if (header != null)
            {
                header.GestureRecognizers.Add(headerTap);
                Children.Insert(0, header);
            }
        }

        void SetContent(View oldContent, View content)
        {
            if (oldContent != null)
                Children.Remove(oldContent);
            if (content != null)
            {
                Children.Add(content);
                UpdateContentVisibility();
            }
        }

        /// <summary>
        /// Content is shown or hidden at once through IsVisible in this stub, while the
        /// Xamarin.Forms Expander animates the content's height on each change.
        /// </summary>
        void UpdateContentVisibility()
        {
            if (Content != null)
                Content.IsVisible = IsExpanded;
        }
    }
}
