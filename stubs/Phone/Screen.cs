// Stand-in for the phone's screen: prints the current page (or the top popup or dialog) as text,
// with each control it can act on numbered, and acts on commands: tap N, type N TEXT, pick N INDEX,
// back, quit.
using System.Collections;
using System.Reflection;
using System.Text;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    /// <summary>
    /// Drives the app's Xamarin.Forms pages as a phone screen without a renderer. Settle pumps the
    /// UI loop until the app is quiet, then follows the page on top (a popup, a modal, or the
    /// current page of a navigation, flyout or tab page) and sends Appearing and Disappearing to
    /// the page beneath any popups. Render prints the newest dialog, or else the current page, as
    /// text and rebuilds the numbered Controls list on every call. Act runs one command on the loop
    /// against a fresh Render, so its numbers match the screen last printed, and then settles.
    /// Alerts, action sheets and prompts arrive through MessagingCenter and wait in a list until
    /// they are answered.
    /// </summary>
    public sealed class Screen
    {
        public sealed class Control
        {
            public int Number;
            public string Kind, Caption;
            public Element Element;
            public Action Tap;
            public Action<string> Type;
            public Action<int> Pick;
        }

        /// <summary>A DisplayAlert, action sheet or prompt waiting for an answer.</summary>
        sealed class Dialog
        {
            public string Title, Message;
            public List<(string text, Action answer)> Buttons = new List<(string, Action)>();
            public Action Cancel;
            public string Input;
            public bool HasInput;
        }

        readonly UiLoop loop;
        readonly DeviceServices device;
        readonly List<Dialog> dialogs = new List<Dialog>();
        Page shown;
        Page shownUnder; // the page under any popups, whose lifecycle Settle keeps
        Application watched; // the app whose main page changes Settle follows
        public List<Control> Controls { get; private set; } = new List<Control>();
        public bool Closed { get; set; } // set again to false when the app is started anew
        /// <summary>Drops the alerts still open: an app started anew shows none of the last run's.</summary>
        public void DropDialogs() => dialogs.Clear();
        public static TimeSpan Quiet = TimeSpan.FromMilliseconds(400);
        public static TimeSpan Timeout = TimeSpan.FromSeconds(20);

        public Screen(UiLoop loop, DeviceServices device)
        {
            this.loop = loop;
            this.device = device;
            // Each alert is kept as a text dialog with one answer per button. Unlike Xamarin.Forms
            // on a phone, which opens a native dialog, nothing appears until Render prints it, and
            // only the newest dialog is shown over the page.
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (p, a) =>
            {
                var d = new Dialog { Title = a.Title, Message = a.Message };
                if (a.Accept != null) d.Buttons.Add((a.Accept, () => a.SetResult(true)));
                if (a.Cancel != null) d.Buttons.Add((a.Cancel, () => a.SetResult(false)));
                d.Cancel = () => a.SetResult(false);
                dialogs.Add(d);
            });
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (p, a) =>
            {
                var d = new Dialog { Title = a.Title };
                foreach (var b in a.Buttons ?? Enumerable.Empty<string>()) { var t = b; d.Buttons.Add((t, () => a.SetResult(t))); }
                if (a.Destruction != null) d.Buttons.Add((a.Destruction, () => a.SetResult(a.Destruction)));
                if (a.Cancel != null) d.Buttons.Add((a.Cancel, () => a.SetResult(a.Cancel)));
                d.Cancel = () => a.SetResult(a.Cancel);
                dialogs.Add(d);
            });
            MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (p, a) =>
            {
                var d = new Dialog { Title = a.Title, Message = a.Message, HasInput = true, Input = a.InitialValue };
                d.Buttons.Add((a.Accept, () => a.SetResult(d.Input)));
                d.Buttons.Add((a.Cancel, () => a.SetResult(null)));
                d.Cancel = () => a.SetResult(null);
                dialogs.Add(d);
            });
        }

        /// <summary>The page the user sees: the top popup, else the main page's current page.</summary>
        public Page CurrentPage
        {
            get
            {
                var popups = PopupNavigation.Instance.PopupStack;
                if (popups.Count > 0) return popups[popups.Count - 1];
                var main = Application.Current?.MainPage; // a modal page covers the main page
                return Innermost(main?.Navigation.ModalStack.LastOrDefault() ?? main);
            }
        }

        static Page Innermost(Page p)
        {
            while (true)
            {
                switch (p)
                {
                    case NavigationPage n when n.CurrentPage != null: p = n.CurrentPage; break;
                    // While a FlyoutPage's menu is open, the screen shows only the menu. A phone
                    // instead slides the menu over part of the detail page, which stays visible.
                    case FlyoutPage f when f.Detail != null: p = f.IsPresented ? f.Flyout : f.Detail; break;
                    case IPageContainer<Page> c when c.CurrentPage != null: p = c.CurrentPage; break;
                    default: return p;
                }
            }
        }

        /// <summary>Runs the UI loop until the app is quiet, then keeps the shown page's lifecycle.</summary>
        public void Settle(Func<bool> until = null)
        {
            var app = Application.Current;
            if (app != null && app != watched)
            {
                watched = app;
                // on a phone a new main page replaces everything shown, pages pushed over the old one included
                app.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName != nameof(Application.MainPage) || app.MainPage == null) return;
                    var nav = app.MainPage.Navigation;
                    for (int n = nav.ModalStack.Count; n > 0; n--) nav.PopModalAsync(false);
                };
            }
            for (int i = 0; i < 5; i++)
            {
                EnablePlatform();
                loop.Pump(Quiet, Timeout, until);
                var page = CurrentPage;
                if (page == shown) return;
                shown = page;
                // a Rg popup has its own lifecycle (PopupNavigation sends it); the page beneath keeps
                // its own while popups open and close over it, as on a phone
                var main = Application.Current?.MainPage;
                var under = Innermost(main?.Navigation.ModalStack.LastOrDefault() ?? main);
                if (under != shownUnder)
                {
                    shownUnder?.SendDisappearing();
                    under?.SendAppearing();
                    shownUnder = under;
                }
                // Every page is laid out at a fixed 360 by 640, the scaled screen size, with no
                // space kept for a status bar. A phone's renderer gives a page inside a
                // NavigationPage less height, because of its bar.
                if (page != null) try { page.Layout(new Rectangle(0, 0, 360, 640)); } catch { }
            }
        }

        static readonly PropertyInfo platformEnabled = typeof(VisualElement).GetProperty("IsPlatformEnabled", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);

        /// <summary>
        /// Marks every page as shown on the platform, as a renderer would, so that the alerts and
        /// action sheets a page raises reach the screen.
        /// </summary>
        void EnablePlatform()
        {
            var seen = new HashSet<Page>(); // a modal page's ModalStack holds the page itself
            // every view of a page has a renderer on a phone: so layouts lay out their children
            void enable(Element e)
            {
                if (e is VisualElement v && !(bool)platformEnabled.GetValue(v)) platformEnabled.SetValue(v, true);
                foreach (var c in ((IElementController)e).LogicalChildren)
                    if (!(c is Page)) enable(c);
            }
            void go(Page p)
            {
                if (p == null || !seen.Add(p)) return;
                enable(p);
                foreach (var m in p.Navigation.ModalStack) go(m);
                switch (p)
                {
                    case NavigationPage n: foreach (var c in n.Navigation.NavigationStack) go(c); break;
                    case FlyoutPage f: go(f.Flyout); go(f.Detail); break;
                    case TabbedPage or CarouselPage: foreach (var c in ((IElementController)p).LogicalChildren.OfType<Page>()) go(c); break;
                }
            }
            go(Application.Current?.MainPage);
            foreach (var p in PopupNavigation.Instance.PopupStack) go(p);
        }

        public string Render()
        {
            var sb = new StringBuilder();
            Controls = new List<Control>();
            inner.Clear();
            if (Closed) return "(the app is closed)\n";
            if (dialogs.Count > 0)
            {
                var d = dialogs[dialogs.Count - 1];
                sb.AppendLine("== " + (d.HasInput ? "Prompt" : "Dialog") + ": " + d.Title);
                if (!string.IsNullOrEmpty(d.Message)) sb.AppendLine(d.Message);
                if (d.HasInput) Add(sb, new Control { Kind = "entry", Caption = d.Input ?? "", Type = t => d.Input = t });
                foreach (var b in d.Buttons)
                {
                    var answer = b.answer;
                    Add(sb, new Control { Kind = "button", Caption = b.text, Tap = () => { dialogs.Remove(d); answer(); } });
                }
                return sb.ToString();
            }
            var page = CurrentPage;
            if (page == null) return "(no page)\n";
            sb.AppendLine("== " + page.GetType().Name + (string.IsNullOrEmpty(page.Title) ? "" : ": " + page.Title));
            var main = Application.Current.MainPage;
            var tabs = page.Parent is TabbedPage || page.Parent is CarouselPage ? (Page)page.Parent : (main as NavigationPage)?.CurrentPage ?? main;
            if (PopupNavigation.Instance.PopupStack.Count == 0 && (tabs is TabbedPage || tabs is CarouselPage))
            {
                var current = ((IPageContainer<Page>)tabs).CurrentPage;
                foreach (var child in ((IElementController)tabs).LogicalChildren.OfType<Page>())
                {
                    var c = child;
                    Add(sb, new Control { Kind = "tab", Caption = (string.IsNullOrEmpty(c.Title) ? c.GetType().Name : c.Title) + (c == current ? " (shown)" : ""),
                        Tap = () => { if (tabs is TabbedPage t) t.CurrentPage = c; else ((CarouselPage)tabs).CurrentPage = (ContentPage)c; } });
                }
            }
            foreach (var ti in page.ToolbarItems)
            {
                var t = ti;
                Add(sb, new Control { Kind = "toolbar", Caption = t.Text, Element = t, Tap = () => ((IMenuItemController)t).Activate() });
            }
            // a flyout (side menu) page's menu icon, which opens the menu
            if (main is FlyoutPage fp && !fp.IsPresented && PopupNavigation.Instance.PopupStack.Count == 0 && main.Navigation.ModalStack.Count == 0)
                Add(sb, new Control { Kind = "toolbar", Caption = "menu", Element = fp, Tap = () => fp.IsPresented = true });
            Walk(page, sb, false);
            // the title views (a page's NavigationPage.TitleView, and its carousel's or tabs'), last so the numbers above stay
            foreach (var tp in new[] { page.Parent as Page, page }.Distinct()) if (tp != null) if (NavigationPage.GetTitleView(tp) is View tv) Walk(tv, sb, false);
            // the buttons and check boxes inside list rows and items, after everything else so the numbers above stay
            foreach (var (where, v) in inner.ToList())
                switch (v)
                {
                    case Button b: Add(sb, new Control { Kind = "button", Caption = where + ": " + b.Text, Element = b, Tap = () => ((IButtonController)b).SendClicked() }); break;
                    case ImageButton ib: Add(sb, new Control { Kind = "button", Caption = where + ": image " + (ib.Source as FileImageSource)?.File, Element = ib, Tap = () => ((IButtonController)ib).SendClicked() }); break;
                    case CheckBox cb: Add(sb, new Control { Kind = "check", Caption = where + ": " + (cb.IsChecked ? "on" : "off"), Element = cb, Tap = () => cb.IsChecked = !cb.IsChecked }); break;
                }
            return sb.ToString();
        }

        readonly List<(string where, View view)> inner = new List<(string, View)>();

        /// <summary>Notes the buttons and check boxes inside a list row or item (listed at the end).</summary>
        void Inner(View row, string caption)
        {
            void go(Element x)
            {
                if (x is VisualElement v && !v.IsVisible) return;
                if (x is Button || x is ImageButton || x is CheckBox) { inner.Add(("in " + caption, (View)x)); return; }
                foreach (var c in ((IElementController)x).LogicalChildren) go(c);
            }
            if (row != null) go(row);
        }

        void Add(StringBuilder sb, Control c)
        {
            c.Number = Controls.Count + 1;
            Controls.Add(c);
            sb.AppendLine($"[{c.Number}] {c.Kind}: {c.Caption}");
        }

        static string Text(Label l) => l.FormattedText != null ? string.Concat(l.FormattedText.Spans.Select(s => s.Text)) : l.Text;

        static string Captions(Element e)
        {
            var parts = new List<string>();
            void go(Element x)
            {
                if (x is VisualElement v && !v.IsVisible) return;
                if (x is Label l && !string.IsNullOrWhiteSpace(Text(l))) parts.Add(Text(l).Trim());
                if (x is Button b && !string.IsNullOrWhiteSpace(b.Text)) parts.Add(b.Text.Trim());
                if (x is Image im && im.Source is FileImageSource f && parts.Count == 0) parts.Add("image " + f.File);
                foreach (var c in ((IElementController)x).LogicalChildren) go(c);
            }
            go(e);
            return string.Join(" | ", parts);
        }

        static TapGestureRecognizer Tapper(View v) => v.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();

        static void SendTapped(TapGestureRecognizer t, View v)
        {
            typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(t, new object[] { v });
        }

        void Walk(Element e, StringBuilder sb, bool quiet)
        {
            if (e is VisualElement ve && !ve.IsVisible) return;
            if (e is View view && Tapper(view) is TapGestureRecognizer tg && !(e is Button))
            {
                Add(sb, new Control { Kind = "tap", Caption = Captions(e), Element = e, Tap = () => SendTapped(tg, view) });
                quiet = true;
            }
            switch (e)
            {
                case Label l:
                    if (!quiet && !string.IsNullOrWhiteSpace(Text(l))) sb.AppendLine(Text(l).Trim());
                    return;
                case Button b:
                    Add(sb, new Control { Kind = "button", Caption = b.Text, Element = b, Tap = () => ((IButtonController)b).SendClicked() });
                    return;
                case ImageButton ib:
                    Add(sb, new Control { Kind = "button", Caption = "image " + (ib.Source as FileImageSource)?.File, Element = ib, Tap = () => ((IButtonController)ib).SendClicked() });
                    return;
                case RadioButton r:
                    Add(sb, new Control { Kind = "radio", Caption = r.Content + (r.IsChecked ? " (on)" : " (off)"), Element = r, Tap = () => r.IsChecked = true });
                    return;
                case Entry en:
                    Add(sb, new Control { Kind = "entry", Caption = $"{en.Placeholder}: {(en.IsPassword && !string.IsNullOrEmpty(en.Text) ? new string('*', en.Text.Length) : en.Text)}", Element = en,
                        Type = t => { en.Text = t; ((IEntryController)en).SendCompleted(); } });
                    return;
                case Editor ed:
                    Add(sb, new Control { Kind = "editor", Caption = $"{ed.Placeholder}: {ed.Text}", Element = ed, Type = t => { ed.Text = t; ((IEditorController)ed).SendCompleted(); } });
                    return;
                case SearchBar s:
                    Add(sb, new Control { Kind = "search", Caption = $"{s.Placeholder}: {s.Text}", Element = s, Type = t => { s.Text = t; ((ISearchBarController)s).OnSearchButtonPressed(); } });
                    return;
                case Picker p:
                    var items = p.Items.Count > 0 ? p.Items.Cast<object>().ToList() : (p.ItemsSource?.Cast<object>().ToList() ?? new List<object>());
                    Add(sb, new Control { Kind = "picker", Caption = $"{p.Title}: {(p.SelectedIndex >= 0 && p.SelectedIndex < items.Count ? items[p.SelectedIndex] : "")}   options: " +
                        string.Join(", ", items.Select((it, i) => i + "=" + (p.ItemDisplayBinding == null || p.Items.Count > 0 ? it : Display(p, it)))), Element = p, Pick = i => p.SelectedIndex = i });
                    return;
                case DatePicker dp:
                    Add(sb, new Control { Kind = "date", Caption = dp.Date.ToString("yyyy-MM-dd") + "  (type N yyyy-mm-dd)", Element = dp, Type = t => dp.Date = DateTime.Parse(t) });
                    return;
                case TimePicker tp:
                    Add(sb, new Control { Kind = "time", Caption = tp.Time.ToString(@"hh\:mm") + "  (type N hh:mm)", Element = tp, Type = t => tp.Time = TimeSpan.Parse(t) });
                    return;
                case Switch sw:
                    Add(sb, new Control { Kind = "switch", Caption = sw.IsToggled ? "on" : "off", Element = sw, Tap = () => sw.IsToggled = !sw.IsToggled });
                    return;
                case CheckBox cb:
                    Add(sb, new Control { Kind = "check", Caption = cb.IsChecked ? "on" : "off", Element = cb, Tap = () => cb.IsChecked = !cb.IsChecked });
                    return;
                case TableView tv: // its cells are rows, tapped as a renderer taps them
                    foreach (var cell in tv.Root.SelectMany(section => section))
                    {
                        var c = cell;
                        Add(sb, new Control { Kind = "row", Caption = c is TextCell tc2 ? tc2.Text : c is ViewCell vc2 ? Captions(vc2.View) : c.ToString(), Element = c, Tap = () => typeof(Cell).GetMethod("OnTapped", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(c, null) });
                    }
                    return;
                case ListView lv:
                    var rows = lv.TemplatedItems;
                    for (int i = 0; i < rows.Count; i++)
                    {
                        var cell = rows[i]; int index = i;
                        string cap = cell switch { TextCell tc => tc.Text + (string.IsNullOrEmpty(tc.Detail) ? "" : " - " + tc.Detail), ViewCell vc => Captions(vc.View), _ => cell.BindingContext?.ToString() };
                        Add(sb, new Control { Kind = "row", Caption = cap, Element = cell, Tap = () => lv.NotifyRowTapped(index, cell) });
                        if (cell is ViewCell vc3) Inner(vc3.View, "row " + (i + 1));
                    }
                    return;
                case ItemsView iv when iv.ItemsSource != null:
                    int n = 0;
                    foreach (var item in iv.ItemsSource)
                    {
                        var it = item; n++;
                        var template = iv.ItemTemplate is DataTemplateSelector sel ? sel.SelectTemplate(it, iv) : iv.ItemTemplate;
                        var content = template?.CreateContent() as View;
                        if (content != null) content.BindingContext = it;
                        Add(sb, new Control { Kind = "item", Caption = content != null ? Captions(content) : it?.ToString(), Element = iv, Tap = () =>
                        {
                            // The tap falls back to the gesture of the template copy that Render
                            // made for this item, not a view the list displays. Handlers that look
                            // at the tapped view therefore see a fresh copy that has only its
                            // BindingContext set.
                            if (iv is SelectableItemsView s && s.SelectionMode != SelectionMode.None) s.SelectedItem = it;
                            else if (content != null && Tapper(content) is TapGestureRecognizer t2) SendTapped(t2, content);
                        } });
                        Inner(content, "item " + n);
                    }
                    return;
            }
            foreach (var c in ((IElementController)e).LogicalChildren.ToList())
                Walk(c, sb, quiet);
        }

        static object Display(Picker p, object item)
        {
            var probe = new Label { BindingContext = item };
            // a Binding instance applies once: a copy of it for each probe
            var b = p.ItemDisplayBinding as Binding;
            probe.SetBinding(Label.TextProperty, b == null ? p.ItemDisplayBinding : new Binding(b.Path, b.Mode, b.Converter, b.ConverterParameter, b.StringFormat));
            return probe.Text;
        }

        /// <summary>The number of the first control whose caption holds text (0 when none).</summary>
        public int Find(string text, string kind = null)
        {
            Render();
            return Controls.FirstOrDefault(c => (kind == null || c.Kind == kind) && (c.Caption ?? "").IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)?.Number ?? 0;
        }

        /// <summary>Acts on one command and lets the app settle; returns an error text or null.</summary>
        public string Act(string command)
        {
            var parts = command.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return null;
            string err = null;
            loop.BeginInvoke(() => err = Do(parts));
            Settle();
            return err;
        }

        string Do(string[] parts)
        {
            Render();
            Control Ctl() => int.TryParse(parts.ElementAtOrDefault(1), out int n) && n >= 1 && n <= Controls.Count ? Controls[n - 1] : null;
            switch (parts[0].ToLowerInvariant())
            {
                case "tap":
                    var c = Ctl();
                    if (c?.Tap == null) return "no such control to tap";
                    c.Tap(); return null;
                case "type":
                    c = Ctl();
                    if (c?.Type == null) return "no such control to type in";
                    c.Type(parts.ElementAtOrDefault(2) ?? ""); return null;
                case "pick":
                    c = Ctl();
                    if (c?.Pick == null || !int.TryParse(parts.ElementAtOrDefault(2), out int i)) return "no such picker or index";
                    c.Pick(i); return null;
                case "back":
                    Back(); return null;
                case "show":
                    return null;
                case "compass":
                    if (!double.TryParse(parts.ElementAtOrDefault(1), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double deg)) return "compass DEGREES";
                    Xamarin.Essentials.Compass.SetHeading(deg); return null;
                case "quit":
                    Closed = true; return null;
                default:
                    return "commands: tap N, type N TEXT, pick N INDEX, back, compass DEG, show, quit";
            }
        }

        void Back()
        {
            if (dialogs.Count > 0) { var d = dialogs[^1]; dialogs.Remove(d); d.Cancel(); return; }
            var popups = PopupNavigation.Instance.PopupStack;
            if (popups.Count > 0)
            {
                var top = popups[popups.Count - 1];
                if (!top.SendBackButtonPressed() && popups.Contains(top)) PopupNavigation.Instance.RemovePageAsync(top);
                return;
            }
            var main = Application.Current.MainPage;
            if (main is FlyoutPage f && f.IsPresented) { f.IsPresented = false; return; } // back closes an open side menu
            // When the root page leaves back unhandled, the screen only marks itself closed, and
            // Render then prints that. On Android the activity finishes instead, and Forms sends
            // the app OnSleep, which is never sent here.
            if (main != null && !main.SendBackButtonPressed()) Closed = true;
        }

        /// <summary>The phone's text screen: prints the page, reads commands until quit or end of input.</summary>
        public void Run(TextReader input, TextWriter output)
        {
            Settle();
            output.Write(Render());
            while (!Closed)
            {
                output.Write("> ");
                var line = input.ReadLine();
                if (line == null) break;
                var err = Act(line);
                if (err != null) output.WriteLine(err);
                output.Write(Render());
            }
        }
    }
}

