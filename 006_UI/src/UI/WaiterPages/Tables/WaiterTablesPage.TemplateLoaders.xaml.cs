/*
 * Builds in code the item view for a saved bill. It is a one-column grid holding a touch effects
 * view that shrinks on press, and inside that sits a centred icon label. Pressing it runs a delete
 * command taken from the page's binding context, with the pressed item as parameter. Style lookups
 * try the owning page's resources before the application's.
 */
namespace GARVETRA.UI.WaiterPages.Tables;

using Syncfusion.XForms.EffectsView;
using Xamarin.Forms;

public partial class WaiterTablesPage
{
	private sealed partial class TemplateLoaders
	{
		internal sealed class SavedBillTemplateLoader
		{
			internal object[] parentValues;
			internal WaiterTablesPage root;

			public SavedBillTemplateLoader()
			{
			}

			/// <summary>
			/// Each call creates a new view tree, so items never share views.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var templateGrid = new Grid();
				templateGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

				var effectsView = new SfEffectsView
				{
					VerticalOptions = LayoutOptions.Fill,
					HorizontalOptions = LayoutOptions.Fill,
					Padding = new Thickness(5, 0, 5, 0),
					CornerRadius = new Thickness(5),
					TouchDownEffects = SfEffects.Scale
				};
				Grid.SetColumn(effectsView, 0);
				effectsView.Style = (Style)FindStaticResource("KeyboardEffectColorTheme");
				// With a null root the source is null, and the path then resolves against this
				// view's own binding context.
				effectsView.SetBinding(SfEffectsView.TouchDownCommandProperty, new Binding("BindingContext.PopupBillDeleteCommand", source: root?.FindByName("Reference_TablesPage")));
				// "." passes the bound item itself to the command.
				effectsView.SetBinding(SfEffectsView.TouchDownCommandParameterProperty, new Binding("."));

				var StackLayout_ForSavedBill = new Grid
				{
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.Center
				};
				StackLayout_ForSavedBill.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
				StackLayout_ForSavedBill.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

				var Label_DeleteTheSavedBill_B_Icon = new Label
				{
					Text = "D",
					FontFamily = "ZalvonoCommonFont",
					FontSize = 25,
					HorizontalOptions = LayoutOptions.CenterAndExpand
				};
				// Black in the light theme, white in the dark.
				Label_DeleteTheSavedBill_B_Icon.SetAppThemeColor(Label.TextColorProperty, Color.Black, Color.White);
				Label_DeleteTheSavedBill_B_Icon.VerticalOptions = LayoutOptions.CenterAndExpand;

				StackLayout_ForSavedBill.Children.Add(Label_DeleteTheSavedBill_B_Icon);
				effectsView.Content = StackLayout_ForSavedBill;
				templateGrid.Children.Add(effectsView);
				return templateGrid;
			}

			private object FindStaticResource(string key)
			{
				if (root != null && root.Resources != null && root.Resources.TryGetValue(key, out var value))
				{
					return value;
				}
				// Page resources take precedence. Without a current application this returns null,
				// which the Style cast keeps as null.
				return global::Xamarin.Forms.Application.Current?.Resources[key];
			}
		}

		internal sealed partial class AdditionalTemplateLoader
		{
			internal object[] parentValues;
			internal WaiterTablesPage root;

			public AdditionalTemplateLoader()
			{
			}
		}
	}
}
