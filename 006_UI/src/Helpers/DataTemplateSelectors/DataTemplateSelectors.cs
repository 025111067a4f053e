/*
 * Chooses the item template for the waiter food menu from a global user setting rather than from
 * the item. When Waiter_ShowImages is true it uses DefaultTemplate, when it is false it uses
 * NoImagesTemplate, and the item and container arguments are ignored.
 */
using System;
using Xamarin.Forms;

namespace GARVETRA.Helpers.DataTemplateSelectors
{
    public class WaiterFoodMenuSelector : DataTemplateSelector
    {
        public DataTemplate DefaultTemplate { get; set; }
        public DataTemplate NoImagesTemplate { get; set; }


        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            try
            {
                // The setting is read fresh on every call, so a change affects items templated
                // from then on.
                if (DependencyService.Resolve<AppEngine.AppEngine>().AppConfigurationGARVETRA.UserSettings.Waiter_ShowImages)
                {
                    return DefaultTemplate;
                }
                return NoImagesTemplate;
            }
            catch (Exception e)
            {
                // Any failure while resolving AppEngine or reading its settings is logged, and the
                // method falls back to DefaultTemplate.
                Console.WriteLine(e.Message);
            }
            return DefaultTemplate;
        }
    }
}
