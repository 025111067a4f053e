/*
 * Seven static helpers, each returning its WaiterFoodMenuViewModel argument paired in a tuple with
 * a constant true. They read and write no shared state and do not depend on call order, so each
 * result depends on its argument alone. No null check is made, so the argument comes back
 * unchanged in the first slot.
 */
using Solletia.Basic.BasicExceptions;
using Solletia.Basic.Structures;
using GARVETRA.UI.Helpers;
using GARVETRA.UI.Theme;
using GARVETRA.UI.UICommandViewModels;
using GARVETRA.UI.WaiterViewModels.FoodMenu;
using Microsoft.Extensions.DependencyInjection;
using Syncfusion.SfListView.XForms;
using Syncfusion.SfPopupLayout.XForms;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.ComboBox;
using Syncfusion.XForms.Core;
using Syncfusion.XForms.ProgressBar;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Color = Xamarin.Forms.Color;
using Rectangle = Xamarin.Forms.Rectangle;

namespace GARVETRA.UI.WaiterPages.FoodMenu
{
    public partial class WaiterFoodMenuPage
    {
        private sealed partial class ViewModelSelectors
        {
            private static (GARVETRA.UI.WaiterViewModels.FoodMenu.WaiterFoodMenuViewModel, bool) PairWithTrue1(GARVETRA.UI.WaiterViewModels.FoodMenu.WaiterFoodMenuViewModel e)
            {
                // Example: passing view model v yields (v, true); the second element never depends
                // on v.
                return (e, true);
            }

            /// <summary>
            /// Same body as PairWithTrue1, but a separate method, so editing one leaves callers of
            /// the other unchanged.
            /// </summary>
            private static (GARVETRA.UI.WaiterViewModels.FoodMenu.WaiterFoodMenuViewModel, bool) PairWithTrue2(GARVETRA.UI.WaiterViewModels.FoodMenu.WaiterFoodMenuViewModel e)
            {
                return (e, true);
            }

            private static (GARVETRA.UI.WaiterViewModels.FoodMenu.WaiterFoodMenuViewModel, bool) PairWithTrue3(GARVETRA.UI.WaiterViewModels.FoodMenu.WaiterFoodMenuViewModel e)
            {
                // The tuple elements are unnamed, so callers read them as Item1 and Item2.
                return (e, true);
            }

            private static (GARVETRA.UI.WaiterViewModels.FoodMenu.WaiterFoodMenuViewModel, bool) PairWithTrue4(GARVETRA.UI.WaiterViewModels.FoodMenu.WaiterFoodMenuViewModel e)
            {
                return (e, true);
            }

            private static (GARVETRA.UI.WaiterViewModels.FoodMenu.WaiterFoodMenuViewModel, bool) PairWithTrue5(GARVETRA.UI.WaiterViewModels.FoodMenu.WaiterFoodMenuViewModel e)
            {
                // The view model is returned by reference, not copied.
                return (e, true);
            }

            private static (GARVETRA.UI.WaiterViewModels.FoodMenu.WaiterFoodMenuViewModel, bool) PairWithTrue6(GARVETRA.UI.WaiterViewModels.FoodMenu.WaiterFoodMenuViewModel e)
            {
                return (e, true);
            }

            private static (GARVETRA.UI.WaiterViewModels.FoodMenu.WaiterFoodMenuViewModel, bool) PairWithTrue7(GARVETRA.UI.WaiterViewModels.FoodMenu.WaiterFoodMenuViewModel e)
            {
                // Like the others, this cannot return false.
                return (e, true);
            }
        }
    }
}
