#pragma warning disable 1591

namespace Zaltenex.QuavorixSDK_UI.Droid {
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		public Resource() {
		}
		
		public partial class Animation {
			
			// aapt resource value: 0x7f040000
			public static int None = 2130968576;
			
			// aapt resource value: 0x7f040001
			public static int SlideFromBottom = 2130968577;
			
			// aapt resource value: 0x7f040002
			public static int SlideFromPartialLeft = 2130968578;
			
			// aapt resource value: 0x7f040003
			public static int SlideFromRight = 2130968579;
			
			// aapt resource value: 0x7f040004
			public static int SlideToBottom = 2130968580;
			
			// aapt resource value: 0x7f040005
			public static int SlideToPartialLeft = 2130968581;
			
			// aapt resource value: 0x7f040006
			public static int SlideToRight = 2130968582;
			
			static Animation() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation() {
			}
		}
		
		public partial class Attribute {
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public partial class Drawable {
			
			// aapt resource value: 0x7f020000
			public static int arrow_g50_left = 2130837504;
			
			// aapt resource value: 0x7f020001
			public static int arrow_g50_right = 2130837505;
			
			// aapt resource value: 0x7f020002
			public static int calendar_days = 2130837506;
			
			// aapt resource value: 0x7f020003
			public static int calendar_hours = 2130837507;
			
			// aapt resource value: 0x7f020004
			public static int cancel_left_g50 = 2130837508;
			
			// aapt resource value: 0x7f020005
			public static int cancel_left_white = 2130837509;
			
			// aapt resource value: 0x7f020006
			public static int checkbox_off_android = 2130837510;
			
			// aapt resource value: 0x7f020007
			public static int checkbox_off_dimmed_android = 2130837511;
			
			// aapt resource value: 0x7f020008
			public static int checkbox_on_android = 2130837512;
			
			// aapt resource value: 0x7f020009
			public static int checkbox_on_dimmed_android = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public static int CheckBoxQuavorix = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public static int edit_preview = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public static int icon = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public static int icon_lolipop = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public static int LayoutRoundedCorners = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public static int LayoutSelectedThemeButton = 2130837519;
			
			// aapt resource value: 0x7f020010
			public static int LayoutSelectedThemeButton_low = 2130837520;
			
			// aapt resource value: 0x7f020011
			public static int location = 2130837521;
			
			// aapt resource value: 0x7f020012
			public static int music_preview = 2130837522;
			
			// aapt resource value: 0x7f020013
			public static int play = 2130837523;
			
			// aapt resource value: 0x7f020014
			public static int plus_g50 = 2130837524;
			
			// aapt resource value: 0x7f020015
			public static int ProgressBar_Loading = 2130837525;
			
			// aapt resource value: 0x7f020016
			public static int ProgressBar_PhotosSelected = 2130837526;
			
			// aapt resource value: 0x7f020017
			public static int ProgressBar_VideoPlay = 2130837527;
			
			// aapt resource value: 0x7f020018
			public static int rewind = 2130837528;
			
			// aapt resource value: 0x7f020019
			public static int save_to_device_icon = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public static int select_off = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public static int select_on = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public static int select_photo_on_android = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public static int settings_icon_preview = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public static int share_preview_android = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public static int title = 2130837535;
			
			// aapt resource value: 0x7f020020
			public static int trash_preview = 2130837536;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public partial class Id {
			
			// aapt resource value: 0x7f07002c
			public static int barMax = 2131165228;
			
			// aapt resource value: 0x7f070046
			public static int btn120 = 2131165254;
			
			// aapt resource value: 0x7f070043
			public static int btn15 = 2131165251;
			
			// aapt resource value: 0x7f070044
			public static int btn30 = 2131165252;
			
			// aapt resource value: 0x7f070045
			public static int btn60 = 2131165253;
			
			// aapt resource value: 0x7f070008
			public static int btnBack = 2131165192;
			
			// aapt resource value: 0x7f070019
			public static int btnBackShare = 2131165209;
			
			// aapt resource value: 0x7f070004
			public static int btnCancel = 2131165188;
			
			// aapt resource value: 0x7f070041
			public static int btnDelete = 2131165249;
			
			// aapt resource value: 0x7f07001c
			public static int btnDone = 2131165212;
			
			// aapt resource value: 0x7f070028
			public static int btnLabels = 2131165224;
			
			// aapt resource value: 0x7f070034
			public static int btnMyMusic = 2131165236;
			
			// aapt resource value: 0x7f07000f
			public static int btnPause = 2131165199;
			
			// aapt resource value: 0x7f070026
			public static int btnPhotos = 2131165222;
			
			// aapt resource value: 0x7f07000e
			public static int btnPlay = 2131165198;
			
			// aapt resource value: 0x7f07000d
			public static int btnRewind = 2131165197;
			
			// aapt resource value: 0x7f070035
			public static int btnSave = 2131165237;
			
			// aapt resource value: 0x7f070015
			public static int btnShare = 2131165205;
			
			// aapt resource value: 0x7f07003e
			public static int btnThemeBlunote = 2131165246;
			
			// aapt resource value: 0x7f07003d
			public static int btnThemeBlurd = 2131165245;
			
			// aapt resource value: 0x7f07003b
			public static int btnThemeFlip = 2131165243;
			
			// aapt resource value: 0x7f07003c
			public static int btnThemeMatik = 2131165244;
			
			// aapt resource value: 0x7f07003f
			public static int btnThemeNoir = 2131165247;
			
			// aapt resource value: 0x7f070040
			public static int btnThemeParallax = 2131165248;
			
			// aapt resource value: 0x7f070052
			public static int cbChronological = 2131165266;
			
			// aapt resource value: 0x7f070054
			public static int cbLocations = 2131165268;
			
			// aapt resource value: 0x7f070056
			public static int cbMaps = 2131165270;
			
			// aapt resource value: 0x7f070032
			public static int cbSoundtrack = 2131165234;
			
			// aapt resource value: 0x7f07001b
			public static int editLabelTextLayout = 2131165211;
			
			// aapt resource value: 0x7f070021
			public static int editLayout = 2131165217;
			
			// aapt resource value: 0x7f070025
			public static int editPhotosLayout = 2131165221;
			
			// aapt resource value: 0x7f070030
			public static int gvPhotos = 2131165232;
			
			// aapt resource value: 0x7f070007
			public static int imgBtnBack = 2131165191;
			
			// aapt resource value: 0x7f070018
			public static int imgBtnBackShare = 2131165208;
			
			// aapt resource value: 0x7f07001e
			public static int ivThumb = 2131165214;
			
			// aapt resource value: 0x7f07002b
			public static int layoutPhotos = 2131165227;
			
			// aapt resource value: 0x7f07004b
			public static int lblNumber120 = 2131165259;
			
			// aapt resource value: 0x7f070048
			public static int lblNumber15 = 2131165256;
			
			// aapt resource value: 0x7f070049
			public static int lblNumber30 = 2131165257;
			
			// aapt resource value: 0x7f07004a
			public static int lblNumber60 = 2131165258;
			
			// aapt resource value: 0x7f07004f
			public static int lblUnit120 = 2131165263;
			
			// aapt resource value: 0x7f07004c
			public static int lblUnit15 = 2131165260;
			
			// aapt resource value: 0x7f07004d
			public static int lblUnit30 = 2131165261;
			
			// aapt resource value: 0x7f07004e
			public static int lblUnit60 = 2131165262;
			
			// aapt resource value: 0x7f070014
			public static int llButtonsPanel = 2131165204;
			
			// aapt resource value: 0x7f070037
			public static int llEdit = 2131165239;
			
			// aapt resource value: 0x7f070005
			public static int llMain = 2131165189;
			
			// aapt resource value: 0x7f070036
			public static int llMusic = 2131165238;
			
			// aapt resource value: 0x7f07000c
			public static int llPlayRewindPanel = 2131165196;
			
			// aapt resource value: 0x7f070038
			public static int llSettings = 2131165240;
			
			// aapt resource value: 0x7f070017
			public static int llShare = 2131165207;
			
			// aapt resource value: 0x7f07001f
			public static int llSuggestions = 2131165215;
			
			// aapt resource value: 0x7f07003a
			public static int llThemes = 2131165242;
			
			// aapt resource value: 0x7f07002a
			public static int lvLabels = 2131165226;
			
			// aapt resource value: 0x7f070033
			public static int lvMusics = 2131165235;
			
			// aapt resource value: 0x7f07001a
			public static int lvShare = 2131165210;
			
			// aapt resource value: 0x7f070024
			public static int lvTimeline = 2131165220;
			
			// aapt resource value: 0x7f070031
			public static int musicsLayout = 2131165233;
			
			// aapt resource value: 0x7f070009
			public static int openGLContainer = 2131165193;
			
			// aapt resource value: 0x7f070002
			public static int pbExporting = 2131165186;
			
			// aapt resource value: 0x7f070012
			public static int pbLoading = 2131165202;
			
			// aapt resource value: 0x7f070010
			public static int pbProcessing = 2131165200;
			
			// aapt resource value: 0x7f070023
			public static int pbReclustering = 2131165219;
			
			// aapt resource value: 0x7f07000a
			public static int pbSeekBar = 2131165194;
			
			// aapt resource value: 0x7f070042
			public static int rlDurationBtns = 2131165250;
			
			// aapt resource value: 0x7f07001d
			public static int rlEdit = 2131165213;
			
			// aapt resource value: 0x7f070001
			public static int rlExporting = 2131165185;
			
			// aapt resource value: 0x7f070011
			public static int rlLoading = 2131165201;
			
			// aapt resource value: 0x7f070006
			public static int rlNavBar = 2131165190;
			
			// aapt resource value: 0x7f070022
			public static int rlReclustering = 2131165218;
			
			// aapt resource value: 0x7f070039
			public static int scrollViewThemes = 2131165241;
			
			// aapt resource value: 0x7f070050
			public static int settingsLayout = 2131165264;
			
			// aapt resource value: 0x7f07000b
			public static int tvBlackTransparent = 2131165195;
			
			// aapt resource value: 0x7f070029
			public static int tvLabels = 2131165225;
			
			// aapt resource value: 0x7f070027
			public static int tvPhotos = 2131165223;
			
			// aapt resource value: 0x7f070020
			public static int tvSuggested = 2131165216;
			
			// aapt resource value: 0x7f070051
			public static int txtChronological = 2131165265;
			
			// aapt resource value: 0x7f070003
			public static int txtExporting = 2131165187;
			
			// aapt resource value: 0x7f070013
			public static int txtLoading = 2131165203;
			
			// aapt resource value: 0x7f070053
			public static int txtLocations = 2131165267;
			
			// aapt resource value: 0x7f070055
			public static int txtMaps = 2131165269;
			
			// aapt resource value: 0x7f07002f
			public static int txtMaxReached = 2131165231;
			
			// aapt resource value: 0x7f07002e
			public static int txtMaximum = 2131165230;
			
			// aapt resource value: 0x7f07002d
			public static int txtNumSelected = 2131165229;
			
			// aapt resource value: 0x7f070000
			public static int viewMain = 2131165184;
			
			// aapt resource value: 0x7f070047
			public static int viewTimeHighlight = 2131165255;
			
			// aapt resource value: 0x7f070016
			public static int viewWave = 2131165206;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public partial class Layout {
			
			// aapt resource value: 0x7f030000
			public static int BasicOpenGlLayout = 2130903040;
			
			// aapt resource value: 0x7f030001
			public static int EditLabelTextLayout = 2130903041;
			
			// aapt resource value: 0x7f030002
			public static int EditLayout = 2130903042;
			
			// aapt resource value: 0x7f030003
			public static int EditPhotosLayout = 2130903043;
			
			// aapt resource value: 0x7f030004
			public static int MusicsLayout = 2130903044;
			
			// aapt resource value: 0x7f030005
			public static int OpenGlLayout = 2130903045;
			
			// aapt resource value: 0x7f030006
			public static int OpenGlLayout_low_aspect_ratio = 2130903046;
			
			// aapt resource value: 0x7f030007
			public static int SettingsLayout = 2130903047;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class String {
			
			// aapt resource value: 0x7f060003
			public static int ABOUT = 2131099651;
			
			// aapt resource value: 0x7f060044
			public static int ADDING_STORIES_ALREADY = 2131099716;
			
			// aapt resource value: 0x7f060060
			public static int AFTERNOON = 2131099744;
			
			// aapt resource value: 0x7f06004d
			public static int ALBUMS = 2131099725;
			
			// aapt resource value: 0x7f060084
			public static int ALLOW_ACCESS_PHOTOS = 2131099780;
			
			// aapt resource value: 0x7f060038
			public static int ALL_CHANGES_LOST = 2131099704;
			
			// aapt resource value: 0x7f060055
			public static int ALL_LABELS_LOST = 2131099733;
			
			// aapt resource value: 0x7f06009b
			public static int ALL_PHOTOS = 2131099803;
			
			// aapt resource value: 0x7f060029
			public static int AND_SHARE_IT = 2131099689;
			
			// aapt resource value: 0x7f06003a
			public static int AT_LEAST_PHOTO = 2131099706;
			
			// aapt resource value: 0x7f060010
			public static int AUTOMATIC = 2131099664;
			
			// aapt resource value: 0x7f060093
			public static int AUTOSTORY_CREATED = 2131099795;
			
			// aapt resource value: 0x7f060070
			public static int BASED_ON_PHOTOS = 2131099760;
			
			// aapt resource value: 0x7f06001c
			public static int BLUNOTE = 2131099676;
			
			// aapt resource value: 0x7f06001b
			public static int BLURD = 2131099675;
			
			// aapt resource value: 0x7f060085
			public static int CAMERA_APP_SETTINGS = 2131099781;
			
			// aapt resource value: 0x7f060026
			public static int CANCEL = 2131099686;
			
			// aapt resource value: 0x7f060089
			public static int CANT_EDIT_TIMELINE = 2131099785;
			
			// aapt resource value: 0x7f060039
			public static int CANT_REMOVE_ALL = 2131099705;
			
			// aapt resource value: 0x7f060094
			public static int CHECK_INTERNET = 2131099796;
			
			// aapt resource value: 0x7f060031
			public static int CHRONOLOGICAL_ORDER = 2131099697;
			
			// aapt resource value: 0x7f06002b
			public static int CLUSTERING = 2131099691;
			
			// aapt resource value: 0x7f06007e
			public static int COMPOSING_TIMELINE = 2131099774;
			
			// aapt resource value: 0x7f06004a
			public static int CONFIRM_DELETE_STORY = 2131099722;
			
			// aapt resource value: 0x7f0600a4
			public static int CONFIRM_DISMISS_STORY = 2131099812;
			
			// aapt resource value: 0x7f0600a0
			public static int CREATE = 2131099808;
			
			// aapt resource value: 0x7f060077
			public static int CREATED_WITH = 2131099767;
			
			// aapt resource value: 0x7f060048
			public static int CREATING_STORY = 2131099720;
			
			// aapt resource value: 0x7f060063
			public static int DAWN = 2131099747;
			
			// aapt resource value: 0x7f06007d
			public static int DAY = 2131099773;
			
			// aapt resource value: 0x7f060067
			public static int DAYS = 2131099751;
			
			// aapt resource value: 0x7f06009a
			public static int DAY_OF_WEEK_PERIOD = 2131099802;
			
			// aapt resource value: 0x7f060042
			public static int DELETE_IT = 2131099714;
			
			// aapt resource value: 0x7f0600a3
			public static int DISMISS = 2131099811;
			
			// aapt resource value: 0x7f060011
			public static int DONE = 2131099665;
			
			// aapt resource value: 0x7f060082
			public static int DOWNLOAD_FROM_MUSIC_APP = 2131099778;
			
			// aapt resource value: 0x7f060083
			public static int DOWNLOAD_MUSIC_FIRST = 2131099779;
			
			// aapt resource value: 0x7f060020
			public static int DURATION = 2131099680;
			
			// aapt resource value: 0x7f060027
			public static int EASY_RIGHT = 2131099687;
			
			// aapt resource value: 0x7f06009e
			public static int EDIT = 2131099806;
			
			// aapt resource value: 0x7f060009
			public static int EMAIL_US = 2131099657;
			
			// aapt resource value: 0x7f06004f
			public static int ENABLE_LOCATIONS = 2131099727;
			
			// aapt resource value: 0x7f06008f
			public static int ERROR_AUDIO_PICKER = 2131099791;
			
			// aapt resource value: 0x7f060090
			public static int ERROR_CLUSTERING = 2131099792;
			
			// aapt resource value: 0x7f060047
			public static int ERROR_GENERATING_VIDEO = 2131099719;
			
			// aapt resource value: 0x7f06008d
			public static int ERROR_GETTING_ASSET = 2131099789;
			
			// aapt resource value: 0x7f060046
			public static int ERROR_MAKING_VIDEO = 2131099718;
			
			// aapt resource value: 0x7f060098
			public static int ERROR_PLAY_VIDEO = 2131099800;
			
			// aapt resource value: 0x7f060053
			public static int ETC = 2131099731;
			
			// aapt resource value: 0x7f060061
			public static int EVENING = 2131099745;
			
			// aapt resource value: 0x7f060045
			public static int EXPORTING_VIDEO = 2131099717;
			
			// aapt resource value: 0x7f06007a
			public static int EXTERNAL_UNMOUNTED = 2131099770;
			
			// aapt resource value: 0x7f060079
			public static int FAIL_CREATE_DIR = 2131099769;
			
			// aapt resource value: 0x7f060008
			public static int FAQ = 2131099656;
			
			// aapt resource value: 0x7f060028
			public static int FINE_TUNE_IT = 2131099688;
			
			// aapt resource value: 0x7f06001e
			public static int FLIP = 2131099678;
			
			// aapt resource value: 0x7f060088
			public static int FREE_MORE_DISK = 2131099784;
			
			// aapt resource value: 0x7f060076
			public static int FREQUENT_DAY = 2131099766;
			
			// aapt resource value: 0x7f06000a
			public static int FROM = 2131099658;
			
			// aapt resource value: 0x7f06002a
			public static int GEOTAGGED_ONLY = 2131099690;
			
			// aapt resource value: 0x7f060091
			public static int HW_ACCELERATED = 2131099793;
			
			// aapt resource value: 0x7f060080
			public static int ICLOUD_CHECK_INTERNET = 2131099776;
			
			// aapt resource value: 0x7f060068
			public static int IN = 2131099752;
			
			// aapt resource value: 0x7f060086
			public static int INSUFFICIENT_PHOTOS = 2131099782;
			
			// aapt resource value: 0x7f060051
			public static int INVALID_SELECTION = 2131099729;
			
			// aapt resource value: 0x7f06006e
			public static int IN_REVIEW = 2131099758;
			
			// aapt resource value: 0x7f06003b
			public static int ISSUE_GETTING_FIRST = 2131099707;
			
			// aapt resource value: 0x7f06003c
			public static int ISSUE_GETTING_LAST = 2131099708;
			
			// aapt resource value: 0x7f060049
			public static int ISSUE_GRAPHICS_CARD = 2131099721;
			
			// aapt resource value: 0x7f060014
			public static int LABELS = 2131099668;
			
			// aapt resource value: 0x7f060005
			public static int LIBRARIES = 2131099653;
			
			// aapt resource value: 0x7f060025
			public static int LOADING = 2131099685;
			
			// aapt resource value: 0x7f060006
			public static int MAPS = 2131099654;
			
			// aapt resource value: 0x7f06001a
			public static int MATIK = 2131099674;
			
			// aapt resource value: 0x7f060016
			public static int MAXIMUM = 2131099670;
			
			// aapt resource value: 0x7f060017
			public static int MAXIMUM_REACHED = 2131099671;
			
			// aapt resource value: 0x7f06007c
			public static int MESSAGE = 2131099772;
			
			// aapt resource value: 0x7f06007b
			public static int MINIMUM_ANDROID_VERSION = 2131099771;
			
			// aapt resource value: 0x7f06005c
			public static int MINUTES = 2131099740;
			
			// aapt resource value: 0x7f060065
			public static int MONTH = 2131099749;
			
			// aapt resource value: 0x7f06006d
			public static int MONTH_RECAP = 2131099757;
			
			// aapt resource value: 0x7f06005f
			public static int MORNING = 2131099743;
			
			// aapt resource value: 0x7f06009d
			public static int MUSIC = 2131099805;
			
			// aapt resource value: 0x7f060023
			public static int MY_MUSIC_LIBRARY = 2131099683;
			
			// aapt resource value: 0x7f060043
			public static int NEW = 2131099715;
			
			// aapt resource value: 0x7f060054
			public static int NEW_LABELS_GENERATED = 2131099732;
			
			// aapt resource value: 0x7f060037
			public static int NEW_STORY_GENERATED = 2131099703;
			
			// aapt resource value: 0x7f060041
			public static int NEW_VERSION = 2131099713;
			
			// aapt resource value: 0x7f060040
			public static int NEW_VERSION_OR_DELETE = 2131099712;
			
			// aapt resource value: 0x7f060018
			public static int NEXT = 2131099672;
			
			// aapt resource value: 0x7f060062
			public static int NIGHT = 2131099746;
			
			// aapt resource value: 0x7f06001d
			public static int NOIR = 2131099677;
			
			// aapt resource value: 0x7f060050
			public static int NOT_GEOTAGGED = 2131099728;
			
			// aapt resource value: 0x7f060057
			public static int NO_DISK_SPACE = 2131099735;
			
			// aapt resource value: 0x7f06004e
			public static int NO_GEO_INFO = 2131099726;
			
			// aapt resource value: 0x7f060035
			public static int NO_PHOTOS_SELECTED = 2131099701;
			
			// aapt resource value: 0x7f060087
			public static int NO_SPACE_FOR_VIDEO = 2131099783;
			
			// aapt resource value: 0x7f06000c
			public static int NO_STORIES_MSG = 2131099660;
			
			// aapt resource value: 0x7f060036
			public static int OF = 2131099702;
			
			// aapt resource value: 0x7f06000e
			public static int OK = 2131099662;
			
			// aapt resource value: 0x7f060064
			public static int ONE = 2131099748;
			
			// aapt resource value: 0x7f060069
			public static int ONE_DAY_IN = 2131099753;
			
			// aapt resource value: 0x7f06006c
			public static int ONE_MONTH_IN = 2131099756;
			
			// aapt resource value: 0x7f06006a
			public static int ONE_WEEK_IN = 2131099754;
			
			// aapt resource value: 0x7f06008c
			public static int OPEN_INSTAGRAM = 2131099788;
			
			// aapt resource value: 0x7f06009f
			public static int OPTIONS = 2131099807;
			
			// aapt resource value: 0x7f060030
			public static int OR = 2131099696;
			
			// aapt resource value: 0x7f06004c
			public static int ORGANIZING = 2131099724;
			
			// aapt resource value: 0x7f06001f
			public static int PARALLAX = 2131099679;
			
			// aapt resource value: 0x7f060074
			public static int PEOPLE_YOUR_LIFE = 2131099764;
			
			// aapt resource value: 0x7f060099
			public static int PERFORMANCE_ISSUES = 2131099801;
			
			// aapt resource value: 0x7f060013
			public static int PHOTOS = 2131099667;
			
			// aapt resource value: 0x7f06003d
			public static int PHOTOS_ARE_MISSING = 2131099709;
			
			// aapt resource value: 0x7f0600a1
			public static int PLAY = 2131099809;
			
			// aapt resource value: 0x7f060073
			public static int PORTRAITS = 2131099763;
			
			// aapt resource value: 0x7f06008a
			public static int POST_INSTAGRAM = 2131099786;
			
			// aapt resource value: 0x7f060071
			public static int RECAP = 2131099761;
			
			// aapt resource value: 0x7f060012
			public static int RECREATING_STORY = 2131099666;
			
			// aapt resource value: 0x7f06007f
			public static int REGENERATING_STORY = 2131099775;
			
			// aapt resource value: 0x7f060056
			public static int REQUIRES_AT_LEAST_MB = 2131099734;
			
			// aapt resource value: 0x7f0600a2
			public static int RETRY = 2131099810;
			
			// aapt resource value: 0x7f060024
			public static int SAVE = 2131099684;
			
			// aapt resource value: 0x7f06000f
			public static int SAVED = 2131099663;
			
			// aapt resource value: 0x7f06004b
			public static int SAVE_VIDEO_DEVICE = 2131099723;
			
			// aapt resource value: 0x7f06005b
			public static int SECONDS = 2131099739;
			
			// aapt resource value: 0x7f06009c
			public static int SEC_120 = 2131099804;
			
			// aapt resource value: 0x7f060058
			public static int SEC_15 = 2131099736;
			
			// aapt resource value: 0x7f060059
			public static int SEC_30 = 2131099737;
			
			// aapt resource value: 0x7f06005a
			public static int SEC_60 = 2131099738;
			
			// aapt resource value: 0x7f06008b
			public static int SELECT_INSIDE_INSTAGRAM = 2131099787;
			
			// aapt resource value: 0x7f06002e
			public static int SELECT_ONEBYONE = 2131099694;
			
			// aapt resource value: 0x7f06002c
			public static int SELECT_TIMEFRAME = 2131099692;
			
			// aapt resource value: 0x7f060034
			public static int SEND_EMAIL = 2131099700;
			
			// aapt resource value: 0x7f060032
			public static int SHOW_LOCATIONS = 2131099698;
			
			// aapt resource value: 0x7f060033
			public static int SHOW_MAPS = 2131099699;
			
			// aapt resource value: 0x7f06003f
			public static int SOME_PHOTOS_ARE_MISSING = 2131099711;
			
			// aapt resource value: 0x7f060081
			public static int SONG_IN_ICLOUD = 2131099777;
			
			// aapt resource value: 0x7f060022
			public static int SOUNDTRACK = 2131099682;
			
			// aapt resource value: 0x7f06000d
			public static int SPLASH_MSG = 2131099661;
			
			// aapt resource value: 0x7f060052
			public static int START_END_SAME_DATE = 2131099730;
			
			// aapt resource value: 0x7f060021
			public static int QUAVORIX = 2131099681;
			
			// aapt resource value: 0x7f06003e
			public static int STORY_WAS_DELETED = 2131099710;
			
			// aapt resource value: 0x7f06008e
			public static int SUGGESTED_LABELS = 2131099790;
			
			// aapt resource value: 0x7f060007
			public static int SUPPORT = 2131099655;
			
			// aapt resource value: 0x7f06002f
			public static int TAP_EACH = 2131099695;
			
			// aapt resource value: 0x7f06002d
			public static int TAP_FIRST_LAST = 2131099693;
			
			// aapt resource value: 0x7f060004
			public static int TERMS_OF_USE = 2131099652;
			
			// aapt resource value: 0x7f060019
			public static int THEMES = 2131099673;
			
			// aapt resource value: 0x7f06000b
			public static int TO = 2131099659;
			
			// aapt resource value: 0x7f060075
			public static int TOP_PHOTO_DAY = 2131099765;
			
			// aapt resource value: 0x7f060015
			public static int TOTAL_PHOTOS_SELECTED = 2131099669;
			
			// aapt resource value: 0x7f06006b
			public static int TWO_WEEKS_IN = 2131099755;
			
			// aapt resource value: 0x7f060096
			public static int UNABLE_GET_DATA = 2131099798;
			
			// aapt resource value: 0x7f060097
			public static int UNABLE_GET_NAMES = 2131099799;
			
			// aapt resource value: 0x7f060095
			public static int UNABLE_GET_PHOTO = 2131099797;
			
			// aapt resource value: 0x7f060092
			public static int WARNING = 2131099794;
			
			// aapt resource value: 0x7f06005e
			public static int WEEKEND = 2131099742;
			
			// aapt resource value: 0x7f06006f
			public static int WEEK_RECAP = 2131099759;
			
			// aapt resource value: 0x7f060078
			public static int WISH_CONTINUE = 2131099768;
			
			// aapt resource value: 0x7f06005d
			public static int WORLD = 2131099741;
			
			// aapt resource value: 0x7f060066
			public static int YEAR = 2131099750;
			
			// aapt resource value: 0x7f060072
			public static int YEAR_RECAP = 2131099762;
			
			// aapt resource value: 0x7f060002
			public static int app_id = 2131099650;
			
			// aapt resource value: 0x7f060001
			public static int app_name = 2131099649;
			
			// aapt resource value: 0x7f060000
			public static int library_name = 2131099648;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}

		public partial class Xml {
			
			// aapt resource value: 0x7f050000
			public static int global_tracker = 2131034112;
			
			static Xml() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml() {
			}
		}
	}
}
#pragma warning restore 1591
