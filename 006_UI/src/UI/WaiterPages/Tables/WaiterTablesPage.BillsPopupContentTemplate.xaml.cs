/*
 * Builds the bills popup content in code as a three-row grid. The top row is a multi-select list
 * of bills bound to the tables page's Bills, and the two rows below hold buttons that fire the
 * page's new-bill commands. Each call returns a new grid with its own name scope. The item and
 * swipe templates come from sibling template classes that share the same root, and styles resolve
 * through GetResource: first root's resources, then the application's.
 */
using System;
using GARVETRA.Helpers.Language;
using GARVETRA.UI.WaiterPages.Tables;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.EffectsView;
using Syncfusion.XForms.PopupLayout;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace GARVETRA.UI.WaiterPages.Tables
{
    public partial class WaiterTablesPage : ContentPage, IDisposable
    {
        private sealed partial class BillsPopupContentTemplate
        {
            internal object LoadDataTemplate()
            {
                // The page is looked up by name so that the bindings below can use it as their
                // explicit source instead of the popup content's own BindingContext.
                var tablesPage = root.FindByName("Reference_TablesPage");

                var grid = new Grid();
                // Row 0 takes the remaining height for the list, and rows 1 and 2 size to fit the
                // two buttons.
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var listView = new SfListView();
                var rightSwipeTemplate = new DataTemplate(new BillRightSwipeTemplate { root = root }.LoadDataTemplate);
                var itemTemplate = new DataTemplate(new BillItemTemplate { root = root }.LoadDataTemplate);

                // A new scope is created per call, so repeated loads don't collide when
                // registering the same names.
                var nameScope = new NameScope();
                NameScope.SetNameScope(grid, nameScope);
                nameScope.RegisterName("fro_ListView_Bills", listView);
                if (listView.StyleId == null)
                {
                    listView.StyleId = "fro_ListView_Bills";
                }
                nameScope.RegisterName("RightSwipeTemplate", rightSwipeTemplate);

                Grid.SetRow(listView, 0);
                listView.VerticalOptions = LayoutOptions.Center;
                listView.ItemSpacing = new Thickness(5);
                // The path goes through the page's BindingContext, so the list follows the view
                // model's Bills and rebinds when that context changes.
                listView.SetBinding(SfListView.ItemsSourceProperty, new Binding("BindingContext.Bills", source: tablesPage));
                listView.SetAppThemeColor(VisualElement.BackgroundColorProperty, Color.White, Color.Black);
                listView.SetValue(Layout.PaddingProperty, new Thickness(0, 5, 0, 0));
                listView.SelectionMode = Syncfusion.ListView.XForms.SelectionMode.Multiple;
                // Swiping starts disabled. The swipe template is still attached, so enabling
                // AllowSwiping is enough to use it.
                listView.AllowSwiping = false;
                listView.RightSwipeTemplate = rightSwipeTemplate;
                listView.ItemTemplate = itemTemplate;
                grid.Children.Add(listView);

                // Both buttons share one builder. Row 1 runs the plain new-bill command, and row 2
                // runs the variant that asks for a name.
                grid.Children.Add(CreateNewBillButton(tablesPage, 1, "BindingContext.PopupBillNewCommand", "lbl_Table_NewBillOpen"));
                grid.Children.Add(CreateNewBillButton(tablesPage, 2, "BindingContext.PopupBillNewWithRenameCommand", "lbl_Table_NewBillOpenWithName"));

                return grid;
            }

            /// <summary>
            /// Builds a tappable effects view whose touch-up runs the command at commandPath on the
            /// tables page. It shows a fixed icon glyph in an auto-width column and the translated
            /// text in the remaining width.
            /// </summary>
            private SfEffectsView CreateNewBillButton(object tablesPage, int row, string commandPath, string textKey)
            {
                var effectsView = new SfEffectsView
                {
                    CornerRadius = new Thickness(5),
                    Padding = new Thickness(10, 0, 10, 15),
                    TouchDownEffects = SfEffects.Selection,
                    Style = (Style)GetResource("KeyboardEffectColorTheme")
                };
                Grid.SetRow(effectsView, row);
                effectsView.SetBinding(SfEffectsView.TouchUpCommandProperty, new Binding(commandPath, source: tablesPage));
                // "." passes the effects view's own inherited BindingContext as the command
                // parameter.
                effectsView.SetBinding(SfEffectsView.TouchUpCommandParameterProperty, new Binding("."));

                var content = new Grid();
                content.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                content.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var iconLabel = new Label
                {
                    Text = "V",
                    FontFamily = "GarvetraFont",
                    FontSize = 22,
                    HorizontalOptions = LayoutOptions.Center,
                    TextColor = Color.Gray,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };
                content.Children.Add(iconLabel);

                var textLabel = new Label();
                Grid.SetColumn(textLabel, 1);
                // The translate extension is called directly with a null service provider to get a
                // binding, so the label shows the translation for textKey.
                textLabel.SetBinding(Label.TextProperty, ((IMarkupExtension<BindingBase>)new TranslateExtension { Text = textKey }).ProvideValue(null));
                textLabel.VerticalOptions = LayoutOptions.Center;
                textLabel.VerticalTextAlignment = TextAlignment.Center;
                textLabel.Style = (Style)GetResource("LabelButtonStyle");
                textLabel.MaxLines = 1;
                textLabel.HorizontalOptions = LayoutOptions.FillAndExpand;
                content.Children.Add(textLabel);

                effectsView.Content = content;
                return effectsView;
            }

            /// <summary>
            /// Looks in root's resources first and falls back to the application's. The final
            /// indexer throws if the key exists in neither.
            /// </summary>
            private object GetResource(string key)
            {
                if (root.Resources != null && root.Resources.TryGetValue(key, out var value))
                {
                    return value;
                }
                return Application.Current.Resources[key];
            }
        }
    }
}
