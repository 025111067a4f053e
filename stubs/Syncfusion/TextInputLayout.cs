// Stands in for Syncfusion.XForms.TextInputLayout (SfTextInputLayout): a content view around an entry; the host sees its hint and may type into it through the layout.
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Syncfusion.XForms.TextInputLayout
{
    public enum ContainerType { Filled, Outlined, None }

    public class SfTextInputLayout : ContentView, IHostText, IHostTextInput
    {
        public static readonly BindableProperty HintProperty = BindableProperty.Create("Hint", typeof(string), typeof(SfTextInputLayout), null);
        /// <summary>
        /// ContainerType, the three colors and EnablePasswordVisibilityToggle are only stored in
        /// this stub and change nothing on screen, unlike Syncfusion, which draws the container
        /// with them.
        /// </summary>
        public static readonly BindableProperty ContainerTypeProperty = BindableProperty.Create("ContainerType", typeof(ContainerType), typeof(SfTextInputLayout), ContainerType.Filled);
        public static readonly BindableProperty FocusedColorProperty = BindableProperty.Create("FocusedColor", typeof(Color), typeof(SfTextInputLayout), Color.Default);
        public static readonly BindableProperty UnfocusedColorProperty = BindableProperty.Create("UnfocusedColor", typeof(Color), typeof(SfTextInputLayout), Color.Default);
        public static readonly BindableProperty ContainerBackgroundColorProperty = BindableProperty.Create("ContainerBackgroundColor", typeof(Color), typeof(SfTextInputLayout), Color.Default);
        public static readonly BindableProperty EnablePasswordVisibilityToggleProperty = BindableProperty.Create("EnablePasswordVisibilityToggle", typeof(bool), typeof(SfTextInputLayout), false);

        public string Hint { get { return (string)this.GetValue(HintProperty); } set { this.SetValue(HintProperty, value); } }
        public ContainerType ContainerType { get { return (ContainerType)this.GetValue(ContainerTypeProperty); } set { this.SetValue(ContainerTypeProperty, value); } }
        public Color FocusedColor { get { return (Color)this.GetValue(FocusedColorProperty); } set { this.SetValue(FocusedColorProperty, value); } }
        public Color UnfocusedColor { get { return (Color)this.GetValue(UnfocusedColorProperty); } set { this.SetValue(UnfocusedColorProperty, value); } }
        public Color ContainerBackgroundColor { get { return (Color)this.GetValue(ContainerBackgroundColorProperty); } set { this.SetValue(ContainerBackgroundColorProperty, value); } }
        public bool EnablePasswordVisibilityToggle { get { return (bool)this.GetValue(EnablePasswordVisibilityToggleProperty); } set { this.SetValue(EnablePasswordVisibilityToggleProperty, value); } }

        /// <summary>The entry the layout holds (its content).</summary>
        public View InputView
        {
            get { return this.Content; }
            set { this.Content = value; }
        }

        string IHostText.HostText
        {
            get { return this.Hint; }
        }

        void IHostTextInput.HostSetText(string text)
        {
            Host.SetText(this.Content, text);
        }
    }
}
