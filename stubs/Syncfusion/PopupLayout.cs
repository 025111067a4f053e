// Stands in for Syncfusion.XForms.PopupLayout (SfPopupLayout, PopupView): Show / Dismiss / IsOpen with Opened / Closed; on Show the content is made from PopupView.ContentTemplate and is a logical child (seen by the host) until Dismiss.
using System;
using Syncfusion.SfPopupLayout.XForms;
using Xamarin.Forms;

namespace Syncfusion.XForms.PopupLayout
{
    public enum AppearanceMode { OneButton, TwoButton }

    public class PopupView : ContentView
    {
        public static readonly BindableProperty ContentTemplateProperty = BindableProperty.Create("ContentTemplate", typeof(DataTemplate), typeof(PopupView), null);
        public static readonly BindableProperty ShowHeaderProperty = BindableProperty.Create("ShowHeader", typeof(bool), typeof(PopupView), true);
        public static readonly BindableProperty ShowFooterProperty = BindableProperty.Create("ShowFooter", typeof(bool), typeof(PopupView), true);
        public static readonly BindableProperty HeaderTitleProperty = BindableProperty.Create("HeaderTitle", typeof(string), typeof(PopupView), "Title");
        public static readonly BindableProperty AppearanceModeProperty = BindableProperty.Create("AppearanceMode", typeof(AppearanceMode), typeof(PopupView), AppearanceMode.OneButton);
        public static readonly BindableProperty AcceptButtonTextProperty = BindableProperty.Create("AcceptButtonText", typeof(string), typeof(PopupView), "ACCEPT");
        public static readonly BindableProperty DeclineButtonTextProperty = BindableProperty.Create("DeclineButtonText", typeof(string), typeof(PopupView), "DECLINE");

        public DataTemplate ContentTemplate { get { return (DataTemplate)this.GetValue(ContentTemplateProperty); } set { this.SetValue(ContentTemplateProperty, value); } }
        public bool ShowHeader { get { return (bool)this.GetValue(ShowHeaderProperty); } set { this.SetValue(ShowHeaderProperty, value); } }
        public bool ShowFooter { get { return (bool)this.GetValue(ShowFooterProperty); } set { this.SetValue(ShowFooterProperty, value); } }
        public string HeaderTitle { get { return (string)this.GetValue(HeaderTitleProperty); } set { this.SetValue(HeaderTitleProperty, value); } }
        public AppearanceMode AppearanceMode { get { return (AppearanceMode)this.GetValue(AppearanceModeProperty); } set { this.SetValue(AppearanceModeProperty, value); } }
        public string AcceptButtonText { get { return (string)this.GetValue(AcceptButtonTextProperty); } set { this.SetValue(AcceptButtonTextProperty, value); } }
        public string DeclineButtonText { get { return (string)this.GetValue(DeclineButtonTextProperty); } set { this.SetValue(DeclineButtonTextProperty, value); } }

        /// <summary>Builds what the open popup shows (header title, the content made from ContentTemplate, footer buttons that close it) and returns that content.</summary>
        internal View Present(SfPopupLayout u_Owner)
        {
            View lc_Body = this.ContentTemplate == null ? null : this.ContentTemplate.CreateContent() as View;
            if (!this.ShowHeader && !this.ShowFooter)
            {
                this.Content = lc_Body;
                return lc_Body;
            }
            StackLayout lc_Frame = new StackLayout();
            if (this.ShowHeader) lc_Frame.Children.Add(new Label { Text = this.HeaderTitle });
            if (lc_Body != null) lc_Frame.Children.Add(lc_Body);
            if (this.ShowFooter)
            {
                if (this.AppearanceMode == AppearanceMode.TwoButton) lc_Frame.Children.Add(new Button { Text = this.DeclineButtonText, Command = new Command(u_Owner.Dismiss) });
                lc_Frame.Children.Add(new Button { Text = this.AcceptButtonText, Command = new Command(u_Owner.Dismiss) });
            }
            this.Content = lc_Frame;
            return lc_Body;
        }
    }

    public class SfPopupLayout : ContentView
    {
        public static readonly BindableProperty PopupViewProperty = BindableProperty.Create("PopupView", typeof(PopupView), typeof(SfPopupLayout), null,
            defaultValueCreator: b => new PopupView());
        public static readonly BindableProperty IsOpenProperty = BindableProperty.Create("IsOpen", typeof(bool), typeof(SfPopupLayout), false, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfPopupLayout)b).OnIsOpenChanged((bool)n));

        public PopupView PopupView { get { return (PopupView)this.GetValue(PopupViewProperty); } set { this.SetValue(PopupViewProperty, value); } }
        public bool IsOpen { get { return (bool)this.GetValue(IsOpenProperty); } set { this.SetValue(IsOpenProperty, value); } }

        public event EventHandler Opened;
        public event EventHandler Closed;

        readonly PopupNative prp_NativeObject = new PopupNative();

        /// <summary>The popup's native side; the app reads the content made from the template through it by reflection (field formsPopupViewContentTemplate).</summary>
        internal PopupNative NativeObject
        {
            get { return this.prp_NativeObject; }
        }

        public void Show(bool isFullScreen = false)
        {
            // isFullScreen is ignored, so the popup opens the same way either way. SfPopupLayout
            // fills the screen with the popup when isFullScreen is true.
            this.IsOpen = true;
        }

        public void Dismiss()
        {
            this.IsOpen = false;
        }

        void OnIsOpenChanged(bool u_Open)
        {
            PopupView lc_PopupView = this.PopupView;
            if (u_Open)
            {
                this.prp_NativeObject.formsPopupViewContentTemplate = lc_PopupView.Present(this);
                this.AddLogicalChild(lc_PopupView);
                this.Opened?.Invoke(this, EventArgs.Empty);
                return;
            }
            this.RemoveLogicalChild(lc_PopupView);
            lc_PopupView.Content = null;
            this.prp_NativeObject.formsPopupViewContentTemplate = null;
            this.Closed?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace Syncfusion.SfPopupLayout.XForms
{
    /// <summary>What Syncfusion's popup renderer holds: the content made from PopupView.ContentTemplate while the popup is open.</summary>
    internal sealed class PopupNative
    {
        internal Xamarin.Forms.View formsPopupViewContentTemplate;
    }
}
