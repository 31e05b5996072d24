/*
 * Builds a screen with a toolbar and a navigation drawer on top of BaseActivity. OnCreate loads
 * the layout, makes the toolbar the action bar, and links the toolbar to the drawer through a
 * toggle. It then hooks the navigation view's selection event. The drawer's menu items are
 * inflated only when Android asks for the options menu, so navigationView must already be set in
 * OnCreate before that call.
 */
using Android.App;
using Android.OS;
using Android.Content.PM;
using AndroidX.AppCompat.Widget;
using AndroidX.AppCompat.App;
using Android.Views;
using Google.Android.Material.Navigation;
using AndroidX.DrawerLayout.Widget;
using Lanraria.CommonCodes;

namespace Lanraria.Activitys
{
    /// <summary>
    /// NoHistory drops this activity from the back stack once left, and rotation or resizing does
    /// not recreate it.
    /// </summary>
    [Activity(Label = "한빛공동체", Theme = "@style/Theme.DesignDemo", NoHistory = true, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class DrawerActivity : BaseActivity
    {
        private DrawerLayout drawerLayout;
        private NavigationView navigationView;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.DrawerLayout);

            //-----<< View의 초기화
            drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            Toolbar toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);

            //-----<< 툴바 초기화
            SetSupportActionBar(toolbar);

            ActionBarDrawerToggle toggle = new ActionBarDrawerToggle(this, drawerLayout, toolbar, Resource.String.drawer_open, Resource.String.drawer_close);
            drawerLayout.AddDrawerListener(toggle);
            toggle.SyncState(); //-->> 이벤트 리스터 처리를 위해 호출, 이 처리가 없다면 네비게이션 뷰 아이콘을 클릭해도 클로즈 되지 않는다.


            // NavigationView 초기화
            navigationView = FindViewById<NavigationView>(Resource.Id.nav_view);

            // NavigationView 선택 이벤트 처리
            setupDrawerContent(navigationView);
        }

        // 이벤트처리
        private void setupDrawerContent(NavigationView navigationView)
        {
            // Each selection marks the tapped item checked and closes every open drawer.
            navigationView.NavigationItemSelected += (sender, e) =>
            {
                e.MenuItem.SetChecked(true);

                drawerLayout.CloseDrawers();
            };
        }

        // 상단 메뉴 초기화
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Returning true lets the options menu show, though the items go into the drawer
            // rather than the passed menu.
            navigationView.InflateMenu(Resource.Menu.drawer_menu);
            return true;
        }
    }

}
