// Stands in for Syncfusion.XForms.EffectsView (SfEffectsView): a content view whose tap raises TouchDown / TouchUp and runs their commands, and whose long press raises LongPressed and runs its command; no effect is drawn.
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Syncfusion.XForms.EffectsView
{
    [Flags]
    public enum SfEffects { None = 0, Highlight = 1, Ripple = 2, Scale = 4, Selection = 8, Color = 16 }

    /// <summary>
    /// Nothing is drawn in this stub, so TouchDownEffects, CornerRadius and the ripple settings
    /// have no effect, unlike Syncfusion's SfEffectsView, which animates its effects on touch.
    /// </summary>
    public class SfEffectsView : ContentView, IHostTappable
    {
        #region ' Bindable properties '

        public static readonly BindableProperty TouchDownEffectsProperty = BindableProperty.Create("TouchDownEffects", typeof(SfEffects), typeof(SfEffectsView), SfEffects.Ripple);
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create("CornerRadius", typeof(Thickness), typeof(SfEffectsView), default(Thickness));
        public static readonly BindableProperty RippleColorProperty = BindableProperty.Create("RippleColor", typeof(Color), typeof(SfEffectsView), Color.Default);
        public static readonly BindableProperty RippleAnimationDurationProperty = BindableProperty.Create("RippleAnimationDuration", typeof(double), typeof(SfEffectsView), 200.0);
        public static readonly BindableProperty TouchDownCommandProperty = BindableProperty.Create("TouchDownCommand", typeof(ICommand), typeof(SfEffectsView), null);
        public static readonly BindableProperty TouchDownCommandParameterProperty = BindableProperty.Create("TouchDownCommandParameter", typeof(object), typeof(SfEffectsView), null);
        public static readonly BindableProperty TouchUpCommandProperty = BindableProperty.Create("TouchUpCommand", typeof(ICommand), typeof(SfEffectsView), null);
        public static readonly BindableProperty TouchUpCommandParameterProperty = BindableProperty.Create("TouchUpCommandParameter", typeof(object), typeof(SfEffectsView), null);
        public static readonly BindableProperty LongPressedCommandProperty = BindableProperty.Create("LongPressedCommand", typeof(ICommand), typeof(SfEffectsView), null);
        public static readonly BindableProperty LongPressedCommandParameterProperty = BindableProperty.Create("LongPressedCommandParameter", typeof(object), typeof(SfEffectsView), null);

        public SfEffects TouchDownEffects { get { return (SfEffects)this.GetValue(TouchDownEffectsProperty); } set { this.SetValue(TouchDownEffectsProperty, value); } }
        public Thickness CornerRadius { get { return (Thickness)this.GetValue(CornerRadiusProperty); } set { this.SetValue(CornerRadiusProperty, value); } }
        public Color RippleColor { get { return (Color)this.GetValue(RippleColorProperty); } set { this.SetValue(RippleColorProperty, value); } }
        public double RippleAnimationDuration { get { return (double)this.GetValue(RippleAnimationDurationProperty); } set { this.SetValue(RippleAnimationDurationProperty, value); } }
        public ICommand TouchDownCommand { get { return (ICommand)this.GetValue(TouchDownCommandProperty); } set { this.SetValue(TouchDownCommandProperty, value); } }
        public object TouchDownCommandParameter { get { return this.GetValue(TouchDownCommandParameterProperty); } set { this.SetValue(TouchDownCommandParameterProperty, value); } }
        public ICommand TouchUpCommand { get { return (ICommand)this.GetValue(TouchUpCommandProperty); } set { this.SetValue(TouchUpCommandProperty, value); } }
        public object TouchUpCommandParameter { get { return this.GetValue(TouchUpCommandParameterProperty); } set { this.SetValue(TouchUpCommandParameterProperty, value); } }
        public ICommand LongPressedCommand { get { return (ICommand)this.GetValue(LongPressedCommandProperty); } set { this.SetValue(LongPressedCommandProperty, value); } }
        public object LongPressedCommandParameter { get { return this.GetValue(LongPressedCommandParameterProperty); } set { this.SetValue(LongPressedCommandParameterProperty, value); } }

        #endregion

        public event EventHandler TouchDown;
        public event EventHandler TouchUp;
        public event EventHandler LongPressed;

        #region ' Host '

        /// <summary>A tap: TouchDown, TouchDownCommand, TouchUp, TouchUpCommand. False (the touch goes on to the parent) when none of them is set.</summary>
        bool IHostTappable.HostTap()
        {
            if (this.TouchDown == null && this.TouchUp == null && this.TouchDownCommand == null && this.TouchUpCommand == null) return false;
            this.TouchDown?.Invoke(this, EventArgs.Empty);
            Run(this.TouchDownCommand, this.TouchDownCommandParameter);
            // In this stub TouchUp follows TouchDown at once, with no press held between them as
            // there is on a real screen.
            this.TouchUp?.Invoke(this, EventArgs.Empty);
            Run(this.TouchUpCommand, this.TouchUpCommandParameter);
            return true;
        }

        bool IHostTappable.HostLongPress()
        {
            if (this.LongPressed == null && this.LongPressedCommand == null) return false;
            this.LongPressed?.Invoke(this, EventArgs.Empty);
            Run(this.LongPressedCommand, this.LongPressedCommandParameter);
            return true;
        }

        static void Run(ICommand u_Command, object u_Parameter)
        {
            if (u_Command != null && u_Command.CanExecute(u_Parameter)) u_Command.Execute(u_Parameter);
        }

        #endregion
    }
}
