// Stands in for the phone's screen and fingers: the host API of the Xamarin.Forms stand-in (current page, walk, tap, type, pick row, back, alerts, dispatcher).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Internals
{
    /// <summary>An element that reacts to a tap / long press itself (e.g. Syncfusion's SfEffectsView). Return false to let the touch go to the parent.</summary>
    public interface IHostTappable
    {
        bool HostTap();
        bool HostLongPress();
    }

    /// <summary>An items view: its realised rows (one per item) and what a tap / long press on row <c>index</c> does.</summary>
    public interface IHostItemsView
    {
        IList<View> Rows { get; }
        void HostSelect(int index);
        void HostLongPress(int index);
    }

    /// <summary>An element that shows text the walk cannot see from Xamarin.Forms properties (e.g. a combo box's selection).</summary>
    public interface IHostText
    {
        string HostText { get; }
    }

    /// <summary>An element that takes typed text itself (Host.SetText).</summary>
    public interface IHostTextInput
    {
        void HostSetText(string text);
    }
}

namespace Xamarin.Forms
{
    public enum HostAlertKind
    {
        Alert,
        ActionSheet,
        Prompt
    }

    /// <summary>A DisplayAlert / DisplayActionSheet / DisplayPromptAsync waiting for its answer.</summary>
    public sealed class HostAlert
    {
        readonly TaskCompletionSource<string> prp_Completion = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);

        internal HostAlert(HostAlertKind u_Kind, Page u_Page, string u_Title, string u_Message, string u_Accept, string u_Cancel, string u_Destruction,
            string[] u_Buttons, string u_Placeholder, string u_InitialValue)
        {
            this.Kind = u_Kind;
            this.Page = u_Page;
            this.Title = u_Title;
            this.Message = u_Message;
            this.Accept = u_Accept;
            this.Cancel = u_Cancel;
            this.Destruction = u_Destruction;
            this.Placeholder = u_Placeholder;
            this.InitialValue = u_InitialValue;
            List<string> lc_Buttons = new List<string>();
            if (u_Destruction != null) lc_Buttons.Add(u_Destruction);
            if (u_Buttons != null) lc_Buttons.AddRange(u_Buttons.Where(b => b != null));
            if (u_Accept != null) lc_Buttons.Add(u_Accept);
            if (u_Cancel != null) lc_Buttons.Add(u_Cancel);
            this.Buttons = lc_Buttons;
        }

        public HostAlertKind Kind { get; private set; }
        public Page Page { get; private set; }
        public string Title { get; private set; }
        public string Message { get; private set; }
        public string Accept { get; private set; }
        public string Cancel { get; private set; }
        public string Destruction { get; private set; }
        public string Placeholder { get; private set; }
        public string InitialValue { get; private set; }
        public IReadOnlyList<string> Buttons { get; private set; }

        internal Task<string> Task
        {
            get { return this.prp_Completion.Task; }
        }

        internal void Complete(string u_Result)
        {
            this.prp_Completion.TrySetResult(u_Result);
        }

        public override string ToString()
        {
            StringBuilder lc_Text = new StringBuilder();
            lc_Text.Append(this.Kind).Append(": ");
            if (!string.IsNullOrEmpty(this.Title)) lc_Text.Append(this.Title);
            if (!string.IsNullOrEmpty(this.Message)) lc_Text.Append(" | ").Append(this.Message);
            lc_Text.Append(" [").Append(string.Join(" / ", this.Buttons)).Append("]");
            return lc_Text.ToString();
        }
    }

    /// <summary>One visible element of the current page, as the walk shows it.</summary>
    public sealed class HostItem
    {
        public Element Element { get; internal set; }
        public string Kind { get; internal set; }
        public string Name { get; internal set; }
        public string Text { get; internal set; }
        public int Depth { get; internal set; }
        public int RowIndex { get; internal set; } = -1;
        public bool Tappable { get; internal set; }

        public override string ToString()
        {
            StringBuilder lc_Line = new StringBuilder();
            lc_Line.Append(new string(' ', this.Depth * 2)).Append(this.Kind);
            if (this.RowIndex >= 0) lc_Line.Append(" #").Append(this.RowIndex);
            if (!string.IsNullOrEmpty(this.Name)) lc_Line.Append(" ").Append(this.Name);
            if (!string.IsNullOrEmpty(this.Text)) lc_Line.Append(" \"").Append(this.Text.Replace("\r", "").Replace("\n", " / ")).Append("\"");
            if (this.Tappable) lc_Line.Append(" *");
            return lc_Line.ToString();
        }
    }

    /// <summary>The phone around the app: AndroidHost and the tests drive the UI through this class; the app never calls it.</summary>
    public static class Host
    {
        #region ' Lifecycle and dispatcher '

        /// <summary>The calling thread becomes the UI thread (it drains the queue; awaits in app code resume on it).</summary>
        public static void EnterMainThread()
        {
            UiDispatcher.EnterMainThread();
        }

        /// <summary>Application.OnStart, then the main page appears (on the next drain).</summary>
        public static void Start(Application application = null)
        {
            EnterMainThread();
            Application lc_Application = application ?? Application.Current;
            if (lc_Application == null) throw new InvalidOperationException("No Application has been created");
            Application.Current = lc_Application;
            lc_Application.SendStart();
        }

        public static void Sleep()
        {
            EnterMainThread();
            if (Application.Current != null) Application.Current.SendSleep();
        }

        public static void Resume()
        {
            EnterMainThread();
            if (Application.Current != null) Application.Current.SendResume();
        }

        /// <summary>Runs everything queued for the UI thread now (and due timers). Returns the count of items run.</summary>
        public static int RunPending()
        {
            return UiDispatcher.RunPending();
        }

        /// <summary>Drains until the queue has stayed empty for <paramref name="settle"/>; false if <paramref name="timeout"/> (default 30 s) came first.</summary>
        public static bool RunUntilIdle(TimeSpan settle, TimeSpan? timeout = null)
        {
            return UiDispatcher.RunUntilIdle(settle, timeout ?? TimeSpan.FromSeconds(30));
        }

        public static bool RunUntilIdle()
        {
            return RunUntilIdle(TimeSpan.FromMilliseconds(200));
        }

        /// <summary>Drains until <paramref name="condition"/> holds; false if <paramref name="timeout"/> came first.</summary>
        public static bool RunUntil(Func<bool> condition, TimeSpan timeout)
        {
            return UiDispatcher.RunUntil(condition, timeout);
        }

        /// <summary>The phone's storage folder (Preferences, FileSystem): env var GARVETRA_DEVICE_DIR read at first use, default ~/.garvetra-device; a test may set it.</summary>
        public static string DeviceFolder
        {
            get { return Xamarin.Essentials.DeviceFolder.Path; }
            set { Xamarin.Essentials.DeviceFolder.Path = value; }
        }

        /// <summary>Forgets the application, queue, alerts, errors and trace (between tests).</summary>
        public static void Reset()
        {
            UiDispatcher.Reset();
            lock (s_Alerts) s_Alerts.Clear();
            lock (s_Errors) s_Errors.Clear();
            lock (s_Trace) s_Trace.Clear();
            lock (s_Launched) s_Launched.Clear();
            Application.Current = null;
        }

        #endregion

        #region ' Errors, trace, launcher '

        static readonly List<Exception> s_Errors = new List<Exception>();
        static readonly List<string> s_Trace = new List<string>();
        static readonly List<Uri> s_Launched = new List<Uri>();

        /// <summary>Exceptions that escaped code run on the UI queue (a crash on a phone).</summary>
        public static IReadOnlyList<Exception> Errors
        {
            get { lock (s_Errors) return s_Errors.ToList(); }
        }

        /// <summary>Trace lines of the stand-in (skipped XAML attributes, failed bindings …), the last 1000.</summary>
        public static IReadOnlyList<string> TraceLines
        {
            get { lock (s_Trace) return s_Trace.ToList(); }
        }

        /// <summary>Where trace lines are also written as they come (null: nowhere).</summary>
        public static TextWriter TraceWriter { get; set; }

        /// <summary>Addresses the app opened with Launcher.OpenAsync.</summary>
        public static IReadOnlyList<Uri> LaunchedUris
        {
            get { lock (s_Launched) return s_Launched.ToList(); }
        }

        internal static void RecordLaunch(Uri u_Uri)
        {
            lock (s_Launched) s_Launched.Add(u_Uri);
            WriteTrace("Launcher: " + u_Uri);
        }

        internal static void ReportUnhandled(Exception u_Exception)
        {
            // The exception is only recorded and traced, and the app runs on; on a phone an
            // exception escaping the UI thread ends the app.
            lock (s_Errors) s_Errors.Add(u_Exception);
            WriteTrace("Unhandled exception on the UI thread: " + u_Exception);
            if (TraceWriter == null) Console.Error.WriteLine("Unhandled exception on the UI thread: " + u_Exception);
        }

        internal static void WriteTrace(string u_Line)
        {
            lock (s_Trace)
            {
                s_Trace.Add(u_Line);
                if (s_Trace.Count > 1000) s_Trace.RemoveAt(0);
            }
            System.Diagnostics.Trace.WriteLine("Xamarin.Forms: " + u_Line);
            TextWriter lc_Writer = TraceWriter;
            if (lc_Writer != null)
            {
                lock (lc_Writer) lc_Writer.WriteLine("[xf] " + u_Line);
            }
        }

        #endregion

        #region ' Alerts '

        static readonly List<HostAlert> s_Alerts = new List<HostAlert>();

        public static event EventHandler<HostAlert> AlertShown;

        /// <summary>The oldest alert / action sheet / prompt still waiting for an answer, or null.</summary>
        public static HostAlert PendingAlert
        {
            get { lock (s_Alerts) return s_Alerts.FirstOrDefault(); }
        }

        public static IReadOnlyList<HostAlert> PendingAlerts
        {
            get { lock (s_Alerts) return s_Alerts.ToList(); }
        }

        internal static Task<string> ShowAlert(HostAlert u_Alert)
        {
            // As on Android, a page of an app that no longer runs (an earlier start in this process) shows no alert.
            Element lc_Root = u_Alert.Page;
            while (lc_Root?.Parent != null) lc_Root = lc_Root.Parent;
            // This task is never added to s_Alerts, so no Answer call completes it and the
            // awaiting app code does not resume.
            if (lc_Root is Application && lc_Root != Application.Current) return u_Alert.Task;
            // No dialog appears: the alert waits in s_Alerts, and its task stays incomplete until
            // Answer reaches it, oldest first.
            lock (s_Alerts) s_Alerts.Add(u_Alert);
            WriteTrace(u_Alert.ToString());
            AlertShown?.Invoke(null, u_Alert);
            return u_Alert.Task;
        }

        /// <summary>
        /// Answers the pending alert. Alert and action sheet: the text of a button (case ignored).
        /// Prompt: the cancel button's text cancels (null), the accept button's text keeps the initial value, anything else is typed and accepted.
        /// </summary>
        public static void Answer(string answer)
        {
            EnterMainThread();
            HostAlert lc_Alert = PendingAlert;
            if (lc_Alert == null) throw new InvalidOperationException("No alert is waiting for an answer");
            string lc_Result;
            if (lc_Alert.Kind == HostAlertKind.Prompt)
            {
                if (answer == null || string.Equals(answer, lc_Alert.Cancel, StringComparison.OrdinalIgnoreCase)) lc_Result = null;
                else if (string.Equals(answer, lc_Alert.Accept, StringComparison.OrdinalIgnoreCase)) lc_Result = lc_Alert.InitialValue;
                else lc_Result = answer;
            }
            else
            {
                lc_Result = lc_Alert.Buttons.FirstOrDefault(b => string.Equals(b, answer, StringComparison.OrdinalIgnoreCase));
                if (lc_Result == null) throw new ArgumentException("'" + answer + "' is none of the buttons: " + string.Join(" / ", lc_Alert.Buttons));
            }
            lock (s_Alerts) s_Alerts.Remove(lc_Alert);
            lc_Alert.Complete(lc_Result);
        }

        #endregion

        #region ' Pages and walk '

        /// <summary>The page on top: the last modal page, else the main page, descending through NavigationPage / TabbedPage / CarouselPage.</summary>
        public static Page CurrentPage
        {
            get
            {
                Application lc_Application = Application.Current;
                if (lc_Application == null) return null;
                Page lc_Page = lc_Application.TopPage;
                while (lc_Page != null)
                {
                    Page lc_Inner = lc_Page is NavigationPage ? ((NavigationPage)lc_Page).CurrentPage
                        : lc_Page is IPageContainer<Page> ? ((IPageContainer<Page>)lc_Page).CurrentPage : null;
                    if (lc_Inner == null) break;
                    lc_Page = lc_Inner;
                }
                return lc_Page;
            }
        }

        /// <summary>The visible elements of the current page (or of <paramref name="root"/>) that show text, have a name or react to a tap, in tree order.</summary>
        public static IReadOnlyList<HostItem> Walk(Element root = null)
        {
            List<HostItem> lc_Items = new List<HostItem>();
            Element lc_Root = root ?? CurrentPage;
            if (lc_Root != null) WalkInto(lc_Root, 0, -1, lc_Items);
            // The tab bar of a TabbedPage on the way to the current page: one tappable tab a child page, "[Title]" when selected.
            // A CarouselPage on the way: the user's swipe to the page before / after it, a tappable "swipe: previous page" / "swipe: next page".
            for (Element lc_Page = root == null ? CurrentPage : null; lc_Page != null; lc_Page = lc_Page.Parent)
            {
                if (lc_Page.Parent is CarouselPage)
                {
                    IList<ContentPage> lc_Pages = ((CarouselPage)lc_Page.Parent).Children;
                    int lc_At = lc_Pages.IndexOf((ContentPage)lc_Page);
                    if (lc_At > 0) lc_Items.Add(new HostItem { Element = lc_Pages[lc_At - 1], Kind = "swipe", Text = "swipe: previous page", Tappable = true });
                    if (lc_At < lc_Pages.Count - 1) lc_Items.Add(new HostItem { Element = lc_Pages[lc_At + 1], Kind = "swipe", Text = "swipe: next page", Tappable = true });
                }
                if (lc_Page.Parent is TabbedPage) lc_Items.AddRange(((TabbedPage)lc_Page.Parent).Children.Select(p => new HostItem { Element = p, Kind = "tab", Tappable = true,
                    Text = p == ((TabbedPage)lc_Page.Parent).CurrentPage ? "[" + p.Title + "]" : p.Title }));
            }
            return lc_Items;
        }

        /// <summary>A visible element by x:Name, else by shown text (exact, then contained; case ignored), or null.</summary>
        public static Element Find(string nameOrText)
        {
            IReadOnlyList<HostItem> lc_Items = Walk();
            HostItem lc_Found = lc_Items.FirstOrDefault(i => i.Name == nameOrText)
                ?? lc_Items.FirstOrDefault(i => string.Equals(i.Text, nameOrText, StringComparison.OrdinalIgnoreCase))
                ?? lc_Items.FirstOrDefault(i => i.Text != null && nameOrText != null && i.Text.IndexOf(nameOrText, StringComparison.OrdinalIgnoreCase) >= 0);
            if (lc_Found != null) return lc_Found.Element;
            Page lc_Page = CurrentPage;
            object lc_Named = lc_Page == null ? null : lc_Page.FindByName(nameOrText);
            return lc_Named is VisualElement && IsShown((VisualElement)lc_Named) ? (Element)lc_Named : null;
        }

        static bool IsShown(VisualElement u_Element)
        {
            for (Element lc_Element = u_Element; lc_Element != null; lc_Element = lc_Element.Parent)
            {
                if (lc_Element is VisualElement && (!((VisualElement)lc_Element).IsVisible || ((VisualElement)lc_Element).Opacity <= 0)) return false;
            }
            return true;
        }

        static void WalkInto(Element u_Element, int u_Depth, int u_RowIndex, List<HostItem> u_Items)
        {
            VisualElement lc_Visual = u_Element as VisualElement;
            if (lc_Visual != null && (!lc_Visual.IsVisible || lc_Visual.Opacity <= 0)) return;
            if (u_Element is SwipeItem && !((SwipeItem)u_Element).IsVisible) return;
            if (u_Element is IGestureRecognizer || u_Element is ImageSource || u_Element is Brush) return;

            HostItem lc_Item = Describe(u_Element, u_RowIndex);
            int lc_ChildDepth = u_Depth;
            if (lc_Item != null)
            {
                lc_Item.Depth = u_Depth;
                u_Items.Add(lc_Item);
                lc_ChildDepth = u_Depth + 1;
            }

            CarouselView lc_Carousel = u_Element as CarouselView;
            if (lc_Carousel != null)
            {
                View lc_Row = lc_Carousel.CurrentRow;
                if (lc_Row != null) WalkInto(lc_Row, lc_ChildDepth, lc_Carousel.Position, u_Items);
                return;
            }
            IHostItemsView lc_ItemsView = u_Element as IHostItemsView;
            IList<View> lc_Rows = lc_ItemsView != null ? lc_ItemsView.Rows : null;
            foreach (Element lc_Child in u_Element.LogicalChildren.ToList())
            {
                if (lc_Child is Page) continue;
                int lc_Index = lc_Rows != null && lc_Child is View ? lc_Rows.IndexOf((View)lc_Child) : -1;
                WalkInto(lc_Child, lc_ChildDepth, lc_Index, u_Items);
            }
        }

        static HostItem Describe(Element u_Element, int u_RowIndex)
        {
            string lc_Kind = null;
            string lc_Text = null;
            if (u_Element is IHostText)
            {
                lc_Kind = u_Element.GetType().Name;
                lc_Text = ((IHostText)u_Element).HostText;
            }
            else if (u_Element is Page) { lc_Kind = "page"; lc_Text = ((Page)u_Element).Title; }
            else if (u_Element is Label)
            {
                Label lc_Label = (Label)u_Element;
                lc_Kind = "label";
                lc_Text = lc_Label.Text ?? (lc_Label.FormattedText != null ? lc_Label.FormattedText.ToString() : null);
                if (lc_Label.TextType == TextType.Html && lc_Text != null) lc_Text = StripTags(lc_Text);
            }
            else if (u_Element is Span)
            {
                if (((Span)u_Element).GestureRecognizers.Count > 0) { lc_Kind = "span"; lc_Text = ((Span)u_Element).Text; }
            }
            else if (u_Element is Button) { lc_Kind = "button"; lc_Text = ((Button)u_Element).Text; }
            else if (u_Element is ImageButton) { lc_Kind = "imagebutton"; lc_Text = DescribeImage(((ImageButton)u_Element).Source); }
            else if (u_Element is InputView)
            {
                InputView lc_Input = (InputView)u_Element;
                lc_Kind = u_Element is SearchBar ? "searchbar" : "entry";
                lc_Text = lc_Input.Text;
                if (u_Element is Entry && ((Entry)u_Element).IsPassword && !string.IsNullOrEmpty(lc_Text)) lc_Text = new string('*', lc_Text.Length);
                if (string.IsNullOrEmpty(lc_Text) && !string.IsNullOrEmpty(lc_Input.Placeholder)) lc_Text = "(" + lc_Input.Placeholder + ")";
            }
            else if (u_Element is CheckBox) { lc_Kind = "checkbox"; lc_Text = ((CheckBox)u_Element).IsChecked ? "[x]" : "[ ]"; }
            else if (u_Element is Switch) { lc_Kind = "switch"; lc_Text = ((Switch)u_Element).IsToggled ? "on" : "off"; }
            else if (u_Element is Slider) { lc_Kind = "slider"; lc_Text = ((Slider)u_Element).Value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
            else if (u_Element is RadioButton)
            {
                RadioButton lc_Radio = (RadioButton)u_Element;
                lc_Kind = "radio";
                lc_Text = (lc_Radio.IsChecked ? "(o) " : "( ) ") + (lc_Radio.Content is View ? "" : Convert.ToString(lc_Radio.Content));
            }
            else if (u_Element is TimePicker) { lc_Kind = "time"; lc_Text = ((TimePicker)u_Element).ShownText; }
            else if (u_Element is ActivityIndicator) { if (((ActivityIndicator)u_Element).IsRunning) lc_Kind = "busy"; }
            else if (u_Element is WebView)
            {
                lc_Kind = "web";
                WebViewSource lc_Source = ((WebView)u_Element).Source;
                lc_Text = lc_Source is HtmlWebViewSource ? StripTags(((HtmlWebViewSource)lc_Source).Html) : lc_Source is UrlWebViewSource ? ((UrlWebViewSource)lc_Source).Url : null;
            }
            else if (u_Element is MenuItem) { lc_Kind = u_Element is SwipeItem ? "swipeitem" : "menuitem"; lc_Text = ((MenuItem)u_Element).Text; }
            else if (u_Element is Image) { lc_Kind = "image"; lc_Text = DescribeImage(((Image)u_Element).Source); }

            bool lc_Tappable = IsTappable(u_Element);
            if (lc_Kind == null && (u_RowIndex >= 0 || !string.IsNullOrEmpty(u_Element.StyleId) || lc_Tappable || u_Element is IHostItemsView))
            {
                lc_Kind = u_RowIndex >= 0 ? "row" : u_Element.GetType().Name;
            }
            if (lc_Kind == null) return null;
            return new HostItem
            {
                Element = u_Element,
                Kind = u_RowIndex >= 0 && lc_Kind != "row" ? "row " + lc_Kind : lc_Kind,
                Name = u_Element.StyleId,
                Text = lc_Text,
                RowIndex = u_RowIndex,
                Tappable = lc_Tappable
            };
        }

        static string DescribeImage(ImageSource u_Source)
        {
            return u_Source == null ? null : u_Source.Describe();
        }

        static string StripTags(string u_Html)
        {
            if (u_Html == null) return null;
            string lc_Text = Regex.Replace(u_Html, "<(script|style)[^>]*>.*?</\\1>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            lc_Text = Regex.Replace(lc_Text, "<[^>]+>", " ");
            lc_Text = System.Net.WebUtility.HtmlDecode(Regex.Replace(lc_Text, "\\s+", " ")).Trim();
            return lc_Text.Length > 200 ? lc_Text.Substring(0, 200) + "…" : lc_Text;
        }

        static bool IsTappable(Element u_Element)
        {
            if (u_Element is IHostTappable || u_Element is Button || u_Element is ImageButton || u_Element is CheckBox || u_Element is Switch
                || u_Element is RadioButton || u_Element is MenuItem) return true;
            if (Xamarin.CommunityToolkit.Effects.TouchEffect.GetCommand(u_Element) != null || Xamarin.CommunityToolkit.Effects.TouchEffect.GetLongPressCommand(u_Element) != null) return true;
            IList<IGestureRecognizer> lc_Gestures = u_Element is View ? ((View)u_Element).GestureRecognizers : u_Element is GestureElement ? ((GestureElement)u_Element).GestureRecognizers : null;
            return lc_Gestures != null && lc_Gestures.OfType<TapGestureRecognizer>().Any(g => g.HasHandler);
        }

        #endregion

        #region ' Actions '

        static bool IsEnabledChain(Element u_Element)
        {
            for (Element lc_Element = u_Element; lc_Element != null; lc_Element = lc_Element.Parent)
            {
                VisualElement lc_Visual = lc_Element as VisualElement;
                if (lc_Visual != null && (!lc_Visual.IsEnabled || !lc_Visual.IsVisible || lc_Visual.InputTransparent && lc_Element == u_Element)) return false;
                if (lc_Element is MenuItem && !((MenuItem)lc_Element).IsEnabled) return false;
            }
            return true;
        }

        /// <summary>
        /// Taps the element: its own reaction (button, check box, IHostTappable, TouchEffect, tap gestures with <paramref name="taps"/> taps);
        /// if it has none the touch goes to its parent, and a row of an items view is selected. False when nothing reacted.
        /// </summary>
        public static bool Tap(Element element, int taps = 1)
        {
            if (element == null) throw new ArgumentNullException(nameof(element));
            EnterMainThread();
            if (!IsEnabledChain(element)) return false;
            if (element is Page && element.Parent is TabbedPage) { ((TabbedPage)element.Parent).CurrentPage = (Page)element; return true; }
            if (element is ContentPage && element.Parent is CarouselPage) { ((CarouselPage)element.Parent).CurrentPage = (ContentPage)element; return true; }
            for (Element lc_Element = element; lc_Element != null && !(lc_Element is Page); lc_Element = lc_Element.Parent)
            {
                if (TapOne(lc_Element, taps)) return true;
                IHostItemsView lc_Owner = lc_Element.Parent as IHostItemsView;
                if (lc_Owner != null && lc_Element is View)
                {
                    int lc_Index = lc_Owner.Rows.IndexOf((View)lc_Element);
                    if (lc_Index >= 0)
                    {
                        lc_Owner.HostSelect(lc_Index);
                        return true;
                    }
                }
            }
            return false;
        }

        static bool TapOne(Element u_Element, int u_Taps)
        {
            if (u_Element is IHostTappable && ((IHostTappable)u_Element).HostTap()) return true;
            if (u_Element is Button) { ((Button)u_Element).SendClicked(); return true; }
            if (u_Element is ImageButton) { ((ImageButton)u_Element).SendClicked(); return true; }
            if (u_Element is CheckBox) { ((CheckBox)u_Element).IsChecked = !((CheckBox)u_Element).IsChecked; return true; }
            if (u_Element is Switch) { ((Switch)u_Element).IsToggled = !((Switch)u_Element).IsToggled; return true; }
            if (u_Element is RadioButton) { ((RadioButton)u_Element).IsChecked = true; return true; }
            if (u_Element is MenuItem) { ((MenuItem)u_Element).Activate(); return true; }
            // A tap on an entry or search bar only focuses it; no keyboard comes up and its text
            // does not change.
            if (u_Element is InputView) { ((InputView)u_Element).Focus(); return true; }
            // A label whose text is one span: the touch lands on that span.
            if (u_Element is Label && ((Label)u_Element).FormattedText?.Spans.Count == 1 && TapOne(((Label)u_Element).FormattedText.Spans[0], u_Taps)) return true;

            ICommand lc_Touch = Xamarin.CommunityToolkit.Effects.TouchEffect.GetCommand(u_Element);
            if (lc_Touch != null)
            {
                object lc_Parameter = Xamarin.CommunityToolkit.Effects.TouchEffect.GetCommandParameter(u_Element);
                // A command whose CanExecute is false still counts as handling the touch, so the
                // tap stops here and does not bubble to the parent.
                if (lc_Touch.CanExecute(lc_Parameter)) lc_Touch.Execute(lc_Parameter);
                return true;
            }

            IList<IGestureRecognizer> lc_Gestures = u_Element is View ? ((View)u_Element).GestureRecognizers : u_Element is GestureElement ? ((GestureElement)u_Element).GestureRecognizers : null;
            if (lc_Gestures == null) return false;
            List<TapGestureRecognizer> lc_Taps = lc_Gestures.OfType<TapGestureRecognizer>().Where(g => g.NumberOfTapsRequired == u_Taps && g.HasHandler).ToList();
            foreach (TapGestureRecognizer lc_Gesture in lc_Taps) lc_Gesture.SendTapped(u_Element);
            return lc_Taps.Count > 0;
        }

        /// <summary>Long-presses the element (IHostTappable, TouchEffect long-press command, a row's long press), bubbling to the parent like Tap.</summary>
        public static bool LongPress(Element element)
        {
            if (element == null) throw new ArgumentNullException(nameof(element));
            EnterMainThread();
            if (!IsEnabledChain(element)) return false;
            for (Element lc_Element = element; lc_Element != null && !(lc_Element is Page); lc_Element = lc_Element.Parent)
            {
                if (lc_Element is IHostTappable && ((IHostTappable)lc_Element).HostLongPress()) return true;
                ICommand lc_Command = Xamarin.CommunityToolkit.Effects.TouchEffect.GetLongPressCommand(lc_Element);
                if (lc_Command != null)
                {
                    object lc_Parameter = Xamarin.CommunityToolkit.Effects.TouchEffect.GetLongPressCommandParameter(lc_Element);
                    if (lc_Command.CanExecute(lc_Parameter)) lc_Command.Execute(lc_Parameter);
                    return true;
                }
                IHostItemsView lc_Owner = lc_Element.Parent as IHostItemsView;
                if (lc_Owner != null && lc_Element is View)
                {
                    int lc_Index = lc_Owner.Rows.IndexOf((View)lc_Element);
                    if (lc_Index >= 0)
                    {
                        lc_Owner.HostLongPress(lc_Index);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>Types into an Entry / SearchBar (focus, Text, TextChanged, then Completed / search), or sets a Slider value / TimePicker time.</summary>
        public static void SetText(Element element, string text)
        {
            if (element == null) throw new ArgumentNullException(nameof(element));
            EnterMainThread();
            if (element is IHostTextInput)
            {
                ((IHostTextInput)element).HostSetText(text);
                return;
            }
            InputView lc_Input = element as InputView;
            if (lc_Input != null)
            {
                if (!IsEnabledChain(lc_Input) || lc_Input.IsReadOnly) throw new InvalidOperationException("The entry does not take text now");
                string lc_Text = text ?? "";
                if (lc_Text.Length > lc_Input.MaxLength) lc_Text = lc_Text.Substring(0, lc_Input.MaxLength);
                lc_Input.Focus();
                // The whole text is assigned at once and replaces the old text, so the app sees
                // one change carrying the final text, not one change per key as typing on a phone
                // gives.
                lc_Input.Text = lc_Text;
                lc_Input.SendCompleted_Internal();
                lc_Input.Unfocus();
                return;
            }
            if (element is Slider)
            {
                ((Slider)element).Value = double.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
                return;
            }
            if (element is TimePicker)
            {
                ((TimePicker)element).Time = TimeSpan.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
                return;
            }
            throw new InvalidOperationException(element.GetType().Name + " does not take text");
        }

        /// <summary>The realised rows of an items view (CollectionView, CarouselView, ListView or another stand-in's IHostItemsView).</summary>
        public static IList<View> Rows(Element itemsView)
        {
            IHostItemsView lc_View = itemsView as IHostItemsView;
            if (lc_View == null) throw new InvalidOperationException((itemsView == null ? "null" : itemsView.GetType().Name) + " is not an items view");
            return lc_View.Rows;
        }

        /// <summary>Picks row <paramref name="index"/> of an items view (selection / item tap; on a CarouselView: swipes to it).</summary>
        public static void SelectRow(Element itemsView, int index)
        {
            EnterMainThread();
            IHostItemsView lc_View = itemsView as IHostItemsView;
            if (lc_View == null) throw new InvalidOperationException((itemsView == null ? "null" : itemsView.GetType().Name) + " is not an items view");
            lc_View.HostSelect(index);
        }

        public static void LongPressRow(Element itemsView, int index)
        {
            EnterMainThread();
            IHostItemsView lc_View = itemsView as IHostItemsView;
            if (lc_View == null) throw new InvalidOperationException((itemsView == null ? "null" : itemsView.GetType().Name) + " is not an items view");
            lc_View.HostLongPress(index);
        }

        /// <summary>The hardware back button: the top page's OnBackButtonPressed, then pop (modal / navigation) as Xamarin.Forms does. False: the app would close.</summary>
        public static bool Back()
        {
            EnterMainThread();
            Application lc_Application = Application.Current;
            if (lc_Application == null || lc_Application.TopPage == null) return false;
            Page lc_Top = lc_Application.TopPage;
            if (lc_Top.SendBackButtonPressed()) return true;
            if (lc_Top != lc_Application.MainPage)
            {
                lc_Application.PopModal();
                return true;
            }
            return false;
        }

        #endregion
    }
}
