/*
 * Builds, in code, the visual tree of a radio-button template: an 80 by 80 frame holding a white
 * outlined ring, an inner filled dot and a ContentPresenter. The frame carries a "CheckedStates"
 * group whose "Checked" and "Unchecked" states set the frame's border color and show or hide the
 * dot. The states reach the dot through the name "Check", registered in a name scope attached to
 * the frame. Light and dark theme colors come from FindResource, which searches parentValues, then
 * the application resources, and throws if the key is in neither.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Shapes;

namespace GARVETRA.UI.CustomerPages.Bill;

public partial class CustomerPaymentSelectPage : ContentPage
{
    private sealed partial class agc
    {
        internal object LoadDataTemplate()
        {
            var frame = new Frame();
            var nameScope = new NameScope();
            // The name scope has to sit on the frame so the state setters that use TargetName
            // "Check" can resolve the dot.
            NameScope.SetNameScope(frame, nameScope);

            var check = new Ellipse();
            ((INameScope)nameScope).RegisterName("Check", check);
            // StyleId is set only when it is still empty, so an existing value is kept.
            if (check.StyleId == null)
            {
                check.StyleId = "Check";
            }

            frame.Padding = new Thickness(0d);

            var backgroundDark = (Color)FindResource("DarkRadioButtonColor");
            var backgroundLight = (Color)FindResource("LightRadioButtonColor");
            // SetAppThemeColor takes the light color first and the dark color second, which is why
            // the light value is passed before the dark one.
            frame.SetAppThemeColor(VisualElement.BackgroundColorProperty, backgroundLight, backgroundDark);

            var borderDark = (Color)FindResource("DarkRadioButtonColor");
            var borderLight = (Color)FindResource("LightRadioButtonColor");
            // Background and border read the same resource keys, so in each theme the border
            // matches the background.
            frame.SetAppThemeColor(Frame.BorderColorProperty, borderLight, borderDark);

            frame.HasShadow = false;
            frame.HeightRequest = 80d;
            frame.HorizontalOptions = LayoutOptions.Start;
            frame.VerticalOptions = LayoutOptions.Start;
            frame.WidthRequest = 80d;

            var checkedStates = new VisualStateGroup { Name = "CheckedStates" };

            // When checked, the border takes the same accent color as the dot, and opacity 1 makes
            // the dot visible.
            var checkedState = new VisualState { Name = "Checked" };
            checkedState.Setters.Add(new Setter
            {
                Property = Frame.BorderColorProperty,
                Value = Color.FromHex("#a14aff")
            });
            checkedState.Setters.Add(new Setter
            {
                TargetName = "Check",
                Property = VisualElement.OpacityProperty,
                Value = 1d
            });
            checkedStates.States.Add(checkedState);

            // When unchecked, opacity 0 hides the dot but it still takes up its layout space.
            var uncheckedState = new VisualState { Name = "Unchecked" };
            uncheckedState.Setters.Add(new Setter
            {
                Property = Frame.BorderColorProperty,
                Value = Color.FromHex("#F3F2F1")
            });
            uncheckedState.Setters.Add(new Setter
            {
                TargetName = "Check",
                Property = VisualElement.OpacityProperty,
                Value = 0d
            });
            checkedStates.States.Add(uncheckedState);

            var visualStateGroups = new VisualStateGroupList();
            visualStateGroups.Add(checkedStates);
            VisualStateManager.SetVisualStateGroups(frame, visualStateGroups);

            var content = new Grid
            {
                Margin = new Thickness(4d),
                WidthRequest = 80d
            };

            // The indicator is a 20 by 20 box at the top left, and the ring and dot are centered
            // in it, so the 10-unit dot leaves a 4-unit gap inside the 18-unit ring: (18 - 10) / 2
            // = 4.
            var indicator = new Grid
            {
                HeightRequest = 20d,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                WidthRequest = 20d
            };

            var ring = new Ellipse
            {
                Fill = new SolidColorBrush(Color.White),
                HeightRequest = 18d,
                HorizontalOptions = LayoutOptions.Center,
                Stroke = new SolidColorBrush(Color.Black),
                StrokeThickness = 1d,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 18d
            };
            indicator.Children.Add(ring);

            check.BackgroundColor = Color.Transparent;
            check.Fill = new SolidColorBrush(Color.FromHex("#a14aff"));
            check.HeightRequest = 10d;
            check.HorizontalOptions = LayoutOptions.Center;
            check.Stroke = new SolidColorBrush(Color.FromHex("#a14aff"));
            check.StrokeThickness = 0d;
            check.VerticalOptions = LayoutOptions.Center;
            check.WidthRequest = 10d;
            indicator.Children.Add(check);

            content.Children.Add(indicator);
            // The content grid defines no rows or columns, so the presented content shares a cell
            // with the indicator and is drawn over it.
            content.Children.Add(new ContentPresenter());

            frame.Content = content;
            return frame;
        }

        /// <summary>
        /// Resources on parentValues are checked in order and the first match wins. The application
        /// dictionary is consulted only after all of them miss.
        /// </summary>
        private object FindResource(string key)
        {
            if (parentValues != null)
            {
                foreach (var parent in parentValues)
                {
                    if (parent is VisualElement element
                        && element.Resources != null
                        && element.Resources.TryGetValue(key, out var value))
                    {
                        return value;
                    }
                }
            }

            if (Application.Current?.Resources != null
                && Application.Current.Resources.TryGetValue(key, out var applicationValue))
            {
                return applicationValue;
            }

            // A missing key throws KeyNotFoundException, so template creation fails instead of
            // using a default color.
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }
    }
}
