// Stands in for Syncfusion.SfNavigationDrawer.XForms (SfNavigationDrawer): the main view, and a drawer view that is on screen (a logical child the host walks) only while the drawer is open.
// The swipe from the edge that opens / closes the drawer on a phone is a tappable edge ("swipe: open drawer") the host walks.
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Syncfusion.SfNavigationDrawer.XForms
{
    public enum Position { Left, Right, Top, Bottom }

    public class SfNavigationDrawer : View
    {
        public static readonly BindableProperty ContentViewProperty = BindableProperty.Create("ContentView", typeof(View), typeof(SfNavigationDrawer), null,
            propertyChanged: (b, o, n) =>
            {
                if (o != null) ((SfNavigationDrawer)b).RemoveLogicalChild((View)o);
                if (n != null) ((SfNavigationDrawer)b).InsertLogicalChild(0, (View)n);
            });
        public static readonly BindableProperty DrawerContentViewProperty = BindableProperty.Create("DrawerContentView", typeof(View), typeof(SfNavigationDrawer), null,
            propertyChanged: (b, o, n) =>
            {
                if (o != null) ((SfNavigationDrawer)b).RemoveLogicalChild((View)o);
                ((SfNavigationDrawer)b).ShowDrawer();
            });
        public static readonly BindableProperty IsOpenProperty = BindableProperty.Create("IsOpen", typeof(bool), typeof(SfNavigationDrawer), false, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfNavigationDrawer)b).ShowDrawer());
        public static readonly BindableProperty PositionProperty = BindableProperty.Create("Position", typeof(Position), typeof(SfNavigationDrawer), Position.Left);

        public View ContentView { get { return (View)this.GetValue(ContentViewProperty); } set { this.SetValue(ContentViewProperty, value); } }
        public View DrawerContentView { get { return (View)this.GetValue(DrawerContentViewProperty); } set { this.SetValue(DrawerContentViewProperty, value); } }
        public bool IsOpen { get { return (bool)this.GetValue(IsOpenProperty); } set { this.SetValue(IsOpenProperty, value); } }
        public Position Position { get { return (Position)this.GetValue(PositionProperty); } set { this.SetValue(PositionProperty, value); } }

        public SfNavigationDrawer()
        {
            this.AddLogicalChild(new DrawerEdge(this));
        }

        public void ToggleDrawer()
        {
            this.IsOpen = !this.IsOpen;
        }

        void ShowDrawer()
        {
            View lc_Drawer = this.DrawerContentView;
            if (lc_Drawer == null) return;
            if (this.IsOpen) this.AddLogicalChild(lc_Drawer);
            else this.RemoveLogicalChild(lc_Drawer);
        }

        /// <summary>The edge of the drawer: a tap is the user's swipe that opens or closes it.</summary>
        sealed class DrawerEdge : View, IHostTappable, IHostText
        {
            readonly SfNavigationDrawer prp_Drawer;

            public DrawerEdge(SfNavigationDrawer u_Drawer) { this.prp_Drawer = u_Drawer; }

            string IHostText.HostText { get { return this.prp_Drawer.IsOpen ? "swipe: close drawer" : "swipe: open drawer"; } }

            bool IHostTappable.HostTap() { this.prp_Drawer.ToggleDrawer(); return true; }

            bool IHostTappable.HostLongPress() { return false; }
        }
    }
}
