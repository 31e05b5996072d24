[assembly: global::Android.Runtime.ResourceDesignerAttribute("Lanraria.Resource", IsApplication=true)]

namespace Lanraria
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public partial class Resource
    {
        public partial class Animation
        {
            // aapt resource value: 0x7F010000
            public const int abc_fade_in = 2130771968;
            // aapt resource value: 0x7F010001
            public const int abc_fade_out = 2130771969;
            // aapt resource value: 0x7F010002
            public const int activity_close_left = 2130771970;
            // aapt resource value: 0x7F010003
            public const int activity_close_right = 2130771971;
            // aapt resource value: 0x7F010004
            public const int activity_open_left = 2130771972;
            // aapt resource value: 0x7F010005
            public const int activity_open_right = 2130771973;
            // aapt resource value: 0x7F010006
            public const int anim_fade_out = 2130771974;
            // aapt resource value: 0x7F010007
            public const int anim_in = 2130771975;
            // aapt resource value: 0x7F010008
            public const int anim_left_in = 2130771976;
            // aapt resource value: 0x7F010009
            public const int anim_left_out = 2130771977;
            // aapt resource value: 0x7F01000A
            public const int anim_left_tochange_in = 2130771978;
            // aapt resource value: 0x7F01000B
            public const int anim_left_tochange_out = 2130771979;
            // aapt resource value: 0x7F01000C
            public const int anim_slide_in = 2130771980;
            // aapt resource value: 0x7F01000D
            public const int anim_slide_left_right = 2130771981;
            // aapt resource value: 0x7F01000E
            public const int anim_slide_out = 2130771982;
            // aapt resource value: 0x7F01000F
            public const int animation_slidedown = 2130771983;
            // aapt resource value: 0x7F010010
            public const int animation_slidelefleft = 2130771984;
            // aapt resource value: 0x7F010011
            public const int animation_sliderightout = 2130771985;
            // aapt resource value: 0x7F010012
            public const int animation_slideup = 2130771986;
            // aapt resource value: 0x7F010013
            public const int disappear = 2130771987;
            // aapt resource value: 0x7F010014
            public const int fade_in = 2130771988;
            // aapt resource value: 0x7F010015
            public const int fade_in_noalpha = 2130771989;
            // aapt resource value: 0x7F010016
            public const int fade_out = 2130771990;
            // aapt resource value: 0x7F010017
            public const int fade_out_noalpha = 2130771991;
            // aapt resource value: 0x7F010018
            public const int FadeIn = 2130771992;
            // aapt resource value: 0x7F010019
            public const int FadeOut = 2130771993;
            // aapt resource value: 0x7F01001A
            public const int fadeout = 2130771994;
            // aapt resource value: 0x7F01001B
            public const int hold = 2130771995;
            // aapt resource value: 0x7F01001C
            public const int left2main_anim = 2130771996;
            // aapt resource value: 0x7F01001D
            public const int left_in = 2130771997;
            // aapt resource value: 0x7F01001E
            public const int left_right = 2130771998;
            // aapt resource value: 0x7F01001F
            public const int main2left_anim = 2130771999;
            // aapt resource value: 0x7F010020
            public const int null_animation = 2130772000;
            // aapt resource value: 0x7F010021
            public const int pull_in_left = 2130772001;
            // aapt resource value: 0x7F010022
            public const int pull_in_right = 2130772002;
            // aapt resource value: 0x7F010023
            public const int push_left_in = 2130772003;
            // aapt resource value: 0x7F010024
            public const int push_left_out = 2130772004;
            // aapt resource value: 0x7F010025
            public const int push_right_out = 2130772005;
            // aapt resource value: 0x7F010026
            public const int right_out = 2130772006;
            // aapt resource value: 0x7F010027
            public const int slide_down_out = 2130772007;
            // aapt resource value: 0x7F010028
            public const int slide_in_right = 2130772008;
            // aapt resource value: 0x7F010029
            public const int slide_out_left = 2130772009;
            // aapt resource value: 0x7F01002A
            public const int slide_up_in = 2130772010;
            // aapt resource value: 0x7F01002B
            public const int stay = 2130772011;
        }

        public partial class Drawable
        {
            // aapt resource value: 0x7F080000
            public const int anim_slide_in_left = 2131230720;
            // aapt resource value: 0x7F080001
            public const int anim_slide_out_left = 2131230721;
            // aapt resource value: 0x7F080002
            public const int ic_launcher_foreground = 2131230722;
            // aapt resource value: 0x7F080003
            public const int round = 2131230723;
        }

        public partial class Id
        {
            // aapt resource value: 0x7F0A0000
            public const int actionBackBtn = 2131361792;
            // aapt resource value: 0x7F0A0001
            public const int actionbar_back = 2131361793;
            // aapt resource value: 0x7F0A0002
            public const int actionbar_find_button = 2131361794;
            // aapt resource value: 0x7F0A0003
            public const int actionbar_option = 2131361795;
            // aapt resource value: 0x7F0A0004
            public const int actionbar_previous_button = 2131361796;
            // aapt resource value: 0x7F0A0005
            public const int actionbar_textview = 2131361797;
            // aapt resource value: 0x7F0A0006
            public const int actionbar_Title = 2131361798;
            // aapt resource value: 0x7F0A0007
            public const int ActionBarBackBtn = 2131361799;
            // aapt resource value: 0x7F0A0008
            public const int ActionBarSearchBtn = 2131361800;
            // aapt resource value: 0x7F0A0009
            public const int ActionBarTitle = 2131361801;
            // aapt resource value: 0x7F0A000A
            public const int BackBotBtn = 2131361802;
            // aapt resource value: 0x7F0A000B
            public const int backbtn = 2131361803;
            // aapt resource value: 0x7F0A000C
            public const int backBtn_arg = 2131361804;
            // aapt resource value: 0x7F0A000D
            public const int Backbutton = 2131361805;
            // aapt resource value: 0x7F0A000E
            public const int backgroundmain = 2131361806;
            // aapt resource value: 0x7F0A000F
            public const int BackKeyButton = 2131361807;
            // aapt resource value: 0x7F0A0010
            public const int bcsearch_menu_btn = 2131361808;
            // aapt resource value: 0x7F0A0011
            public const int Bottombutton = 2131361809;
            // aapt resource value: 0x7F0A0012
            public const int Bottombutton1 = 2131361810;
            // aapt resource value: 0x7F0A0013
            public const int Bottombutton2 = 2131361811;
            // aapt resource value: 0x7F0A0014
            public const int Bottombutton3 = 2131361812;
            // aapt resource value: 0x7F0A0015
            public const int BottomNavBackward = 2131361813;
            // aapt resource value: 0x7F0A0016
            public const int BottomNavHome = 2131361814;
            // aapt resource value: 0x7F0A0017
            public const int BottomNavMenu = 2131361815;
            // aapt resource value: 0x7F0A0018
            public const int BottomNavTop = 2131361816;
            // aapt resource value: 0x7F0A0019
            public const int btnActionBarBefore = 2131361817;
            // aapt resource value: 0x7F0A001A
            public const int btnActionBarSearch = 2131361818;
            // aapt resource value: 0x7F0A001B
            public const int btnBack = 2131361819;
            // aapt resource value: 0x7F0A001C
            public const int btnListPage = 2131361820;
            // aapt resource value: 0x7F0A001D
            public const int btnMenu = 2131361821;
            // aapt resource value: 0x7F0A001E
            public const int btnMode = 2131361822;
            // aapt resource value: 0x7F0A001F
            public const int btnPagerPage = 2131361823;
            // aapt resource value: 0x7F0A0020
            public const int btnPause = 2131361824;
            // aapt resource value: 0x7F0A0021
            public const int btnPlay = 2131361825;
            // aapt resource value: 0x7F0A0022
            public const int btnSearch = 2131361826;
            // aapt resource value: 0x7F0A0023
            public const int btnTop = 2131361827;
            // aapt resource value: 0x7F0A0024
            public const int btnTune = 2131361828;
            // aapt resource value: 0x7F0A0025
            public const int buttonBottomMenuBefore = 2131361829;
            // aapt resource value: 0x7F0A0026
            public const int buttonBottomMenuHome = 2131361830;
            // aapt resource value: 0x7F0A0027
            public const int buttonBottomMenuMenu = 2131361831;
            // aapt resource value: 0x7F0A0028
            public const int buttonBottomMenuTop = 2131361832;
            // aapt resource value: 0x7F0A0029
            public const int CommonWebView = 2131361833;
            // aapt resource value: 0x7F0A002A
            public const int commonWebView = 2131361834;
            // aapt resource value: 0x7F0A002B
            public const int drawer_layout = 2131361835;
            // aapt resource value: 0x7F0A002C
            public const int headertext = 2131361836;
            // aapt resource value: 0x7F0A002D
            public const int HomeBtn = 2131361837;
            // aapt resource value: 0x7F0A002E
            public const int homebtn = 2131361838;
            // aapt resource value: 0x7F0A002F
            public const int homeBtn_arg = 2131361839;
            // aapt resource value: 0x7F0A0030
            public const int HomeButton = 2131361840;
            // aapt resource value: 0x7F0A0031
            public const int ImageItem = 2131361841;
            // aapt resource value: 0x7F0A0032
            public const int ImageTopTitle = 2131361842;
            // aapt resource value: 0x7F0A0033
            public const int imgBtn_logo = 2131361843;
            // aapt resource value: 0x7F0A0034
            public const int imgBtn_logo2 = 2131361844;
            // aapt resource value: 0x7F0A0035
            public const int imgBtn_menu = 2131361845;
            // aapt resource value: 0x7F0A0036
            public const int imgBtn_top = 2131361846;
            // aapt resource value: 0x7F0A0037
            public const int imgBtnAlarm = 2131361847;
            // aapt resource value: 0x7F0A0038
            public const int imgBtnBible = 2131361848;
            // aapt resource value: 0x7F0A0039
            public const int imgBtnCount = 2131361849;
            // aapt resource value: 0x7F0A003A
            public const int imgBtnMenu = 2131361850;
            // aapt resource value: 0x7F0A003B
            public const int imgBtnPrayer = 2131361851;
            // aapt resource value: 0x7F0A003C
            public const int imgBtnSearch = 2131361852;
            // aapt resource value: 0x7F0A003D
            public const int imgBtnUpArrow = 2131361853;
            // aapt resource value: 0x7F0A003E
            public const int ImgSlide = 2131361854;
            // aapt resource value: 0x7F0A0041
            public const int Layout = 2131361857;
            // aapt resource value: 0x7F0A0042
            public const int LCAALeft = 2131361858;
            // aapt resource value: 0x7F0A0043
            public const int LCAARight = 2131361859;
            // aapt resource value: 0x7F0A0044
            public const int LCAATitle = 2131361860;
            // aapt resource value: 0x7F0A0045
            public const int loadingProgLayout = 2131361861;
            // aapt resource value: 0x7F0A0046
            public const int main_home_btn = 2131361862;
            // aapt resource value: 0x7F0A0047
            public const int mainView = 2131361863;
            // aapt resource value: 0x7F0A0048
            public const int menu = 2131361864;
            // aapt resource value: 0x7F0A0049
            public const int MenuBotBtn = 2131361865;
            // aapt resource value: 0x7F0A004A
            public const int menubtnnew = 2131361866;
            // aapt resource value: 0x7F0A004B
            public const int Menubutton = 2131361867;
            // aapt resource value: 0x7F0A004C
            public const int MenuKeyButton = 2131361868;
            // aapt resource value: 0x7F0A004D
            public const int menuOpen = 2131361869;
            // aapt resource value: 0x7F0A004E
            public const int menuopen = 2131361870;
            // aapt resource value: 0x7F0A004F
            public const int mProgressBar = 2131361871;
            // aapt resource value: 0x7F0A0050
            public const int myProgressBar = 2131361872;
            // aapt resource value: 0x7F0A0051
            public const int myWebView = 2131361873;
            // aapt resource value: 0x7F0A0052
            public const int mywebview = 2131361874;
            // aapt resource value: 0x7F0A0053
            public const int nav_view = 2131361875;
            // aapt resource value: 0x7F0A0054
            public const int newlifebotmentCenterMenu = 2131361876;
            // aapt resource value: 0x7F0A0055
            public const int newlifebotmentLeftMenu = 2131361877;
            // aapt resource value: 0x7F0A0056
            public const int newlifebotmentRightMenu = 2131361878;
            // aapt resource value: 0x7F0A0057
            public const int newlifebotmentTopMoveBtn = 2131361879;
            // aapt resource value: 0x7F0A0058
            public const int newsmenu = 2131361880;
            // aapt resource value: 0x7F0A0059
            public const int offonline = 2131361881;
            // aapt resource value: 0x7F0A005A
            public const int online = 2131361882;
            // aapt resource value: 0x7F0A005B
            public const int OnlineWebView = 2131361883;
            // aapt resource value: 0x7F0A005C
            public const int opactiylayout = 2131361884;
            // aapt resource value: 0x7F0A005D
            public const int pager = 2131361885;
            // aapt resource value: 0x7F0A005E
            public const int pb_main = 2131361886;
            // aapt resource value: 0x7F0A005F
            public const int progress = 2131361887;
            // aapt resource value: 0x7F0A0060
            public const int progress_bar = 2131361888;
            // aapt resource value: 0x7F0A0061
            public const int ProgressBar = 2131361889;
            // aapt resource value: 0x7F0A0062
            public const int progressBar1 = 2131361890;
            // aapt resource value: 0x7F0A0063
            public const int progressBar3 = 2131361891;
            // aapt resource value: 0x7F0A0064
            public const int progressBarWebView = 2131361892;
            // aapt resource value: 0x7F0A0065
            public const int QTslayout = 2131361893;
            // aapt resource value: 0x7F0A0066
            public const int scsearch_menu_btn = 2131361894;
            // aapt resource value: 0x7F0A0067
            public const int searchbtn = 2131361895;
            // aapt resource value: 0x7F0A0068
            public const int searchBtn_arg = 2131361896;
            // aapt resource value: 0x7F0A0069
            public const int searchbtnnew = 2131361897;
            // aapt resource value: 0x7F0A006A
            public const int Searchbutton = 2131361898;
            // aapt resource value: 0x7F0A006B
            public const int SearchEndrlayout = 2131361899;
            // aapt resource value: 0x7F0A006C
            public const int SearchTitleBackButton = 2131361900;
            // aapt resource value: 0x7F0A006D
            public const int Seriestitle = 2131361901;
            // aapt resource value: 0x7F0A006E
            public const int sermonBtn_arg = 2131361902;
            // aapt resource value: 0x7F0A006F
            public const int sermonContent = 2131361903;
            // aapt resource value: 0x7F0A0070
            public const int sermonContentProgressBar = 2131361904;
            // aapt resource value: 0x7F0A0071
            public const int SermonListprogressBar = 2131361905;
            // aapt resource value: 0x7F0A0072
            public const int SermonListprogressBarLayout = 2131361906;
            // aapt resource value: 0x7F0A0073
            public const int SermonPager = 2131361907;
            // aapt resource value: 0x7F0A0074
            public const int SermonprogressBar = 2131361908;
            // aapt resource value: 0x7F0A0075
            public const int Sermonsearchbutton = 2131361909;
            // aapt resource value: 0x7F0A0076
            public const int SermonTabs = 2131361910;
            // aapt resource value: 0x7F0A0077
            public const int SermonTitleSearchButton = 2131361911;
            // aapt resource value: 0x7F0A0078
            public const int svItem = 2131361912;
            // aapt resource value: 0x7F0A0079
            public const int tabpageLayoutWebView = 2131361913;
            // aapt resource value: 0x7F0A007A
            public const int tabs = 2131361914;
            // aapt resource value: 0x7F0A007B
            public const int titlebar_right_home = 2131361915;
            // aapt resource value: 0x7F0A007C
            public const int titlebar_right_search = 2131361916;
            // aapt resource value: 0x7F0A007D
            public const int titlebar_title_name = 2131361917;
            // aapt resource value: 0x7F0A007E
            public const int titletext = 2131361918;
            // aapt resource value: 0x7F0A007F
            public const int todayWordBtn_arg = 2131361919;
            // aapt resource value: 0x7F0A0080
            public const int toolbar = 2131361920;
            // aapt resource value: 0x7F0A0081
            public const int top_btn = 2131361921;
            // aapt resource value: 0x7F0A0082
            public const int topBtn_arg = 2131361922;
            // aapt resource value: 0x7F0A0083
            public const int TopMoveBotBtn = 2131361923;
            // aapt resource value: 0x7F0A0084
            public const int TopScrollButton = 2131361924;
            // aapt resource value: 0x7F0A0085
            public const int totalsermonsearchwebview = 2131361925;
            // aapt resource value: 0x7F0A0086
            public const int totalwebview = 2131361926;
            // aapt resource value: 0x7F0A0087
            public const int txtTitle = 2131361927;
            // aapt resource value: 0x7F0A0088
            public const int uptop = 2131361928;
            // aapt resource value: 0x7F0A0089
            public const int viewPager = 2131361929;
            // aapt resource value: 0x7F0A008A
            public const int webView = 2131361930;
            // aapt resource value: 0x7F0A008B
            public const int webview = 2131361931;
            // aapt resource value: 0x7F0A008C
            public const int webView2 = 2131361932;
            // aapt resource value: 0x7F0A008D
            public const int webView_arg = 2131361933;
            // aapt resource value: 0x7F0A008E
            public const int webview_prev_btn = 2131361934;
            // aapt resource value: 0x7F0A008F
            public const int webViewMacChain = 2131361935;
            // aapt resource value: 0x7F0A0090
            public const int wProgress = 2131361936;
        }

        public partial class Layout
        {
            // aapt resource value: 0x7F0C0000
            public const int ActionBar = 2131492864;
            // aapt resource value: 0x7F0C0001
            public const int actionbar_1 = 2131492865;
            // aapt resource value: 0x7F0C0002
            public const int actionbar_10 = 2131492866;
            // aapt resource value: 0x7F0C0003
            public const int actionbar_11 = 2131492867;
            // aapt resource value: 0x7F0C0004
            public const int actionbar_12 = 2131492868;
            // aapt resource value: 0x7F0C0005
            public const int actionbar_17 = 2131492869;
            // aapt resource value: 0x7F0C0006
            public const int actionbar_18 = 2131492870;
            // aapt resource value: 0x7F0C0007
            public const int actionbar_19 = 2131492871;
            // aapt resource value: 0x7F0C0008
            public const int actionbar_2 = 2131492872;
            // aapt resource value: 0x7F0C0009
            public const int actionbar_23 = 2131492873;
            // aapt resource value: 0x7F0C000A
            public const int actionbar_24 = 2131492874;
            // aapt resource value: 0x7F0C000B
            public const int actionbar_7 = 2131492875;
            // aapt resource value: 0x7F0C000C
            public const int actionbar_9 = 2131492876;
            // aapt resource value: 0x7F0C000D
            public const int actionbar_applyroom = 2131492877;
            // aapt resource value: 0x7F0C000E
            public const int actionbar_catechism = 2131492878;
            // aapt resource value: 0x7F0C000F
            public const int actionbar_comment = 2131492879;
            // aapt resource value: 0x7F0C0010
            public const int actionbar_onair = 2131492880;
            // aapt resource value: 0x7F0C0011
            public const int ActionBarCustomView_LCAA = 2131492881;
            // aapt resource value: 0x7F0C0012
            public const int ActionbarNone = 2131492882;
            // aapt resource value: 0x7F0C0013
            public const int baseLayout_1 = 2131492883;
            // aapt resource value: 0x7F0C0014
            public const int Columns = 2131492884;
            // aapt resource value: 0x7F0C0015
            public const int Commons_TitleBar = 2131492885;
            // aapt resource value: 0x7F0C0016
            public const int Commons_WebView = 2131492886;
            // aapt resource value: 0x7F0C0017
            public const int DrawerLayout = 2131492887;
            // aapt resource value: 0x7F0C0018
            public const int Fragment_TotalQT = 2131492888;
            // aapt resource value: 0x7F0C0019
            public const int Fragment_TotalSearchResult = 2131492889;
            // aapt resource value: 0x7F0C001A
            public const int FragmentTotalSermonList = 2131492890;
            // aapt resource value: 0x7F0C001B
            public const int gomgom2 = 2131492891;
            // aapt resource value: 0x7F0C001C
            public const int header = 2131492892;
            // aapt resource value: 0x7F0C001D
            public const int HeaderViewBack = 2131492893;
            // aapt resource value: 0x7F0C001E
            public const int HeaderViewMain = 2131492894;
            // aapt resource value: 0x7F0C001F
            public const int HeaderViewNew = 2131492895;
            // aapt resource value: 0x7F0C0020
            public const int HeaderViewPaper = 2131492896;
            // aapt resource value: 0x7F0C0021
            public const int layout_actionbar = 2131492897;
            // aapt resource value: 0x7F0C0022
            public const int layout_bible = 2131492898;
            // aapt resource value: 0x7F0C0023
            public const int macchain = 2131492899;
            // aapt resource value: 0x7F0C0024
            public const int macchainactivity = 2131492900;
            // aapt resource value: 0x7F0C0025
            public const int MainActionBar = 2131492901;
            // aapt resource value: 0x7F0C0026
            public const int MainActionBar_Sermon = 2131492902;
            // aapt resource value: 0x7F0C0027
            public const int MainActionBarCustom = 2131492903;
            // aapt resource value: 0x7F0C0028
            public const int MainActionBarCustom1 = 2131492904;
            // aapt resource value: 0x7F0C0029
            public const int MainActionBarTextView = 2131492905;
            // aapt resource value: 0x7F0C002A
            public const int mainmenu_phablet = 2131492906;
            // aapt resource value: 0x7F0C002B
            public const int mainmenu_phone = 2131492907;
            // aapt resource value: 0x7F0C002C
            public const int mainmenulandscape_phablet = 2131492908;
            // aapt resource value: 0x7F0C002D
            public const int mainmenulandscape_phone = 2131492909;
            // aapt resource value: 0x7F0C002E
            public const int MainWebview = 2131492910;
            // aapt resource value: 0x7F0C002F
            public const int MisFragmentSlideImg = 2131492911;
            // aapt resource value: 0x7F0C0030
            public const int mislistitemview = 2131492912;
            // aapt resource value: 0x7F0C0031
            public const int mislistview = 2131492913;
            // aapt resource value: 0x7F0C0032
            public const int mispagemain = 2131492914;
            // aapt resource value: 0x7F0C0033
            public const int mispagerview = 2131492915;
            // aapt resource value: 0x7F0C0034
            public const int opacityLayout = 2131492916;
            // aapt resource value: 0x7F0C0035
            public const int Search_Action = 2131492917;
            // aapt resource value: 0x7F0C0036
            public const int SearchEndAction_Action = 2131492918;
            // aapt resource value: 0x7F0C0037
            public const int SearchEndView = 2131492919;
            // aapt resource value: 0x7F0C0038
            public const int SeriesSermon_Action = 2131492920;
            // aapt resource value: 0x7F0C0039
            public const int sermonbar_arg = 2131492921;
            // aapt resource value: 0x7F0C003A
            public const int sermonview_struct = 2131492922;
            // aapt resource value: 0x7F0C003B
            public const int Splash = 2131492923;
            // aapt resource value: 0x7F0C003C
            public const int TotalQTView = 2131492924;
            // aapt resource value: 0x7F0C003D
            public const int TotalSermonListActivityLayout = 2131492925;
            // aapt resource value: 0x7F0C003E
            public const int TotalSermonSearch = 2131492926;
            // aapt resource value: 0x7F0C003F
            public const int totalsermonsearchactivity = 2131492927;
            // aapt resource value: 0x7F0C0040
            public const int totalview_appname = 2131492928;
            // aapt resource value: 0x7F0C0041
            public const int Totalwebview = 2131492929;
            // aapt resource value: 0x7F0C0042
            public const int webview_arg = 2131492930;
            // aapt resource value: 0x7F0C0043
            public const int webViewFragment = 2131492931;
            // aapt resource value: 0x7F0C0044
            public const int WebViewLayout = 2131492932;
        }

        public partial class Menu
        {
            // aapt resource value: 0x7F0E0000
            public const int drawer_menu = 2131623936;
        }

        public partial class String
        {
            // aapt resource value: 0x7F100000
            public const int CommonURL = 2131755008;
            // aapt resource value: 0x7F100001
            public const int coperation = 2131755009;
            // aapt resource value: 0x7F100002
            public const int dns = 2131755010;
            // aapt resource value: 0x7F100003
            public const int Domain = 2131755011;
            // aapt resource value: 0x7F100004
            public const int domain_url = 2131755012;
            // aapt resource value: 0x7F100005
            public const int drawer_close = 2131755013;
            // aapt resource value: 0x7F100006
            public const int drawer_open = 2131755014;
            // aapt resource value: 0x7F100007
            public const int MainUrl = 2131755015;
            // aapt resource value: 0x7F100008
            public const int MOBILE_COUNTRY = 2131755016;
            // aapt resource value: 0x7F100009
            public const int pageViewUrl = 2131755017;
            // aapt resource value: 0x7F10000A
            public const int Sermon = 2131755018;
            // aapt resource value: 0x7F10000B
            public const int serverHost = 2131755019;
            // aapt resource value: 0x7F10000C
            public const int Url = 2131755020;
            // aapt resource value: 0x7F10000D
            public const int url = 2131755021;
            // aapt resource value: 0x7F10000E
            public const int WebUrl = 2131755022;
            // aapt resource value: 0x7F10000F
            public const int WebViewUrl = 2131755023;
        }
    }
}
