/*
 * Builds, in code, a radio-button-style option card: a fixed-size Frame holding a circular
 * indicator beside a ContentPresenter. Its background and border follow the app's light or dark
 * theme through colors that FindTemplateResource looks up by key. The inner dot is registered in a
 * name scope on the frame, so that the "Checked" and "Unchecked" visual states can show or hide it
 * and recolor the border.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Shapes;

namespace GARVETRA.UI.DeliveryPages.Bill
{
    public partial class DeliveryPaymentSelectPage : ContentPage
    {
        private View CreatePaymentOptionTemplate()
        {
            var accentColor = Color.FromHex("#a14aff");
            // The lookup returns null when neither the page nor the application defines the key.
            var lightColor = FindTemplateResource("LightRadioButtonColor");
            var darkColor = FindTemplateResource("DarkRadioButtonColor");

            var frame = new Frame
            {
                Padding = new Thickness(0),
                HasShadow = false,
                HeightRequest = 60,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                WidthRequest = 200
            };
            // These theme-bound border colors apply until a CheckedStates visual state is applied,
            // because both states set BorderColorProperty themselves.
            frame.SetOnAppTheme(VisualElement.BackgroundColorProperty, lightColor, darkColor);
            frame.SetOnAppTheme(Frame.BorderColorProperty, lightColor, darkColor);

            var outerCircle = new Ellipse
            {
                Fill = Brush.White,
                HeightRequest = 18,
                HorizontalOptions = LayoutOptions.Start,
                Stroke = Brush.Black,
                StrokeThickness = 1,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 18
            };

            // The 4-unit left margin centers the 10-unit dot inside the 18-unit outer circle: (18
            // − 10) / 2 = 4. Vertical centering comes from LayoutOptions.Center.
            var check = new Ellipse
            {
                BackgroundColor = Color.Transparent,
                Fill = new SolidColorBrush(accentColor),
                HeightRequest = 10,
                HorizontalOptions = LayoutOptions.Start,
                Stroke = new SolidColorBrush(accentColor),
                StrokeThickness = 0,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 10,
                Margin = new Thickness(4, 0, 0, 0),
                StyleId = "Check"
            };

            // Without this scope on the frame, setters with TargetName "Check" could not resolve
            // the dot, and the state changes would not reach it.
            var nameScope = new NameScope();
            NameScope.SetNameScope(frame, nameScope);
            ((INameScope)nameScope).RegisterName("Check", check);

            // Checked shows the dot at full opacity with an accent border. Unchecked hides it at
            // opacity 0 with a pale border.
            var checkedState = new VisualState { Name = "Checked" };
            checkedState.Setters.Add(new Setter { Property = Frame.BorderColorProperty, Value = accentColor });
            checkedState.Setters.Add(new Setter { TargetName = "Check", Property = VisualElement.OpacityProperty, Value = 1d });

            var uncheckedState = new VisualState { Name = "Unchecked" };
            uncheckedState.Setters.Add(new Setter { Property = Frame.BorderColorProperty, Value = Color.FromHex("#F3F2F1") });
            uncheckedState.Setters.Add(new Setter { TargetName = "Check", Property = VisualElement.OpacityProperty, Value = 0d });

            var checkedStates = new VisualStateGroup { Name = "CheckedStates" };
            checkedStates.States.Add(checkedState);
            checkedStates.States.Add(uncheckedState);

            var groups = new VisualStateGroupList();
            groups.Add(checkedStates);
            VisualStateManager.SetVisualStateGroups(frame, groups);

            // Both ellipses sit in the same single cell, so the dot is drawn over the outer
            // circle.
            var indicator = new Grid
            {
                HeightRequest = 20,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                WidthRequest = 20,
                Children = { outerCircle, check }
            };

            // The ContentPresenter shares this grid's single cell with the indicator.
            frame.Content = new Grid
            {
                Margin = new Thickness(4),
                WidthRequest = 150,
                Children = { indicator, new ContentPresenter() }
            };

            return frame;
        }

        /// <summary>
        /// Page resources are searched first, then application resources, so a page-level key takes
        /// precedence.
        /// </summary>
        private object FindTemplateResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
