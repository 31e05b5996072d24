/*
 * Reaches the Mis screens through the menu's ^MIS link and drives them with taps, flings, tab
 * choices, scrolls and media-end events. It checks which activity is on top and what the media log
 * records. List and pager items play numbered voice files, and the play and pause buttons swap as
 * playback starts, pauses or ends. Back either steps through the pager or returns to
 * MisMainActivity. The drawer and BaptismActivity tests start their activity directly, without
 * home.
 */
using Lanraria.Activitys;
using Lanraria.Activitys.Mis;
using Xunit;

namespace Lanraria.Tests
{
    // The Mis worship-song slides, opened from the menu's ^MIS, and the navigation-drawer screen.
    public class MisTests
    {
        /// <summary>
        /// Returns a phone with MisMainActivity on top and fails at once if ^MIS opened anything
        /// else.
        /// </summary>
        static TestPhone MisMain()
        {
            TestPhone phone = new TestPhone().Home();
            phone.Run("tap menuOpen", "link http://m.church.example/MainMenu.aspx?^MIS");
            Assert.IsType<MisMainActivity>(phone.Device.Top);
            return phone;
        }

        [Fact]
        public void MainButtonsAndSwipesGoToTheListThePagerAndHome()
        {
            using TestPhone phone = MisMain();
            phone.Run("tap btnListPage");
            Assert.IsType<MisListActivity>(phone.Device.Top);
            phone.Run("back", "tap btnPagerPage");
            Assert.IsType<MisDataPageActivity>(phone.Device.Top);
            // A left fling opens the pager just as btnPagerPage does, and a right fling returns to
            // home.
            phone.Run("back", "fling left");
            Assert.IsType<MisDataPageActivity>(phone.Device.Top);
            phone.Run("back", "fling right");
            Assert.IsType<MainTitleActivity>(phone.Device.Top);
            // btnBack on MisMainActivity also returns to home.
            phone.Run("tap menuOpen", "link http://m.church.example/MainMenu.aspx?^MIS", "tap btnBack");
            Assert.IsType<MainTitleActivity>(phone.Device.Top);
        }

        [Fact]
        public void ListItemOpensItsSlideAndBackRestoresTheScroll()
        {
            using TestPhone phone = MisMain();
            // The scroll offset travels with the tapped item: scrolled to 840, item 3 starts with
            // ScrollY=840, and back restores that offset.
            phone.Run("tap btnListPage", "scroll svItem 840", "tap 3");
            Assert.True(phone.Logged("[activity] start MisListViewActivity Position=3 ScrollY=840"));
            Assert.Contains("ImageItem ImageView", phone.Screen());
            phone.Run("back");
            Assert.IsType<MisListActivity>(phone.Device.Top);
            Assert.Contains("svItem ScrollView scrollY=840", phone.Screen());
            phone.Run("tap btnBack");
            Assert.IsType<MisMainActivity>(phone.Device.Top);
        }

        [Fact]
        public void ListItemPlaysPausesAndCompletes()
        {
            using TestPhone phone = MisMain();
            phone.Run("tap btnListPage", "tap 3");
            // List position 3 plays voice_kr_4, so each file is numbered one past its position.
            Assert.True(phone.Logged("[media] start Assets/Mp3/voice_kr_4.mp3 (0, 0)"));
            Assert.Contains("btnPause Button", phone.Screen());
            Assert.DoesNotContain("btnPlay Button", phone.Screen());
            phone.Run("tap btnPause");
            Assert.True(phone.Logged("[media] pause Assets/Mp3/voice_kr_4.mp3 (0, 0)"));
            Assert.Contains("btnPlay Button", phone.Screen());
            // When the audio ends it is stopped, and only the play button remains.
            phone.Run("tap btnPlay", "media end");
            Assert.True(phone.Logged("[media] stop Assets/Mp3/voice_kr_4.mp3 (0, 0)"));
            Assert.Contains("btnPlay Button", phone.Screen());
            Assert.DoesNotContain("btnPause Button", phone.Screen());
            phone.Run("back");
            Assert.IsType<MisListActivity>(phone.Device.Top);

            // Item 0 shows neither a play nor a pause button.
            phone.Run("tap 0");
            Assert.DoesNotContain("btnPause Button", phone.Screen());
            Assert.DoesNotContain("btnPlay Button", phone.Screen());
        }

        [Fact]
        public void PagerPlaysTheSelectedPageAndBackStepsBack()
        {
            using TestPhone phone = MisMain();
            // Choosing tab 2 plays voice_kr_3 at once, with no play button showing.
            phone.Run("tap btnPagerPage", "tab 2");
            Assert.True(phone.Logged("[media] start Assets/Mp3/voice_kr_3.mp3 (0, 0)"));
            Assert.DoesNotContain("btnPlay Button", phone.Screen());
            phone.Run("media end");
            Assert.Contains("btnPlay Button", phone.Screen());
            phone.Run("tap btnPlay");
            // Play after the end starts the same file again, so two starts are logged.
            Assert.Equal(2, phone.Device.Log.FindAll(l => l == "[media] start Assets/Mp3/voice_kr_3.mp3 (0, 0)").Count);

            // Back steps the pager to the previous tab, which plays voice_kr_2. btnBack then stops
            // it and leaves the pager.
            phone.Run("back");
            Assert.True(phone.Logged("[media] start Assets/Mp3/voice_kr_2.mp3 (0, 0)"));
            phone.Run("tap btnBack");
            Assert.True(phone.Logged("[media] stop Assets/Mp3/voice_kr_2.mp3 (0, 0)"));
            Assert.IsType<MisMainActivity>(phone.Device.Top);
            // From tab 1, two backs are needed to reach MisMainActivity.
            phone.Run("tap btnPagerPage", "tab 1", "back", "back");
            Assert.IsType<MisMainActivity>(phone.Device.Top);
        }

        [Fact]
        public void DrawerItemIsCheckedAndClosesTheDrawer()
        {
            using TestPhone phone = new TestPhone();
            phone.Run("start DrawerActivity");
            Assert.Contains("drawer_layout DrawerLayout drawer closed", phone.Screen());
            phone.Run("tap toolbar");
            // The newline matches the item only while it is unchecked.
            Assert.Contains("MenuItem \"설교\"\n", phone.Screen());
            // Choosing an item closes the drawer. When reopened, the drawer shows only that item
            // checked.
            phone.Run("tap 설교");
            Assert.Contains("drawer_layout DrawerLayout drawer closed", phone.Screen());
            phone.Run("tap toolbar");
            Assert.Contains("MenuItem \"설교\" checked", phone.Screen());
            Assert.DoesNotContain("MenuItem \"묵상\" checked", phone.Screen());
        }

        [Fact]
        public void BaptismActivityShowsItsEmptyScreen()
        {
            using TestPhone phone = new TestPhone();
            phone.Run("start BaptismActivity");
            // The whole screen is the single activity line, so the activity shows no views.
            Assert.Equal("activity BaptismActivity", phone.Screen());
        }
    }
}
