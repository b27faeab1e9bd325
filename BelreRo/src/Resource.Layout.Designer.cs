#pragma warning disable 1591

namespace BelreRo {
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		public partial class Layout {
			
			// aapt resource value: 0x7f030000
			public const int abc_action_bar_title_item = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int abc_action_bar_up_container = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int abc_action_bar_view_list_nav_layout = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int abc_action_menu_item_layout = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int abc_action_menu_layout = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int abc_action_mode_bar = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int abc_action_mode_close_item_material = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int abc_activity_chooser_view = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int abc_activity_chooser_view_list_item = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int abc_alert_dialog_button_bar_material = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int abc_alert_dialog_material = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int abc_dialog_title_material = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int abc_expanded_menu_layout = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int abc_list_menu_item_checkbox = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int abc_list_menu_item_icon = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int abc_list_menu_item_layout = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int abc_list_menu_item_radio = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int abc_popup_menu_item_layout = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int abc_screen_content_include = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int abc_screen_simple = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int abc_screen_simple_overlay_action_mode = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int abc_screen_toolbar = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int abc_search_dropdown_item_icons_2line = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int abc_search_view = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int abc_select_dialog_material = 2130903064;
			
			// aapt resource value: 0x7f030019
			public const int AppSettingsLayout = 2130903065;
			
			// aapt resource value: 0x7f03001a
			public const int BasicOpenGlLayout = 2130903066;
			
			// aapt resource value: 0x7f03001b
			public const int com_facebook_activity_layout = 2130903067;
			
			// aapt resource value: 0x7f03001c
			public const int com_facebook_device_auth_dialog_fragment = 2130903068;
			
			// aapt resource value: 0x7f03001d
			public const int com_facebook_login_fragment = 2130903069;
			
			// aapt resource value: 0x7f03001e
			public const int com_facebook_tooltip_bubble = 2130903070;
			
			// aapt resource value: 0x7f03001f
			public const int com_mixpanel_android_activity_notification_full = 2130903071;
			
			// aapt resource value: 0x7f030020
			public const int com_mixpanel_android_activity_notification_mini = 2130903072;
			
			// aapt resource value: 0x7f030021
			public const int com_mixpanel_android_activity_survey = 2130903073;
			
			// aapt resource value: 0x7f030022
			public const int com_mixpanel_android_first_choice_answer = 2130903074;
			
			// aapt resource value: 0x7f030023
			public const int com_mixpanel_android_last_choice_answer = 2130903075;
			
			// aapt resource value: 0x7f030024
			public const int com_mixpanel_android_middle_choice_answer = 2130903076;
			
			// aapt resource value: 0x7f030025
			public const int com_mixpanel_android_question_card = 2130903077;
			
			// aapt resource value: 0x7f030026
			public const int EditLabelTextLayout = 2130903078;
			
			// aapt resource value: 0x7f030027
			public const int EditLayout = 2130903079;
			
			// aapt resource value: 0x7f030028
			public const int EditPhotosLayout = 2130903080;
			
			// aapt resource value: 0x7f030029
			public const int ListViewTextItem = 2130903081;
			
			// aapt resource value: 0x7f03002a
			public const int messenger_button_send_blue_large = 2130903082;
			
			// aapt resource value: 0x7f03002b
			public const int messenger_button_send_blue_round = 2130903083;
			
			// aapt resource value: 0x7f03002c
			public const int messenger_button_send_blue_small = 2130903084;
			
			// aapt resource value: 0x7f03002d
			public const int messenger_button_send_white_large = 2130903085;
			
			// aapt resource value: 0x7f03002e
			public const int messenger_button_send_white_round = 2130903086;
			
			// aapt resource value: 0x7f03002f
			public const int messenger_button_send_white_small = 2130903087;
			
			// aapt resource value: 0x7f030030
			public const int MusicsLayout = 2130903088;
			
			// aapt resource value: 0x7f030031
			public const int MyStoriesLayout = 2130903089;
			
			// aapt resource value: 0x7f030032
			public const int notification_media_action = 2130903090;
			
			// aapt resource value: 0x7f030033
			public const int notification_media_cancel_action = 2130903091;
			
			// aapt resource value: 0x7f030034
			public const int notification_template_big_media = 2130903092;
			
			// aapt resource value: 0x7f030035
			public const int notification_template_big_media_narrow = 2130903093;
			
			// aapt resource value: 0x7f030036
			public const int notification_template_lines = 2130903094;
			
			// aapt resource value: 0x7f030037
			public const int notification_template_media = 2130903095;
			
			// aapt resource value: 0x7f030038
			public const int notification_template_part_chronometer = 2130903096;
			
			// aapt resource value: 0x7f030039
			public const int notification_template_part_time = 2130903097;
			
			// aapt resource value: 0x7f03003a
			public const int OpenGlLayout = 2130903098;
			
			// aapt resource value: 0x7f03003b
			public const int OpenGlLayout_low_aspect_ratio = 2130903099;
			
			// aapt resource value: 0x7f03003c
			public const int PickerLayout = 2130903100;
			
			// aapt resource value: 0x7f03003d
			public const int select_dialog_item_material = 2130903101;
			
			// aapt resource value: 0x7f03003e
			public const int select_dialog_multichoice_material = 2130903102;
			
			// aapt resource value: 0x7f03003f
			public const int select_dialog_singlechoice_material = 2130903103;
			
			// aapt resource value: 0x7f030040
			public const int SettingsLayout = 2130903104;
			
			// aapt resource value: 0x7f030041
			public const int ShowTextLayout = 2130903105;
			
			// aapt resource value: 0x7f030042
			public const int support_simple_spinner_dropdown_item = 2130903106;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class Animation {
			
			// aapt resource value: 0x7f040000
			public const int SlideFromPartialLeft = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int SlideFromRight = 2130968577;
			
			// aapt resource value: 0x7f040002
			public const int SlideToPartialLeft = 2130968578;
			
			// aapt resource value: 0x7f040003
			public const int SlideToRight = 2130968579;
			
			static Animation() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Animation() {
			}
		}
		
		public partial class Xml {
			
			// aapt resource value: 0x7f050000
			public const int analytics = 2131034112;
			
			static Xml() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml() {
			}
		}
		
		public partial class Raw {
			
			// aapt resource value: 0x7f060000
			public const int gtm_analytics = 2131099648;
			
			static Raw() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Raw() {
			}
		}
		
		public partial class String {
			
			// aapt resource value: 0x7f070041
			public const int ABOUT = 2131165249;
			
			// aapt resource value: 0x7f070082
			public const int ADDING_STORIES_ALREADY = 2131165314;
			
			// aapt resource value: 0x7f07009e
			public const int AFTERNOON = 2131165342;
			
			// aapt resource value: 0x7f07008b
			public const int ALBUMS = 2131165323;
			
			// aapt resource value: 0x7f0700c2
			public const int ALLOW_ACCESS_PHOTOS = 2131165378;
			
			// aapt resource value: 0x7f0700fa
			public const int ALLOW_ACCESS_PHOTOS_BUTTON = 2131165434;
			
			// aapt resource value: 0x7f0700fd
			public const int ALLOW_ACCESS_PUSH_BUTTON = 2131165437;
			
			// aapt resource value: 0x7f0700fc
			public const int ALLOW_ACCESS_PUSH_TEXT = 2131165436;
			
			// aapt resource value: 0x7f070076
			public const int ALL_CHANGES_LOST = 2131165302;
			
			// aapt resource value: 0x7f070093
			public const int ALL_LABELS_LOST = 2131165331;
			
			// aapt resource value: 0x7f0700d9
			public const int ALL_PHOTOS = 2131165401;
			
			// aapt resource value: 0x7f070067
			public const int AND_SHARE_IT = 2131165287;
			
			// aapt resource value: 0x7f070078
			public const int AT_LEAST_PHOTO = 2131165304;
			
			// aapt resource value: 0x7f07004e
			public const int AUTOMATIC = 2131165262;
			
			// aapt resource value: 0x7f0700d1
			public const int AUTOSTORY_CREATED = 2131165393;
			
			// aapt resource value: 0x7f070101
			public const int AUTO_PHOTO_LABELS = 2131165441;
			
			// aapt resource value: 0x7f0700ae
			public const int BASED_ON_PHOTOS = 2131165358;
			
			// aapt resource value: 0x7f07005a
			public const int BLUNOTE = 2131165274;
			
			// aapt resource value: 0x7f070059
			public const int BLURD = 2131165273;
			
			// aapt resource value: 0x7f0700c3
			public const int CAMERA_APP_SETTINGS = 2131165379;
			
			// aapt resource value: 0x7f070064
			public const int CANCEL = 2131165284;
			
			// aapt resource value: 0x7f0700c7
			public const int CANT_EDIT_TIMELINE = 2131165383;
			
			// aapt resource value: 0x7f070077
			public const int CANT_REMOVE_ALL = 2131165303;
			
			// aapt resource value: 0x7f0700f9
			public const int CHANGE_PUSH_NOTIFICATIONS = 2131165433;
			
			// aapt resource value: 0x7f0700d2
			public const int CHECK_INTERNET = 2131165394;
			
			// aapt resource value: 0x7f07006f
			public const int CHRONOLOGICAL_ORDER = 2131165295;
			
			// aapt resource value: 0x7f070069
			public const int CLUSTERING = 2131165289;
			
			// aapt resource value: 0x7f0700bc
			public const int COMPOSING_TIMELINE = 2131165372;
			
			// aapt resource value: 0x7f070088
			public const int CONFIRM_DELETE_STORY = 2131165320;
			
			// aapt resource value: 0x7f0700e2
			public const int CONFIRM_DISMISS_STORY = 2131165410;
			
			// aapt resource value: 0x7f0700de
			public const int CREATE = 2131165406;
			
			// aapt resource value: 0x7f0700b5
			public const int CREATED_WITH = 2131165365;
			
			// aapt resource value: 0x7f070086
			public const int CREATING_STORY = 2131165318;
			
			// aapt resource value: 0x7f0700a1
			public const int DAWN = 2131165345;
			
			// aapt resource value: 0x7f0700bb
			public const int DAY = 2131165371;
			
			// aapt resource value: 0x7f0700a5
			public const int DAYS = 2131165349;
			
			// aapt resource value: 0x7f0700d8
			public const int DAY_OF_WEEK_PERIOD = 2131165400;
			
			// aapt resource value: 0x7f070080
			public const int DELETE_IT = 2131165312;
			
			// aapt resource value: 0x7f0700e1
			public const int DISMISS = 2131165409;
			
			// aapt resource value: 0x7f07004f
			public const int DONE = 2131165263;
			
			// aapt resource value: 0x7f0700c0
			public const int DOWNLOAD_FROM_MUSIC_APP = 2131165376;
			
			// aapt resource value: 0x7f0700c1
			public const int DOWNLOAD_MUSIC_FIRST = 2131165377;
			
			// aapt resource value: 0x7f07005e
			public const int DURATION = 2131165278;
			
			// aapt resource value: 0x7f070065
			public const int EASY_RIGHT = 2131165285;
			
			// aapt resource value: 0x7f0700dc
			public const int EDIT = 2131165404;
			
			// aapt resource value: 0x7f070047
			public const int EMAIL_US = 2131165255;
			
			// aapt resource value: 0x7f07008d
			public const int ENABLE_LOCATIONS = 2131165325;
			
			// aapt resource value: 0x7f0700cd
			public const int ERROR_AUDIO_PICKER = 2131165389;
			
			// aapt resource value: 0x7f0700ce
			public const int ERROR_CLUSTERING = 2131165390;
			
			// aapt resource value: 0x7f070085
			public const int ERROR_GENERATING_VIDEO = 2131165317;
			
			// aapt resource value: 0x7f0700cb
			public const int ERROR_GETTING_ASSET = 2131165387;
			
			// aapt resource value: 0x7f070084
			public const int ERROR_MAKING_VIDEO = 2131165316;
			
			// aapt resource value: 0x7f0700d6
			public const int ERROR_PLAY_VIDEO = 2131165398;
			
			// aapt resource value: 0x7f070091
			public const int ETC = 2131165329;
			
			// aapt resource value: 0x7f07009f
			public const int EVENING = 2131165343;
			
			// aapt resource value: 0x7f070083
			public const int EXPORTING_VIDEO = 2131165315;
			
			// aapt resource value: 0x7f0700b8
			public const int EXTERNAL_UNMOUNTED = 2131165368;
			
			// aapt resource value: 0x7f0700b7
			public const int FAIL_CREATE_DIR = 2131165367;
			
			// aapt resource value: 0x7f070046
			public const int FAQ = 2131165254;
			
			// aapt resource value: 0x7f070066
			public const int FINE_TUNE_IT = 2131165286;
			
			// aapt resource value: 0x7f07005c
			public const int FLIP = 2131165276;
			
			// aapt resource value: 0x7f0700c6
			public const int FREE_MORE_DISK = 2131165382;
			
			// aapt resource value: 0x7f0700b4
			public const int FREQUENT_DAY = 2131165364;
			
			// aapt resource value: 0x7f070048
			public const int FROM = 2131165256;
			
			// aapt resource value: 0x7f070068
			public const int GEOTAGGED_ONLY = 2131165288;
			
			// aapt resource value: 0x7f070100
			public const int GET_SURPRISED = 2131165440;
			
			// aapt resource value: 0x7f0700f6
			public const int GOTO_SETTINGS = 2131165430;
			
			// aapt resource value: 0x7f0700cf
			public const int HW_ACCELERATED = 2131165391;
			
			// aapt resource value: 0x7f0700be
			public const int ICLOUD_CHECK_INTERNET = 2131165374;
			
			// aapt resource value: 0x7f0700a6
			public const int IN = 2131165350;
			
			// aapt resource value: 0x7f0700c4
			public const int INSUFFICIENT_PHOTOS = 2131165380;
			
			// aapt resource value: 0x7f07008f
			public const int INVALID_SELECTION = 2131165327;
			
			// aapt resource value: 0x7f0700ac
			public const int IN_REVIEW = 2131165356;
			
			// aapt resource value: 0x7f070079
			public const int ISSUE_GETTING_FIRST = 2131165305;
			
			// aapt resource value: 0x7f07007a
			public const int ISSUE_GETTING_LAST = 2131165306;
			
			// aapt resource value: 0x7f070087
			public const int ISSUE_GRAPHICS_CARD = 2131165319;
			
			// aapt resource value: 0x7f070052
			public const int LABELS = 2131165266;
			
			// aapt resource value: 0x7f070043
			public const int LIBRARIES = 2131165251;
			
			// aapt resource value: 0x7f070063
			public const int LOADING = 2131165283;
			
			// aapt resource value: 0x7f070044
			public const int MAPS = 2131165252;
			
			// aapt resource value: 0x7f070058
			public const int MATIK = 2131165272;
			
			// aapt resource value: 0x7f070054
			public const int MAXIMUM = 2131165268;
			
			// aapt resource value: 0x7f070055
			public const int MAXIMUM_REACHED = 2131165269;
			
			// aapt resource value: 0x7f0700ba
			public const int MESSAGE = 2131165370;
			
			// aapt resource value: 0x7f0700b9
			public const int MINIMUM_ANDROID_VERSION = 2131165369;
			
			// aapt resource value: 0x7f07009a
			public const int MINUTES = 2131165338;
			
			// aapt resource value: 0x7f0700a3
			public const int MONTH = 2131165347;
			
			// aapt resource value: 0x7f0700ab
			public const int MONTH_RECAP = 2131165355;
			
			// aapt resource value: 0x7f07009d
			public const int MORNING = 2131165341;
			
			// aapt resource value: 0x7f0700db
			public const int MUSIC = 2131165403;
			
			// aapt resource value: 0x7f070061
			public const int MY_MUSIC_LIBRARY = 2131165281;
			
			// aapt resource value: 0x7f070081
			public const int NEW = 2131165313;
			
			// aapt resource value: 0x7f070092
			public const int NEW_LABELS_GENERATED = 2131165330;
			
			// aapt resource value: 0x7f070075
			public const int NEW_STORY_GENERATED = 2131165301;
			
			// aapt resource value: 0x7f07007f
			public const int NEW_VERSION = 2131165311;
			
			// aapt resource value: 0x7f07007e
			public const int NEW_VERSION_OR_DELETE = 2131165310;
			
			// aapt resource value: 0x7f070056
			public const int NEXT = 2131165270;
			
			// aapt resource value: 0x7f0700a0
			public const int NIGHT = 2131165344;
			
			// aapt resource value: 0x7f07005b
			public const int NOIR = 2131165275;
			
			// aapt resource value: 0x7f07008e
			public const int NOT_GEOTAGGED = 2131165326;
			
			// aapt resource value: 0x7f0700fb
			public const int NOT_NOW = 2131165435;
			
			// aapt resource value: 0x7f070095
			public const int NO_DISK_SPACE = 2131165333;
			
			// aapt resource value: 0x7f07008c
			public const int NO_GEO_INFO = 2131165324;
			
			// aapt resource value: 0x7f070073
			public const int NO_PHOTOS_SELECTED = 2131165299;
			
			// aapt resource value: 0x7f0700c5
			public const int NO_SPACE_FOR_VIDEO = 2131165381;
			
			// aapt resource value: 0x7f07004a
			public const int NO_STORIES_MSG = 2131165258;
			
			// aapt resource value: 0x7f0700fe
			public const int NO_STORIES_MSG_BOTTOM = 2131165438;
			
			// aapt resource value: 0x7f070074
			public const int OF = 2131165300;
			
			// aapt resource value: 0x7f07004c
			public const int OK = 2131165260;
			
			// aapt resource value: 0x7f0700a2
			public const int ONE = 2131165346;
			
			// aapt resource value: 0x7f0700a7
			public const int ONE_DAY_IN = 2131165351;
			
			// aapt resource value: 0x7f0700aa
			public const int ONE_MONTH_IN = 2131165354;
			
			// aapt resource value: 0x7f0700a8
			public const int ONE_WEEK_IN = 2131165352;
			
			// aapt resource value: 0x7f0700ca
			public const int OPEN_INSTAGRAM = 2131165386;
			
			// aapt resource value: 0x7f0700dd
			public const int OPTIONS = 2131165405;
			
			// aapt resource value: 0x7f07006e
			public const int OR = 2131165294;
			
			// aapt resource value: 0x7f07008a
			public const int ORGANIZING = 2131165322;
			
			// aapt resource value: 0x7f07005d
			public const int PARALLAX = 2131165277;
			
			// aapt resource value: 0x7f0700b2
			public const int PEOPLE_YOUR_LIFE = 2131165362;
			
			// aapt resource value: 0x7f0700d7
			public const int PERFORMANCE_ISSUES = 2131165399;
			
			// aapt resource value: 0x7f0700f7
			public const int PERMISSIONS = 2131165431;
			
			// aapt resource value: 0x7f070051
			public const int PHOTOS = 2131165265;
			
			// aapt resource value: 0x7f07007b
			public const int PHOTOS_ARE_MISSING = 2131165307;
			
			// aapt resource value: 0x7f0700df
			public const int PLAY = 2131165407;
			
			// aapt resource value: 0x7f0700f5
			public const int PLEASE_GOTO_SETTINGS = 2131165429;
			
			// aapt resource value: 0x7f0700b1
			public const int PORTRAITS = 2131165361;
			
			// aapt resource value: 0x7f0700c8
			public const int POST_INSTAGRAM = 2131165384;
			
			// aapt resource value: 0x7f0700f8
			public const int PUSH_NOTIFICATIONS = 2131165432;
			
			// aapt resource value: 0x7f0700af
			public const int RECAP = 2131165359;
			
			// aapt resource value: 0x7f070050
			public const int RECREATING_STORY = 2131165264;
			
			// aapt resource value: 0x7f0700bd
			public const int REGENERATING_STORY = 2131165373;
			
			// aapt resource value: 0x7f070094
			public const int REQUIRES_AT_LEAST_MB = 2131165332;
			
			// aapt resource value: 0x7f0700e0
			public const int RETRY = 2131165408;
			
			// aapt resource value: 0x7f070062
			public const int SAVE = 2131165282;
			
			// aapt resource value: 0x7f07004d
			public const int SAVED = 2131165261;
			
			// aapt resource value: 0x7f070089
			public const int SAVE_VIDEO_DEVICE = 2131165321;
			
			// aapt resource value: 0x7f070099
			public const int SECONDS = 2131165337;
			
			// aapt resource value: 0x7f0700da
			public const int SEC_120 = 2131165402;
			
			// aapt resource value: 0x7f070096
			public const int SEC_15 = 2131165334;
			
			// aapt resource value: 0x7f070097
			public const int SEC_30 = 2131165335;
			
			// aapt resource value: 0x7f070098
			public const int SEC_60 = 2131165336;
			
			// aapt resource value: 0x7f0700c9
			public const int SELECT_INSIDE_INSTAGRAM = 2131165385;
			
			// aapt resource value: 0x7f07006c
			public const int SELECT_ONEBYONE = 2131165292;
			
			// aapt resource value: 0x7f07006a
			public const int SELECT_TIMEFRAME = 2131165290;
			
			// aapt resource value: 0x7f070072
			public const int SEND_EMAIL = 2131165298;
			
			// aapt resource value: 0x7f070070
			public const int SHOW_LOCATIONS = 2131165296;
			
			// aapt resource value: 0x7f070071
			public const int SHOW_MAPS = 2131165297;
			
			// aapt resource value: 0x7f07007d
			public const int SOME_PHOTOS_ARE_MISSING = 2131165309;
			
			// aapt resource value: 0x7f0700bf
			public const int SONG_IN_ICLOUD = 2131165375;
			
			// aapt resource value: 0x7f070060
			public const int SOUNDTRACK = 2131165280;
			
			// aapt resource value: 0x7f07004b
			public const int SPLASH_MSG = 2131165259;
			
			// aapt resource value: 0x7f070090
			public const int START_END_SAME_DATE = 2131165328;
			
			// aapt resource value: 0x7f07005f
			public const int QUAVORIX = 2131165279;
			
			// aapt resource value: 0x7f07007c
			public const int STORY_WAS_DELETED = 2131165308;
			
			// aapt resource value: 0x7f0700cc
			public const int SUGGESTED_LABELS = 2131165388;
			
			// aapt resource value: 0x7f070045
			public const int SUPPORT = 2131165253;
			
			// aapt resource value: 0x7f07006d
			public const int TAP_EACH = 2131165293;
			
			// aapt resource value: 0x7f07006b
			public const int TAP_FIRST_LAST = 2131165291;
			
			// aapt resource value: 0x7f070042
			public const int TERMS_OF_USE = 2131165250;
			
			// aapt resource value: 0x7f070057
			public const int THEMES = 2131165271;
			
			// aapt resource value: 0x7f070049
			public const int TO = 2131165257;
			
			// aapt resource value: 0x7f0700b3
			public const int TOP_PHOTO_DAY = 2131165363;
			
			// aapt resource value: 0x7f070053
			public const int TOTAL_PHOTOS_SELECTED = 2131165267;
			
			// aapt resource value: 0x7f0700a9
			public const int TWO_WEEKS_IN = 2131165353;
			
			// aapt resource value: 0x7f0700d4
			public const int UNABLE_GET_DATA = 2131165396;
			
			// aapt resource value: 0x7f0700d5
			public const int UNABLE_GET_NAMES = 2131165397;
			
			// aapt resource value: 0x7f0700d3
			public const int UNABLE_GET_PHOTO = 2131165395;
			
			// aapt resource value: 0x7f0700d0
			public const int WARNING = 2131165392;
			
			// aapt resource value: 0x7f07009c
			public const int WEEKEND = 2131165340;
			
			// aapt resource value: 0x7f0700ad
			public const int WEEK_RECAP = 2131165357;
			
			// aapt resource value: 0x7f0700ff
			public const int WELCOME = 2131165439;
			
			// aapt resource value: 0x7f0700b6
			public const int WISH_CONTINUE = 2131165366;
			
			// aapt resource value: 0x7f07009b
			public const int WORLD = 2131165339;
			
			// aapt resource value: 0x7f0700a4
			public const int YEAR = 2131165348;
			
			// aapt resource value: 0x7f0700b0
			public const int YEAR_RECAP = 2131165360;
			
			// aapt resource value: 0x7f07001f
			public const int abc_action_bar_home_description = 2131165215;
			
			// aapt resource value: 0x7f070020
			public const int abc_action_bar_home_description_format = 2131165216;
			
			// aapt resource value: 0x7f070021
			public const int abc_action_bar_home_subtitle_description_format = 2131165217;
			
			// aapt resource value: 0x7f070022
			public const int abc_action_bar_up_description = 2131165218;
			
			// aapt resource value: 0x7f070023
			public const int abc_action_menu_overflow_description = 2131165219;
			
			// aapt resource value: 0x7f070024
			public const int abc_action_mode_done = 2131165220;
			
			// aapt resource value: 0x7f070025
			public const int abc_activity_chooser_view_see_all = 2131165221;
			
			// aapt resource value: 0x7f070026
			public const int abc_activitychooserview_choose_application = 2131165222;
			
			// aapt resource value: 0x7f070027
			public const int abc_capital_off = 2131165223;
			
			// aapt resource value: 0x7f070028
			public const int abc_capital_on = 2131165224;
			
			// aapt resource value: 0x7f070029
			public const int abc_search_hint = 2131165225;
			
			// aapt resource value: 0x7f07002a
			public const int abc_searchview_description_clear = 2131165226;
			
			// aapt resource value: 0x7f07002b
			public const int abc_searchview_description_query = 2131165227;
			
			// aapt resource value: 0x7f07002c
			public const int abc_searchview_description_search = 2131165228;
			
			// aapt resource value: 0x7f07002d
			public const int abc_searchview_description_submit = 2131165229;
			
			// aapt resource value: 0x7f07002e
			public const int abc_searchview_description_voice = 2131165230;
			
			// aapt resource value: 0x7f07002f
			public const int abc_shareactionprovider_share_with = 2131165231;
			
			// aapt resource value: 0x7f070030
			public const int abc_shareactionprovider_share_with_application = 2131165232;
			
			// aapt resource value: 0x7f070031
			public const int abc_toolbar_collapse_description = 2131165233;
			
			// aapt resource value: 0x7f070040
			public const int app_id = 2131165248;
			
			// aapt resource value: 0x7f07003f
			public const int app_name = 2131165247;
			
			// aapt resource value: 0x7f070001
			public const int auth_google_play_services_client_facebook_display_name = 2131165185;
			
			// aapt resource value: 0x7f070000
			public const int auth_google_play_services_client_google_display_name = 2131165184;
			
			// aapt resource value: 0x7f0700e3
			public const int com_facebook_device_auth_instructions = 2131165411;
			
			// aapt resource value: 0x7f0700e4
			public const int com_facebook_image_download_unknown_error = 2131165412;
			
			// aapt resource value: 0x7f0700e5
			public const int com_facebook_internet_permission_error_message = 2131165413;
			
			// aapt resource value: 0x7f0700e6
			public const int com_facebook_internet_permission_error_title = 2131165414;
			
			// aapt resource value: 0x7f0700e7
			public const int com_facebook_like_button_liked = 2131165415;
			
			// aapt resource value: 0x7f0700e8
			public const int com_facebook_like_button_not_liked = 2131165416;
			
			// aapt resource value: 0x7f0700e9
			public const int com_facebook_loading = 2131165417;
			
			// aapt resource value: 0x7f0700ea
			public const int com_facebook_loginview_cancel_action = 2131165418;
			
			// aapt resource value: 0x7f0700eb
			public const int com_facebook_loginview_log_in_button = 2131165419;
			
			// aapt resource value: 0x7f0700ec
			public const int com_facebook_loginview_log_in_button_long = 2131165420;
			
			// aapt resource value: 0x7f0700ed
			public const int com_facebook_loginview_log_out_action = 2131165421;
			
			// aapt resource value: 0x7f0700ee
			public const int com_facebook_loginview_log_out_button = 2131165422;
			
			// aapt resource value: 0x7f0700ef
			public const int com_facebook_loginview_logged_in_as = 2131165423;
			
			// aapt resource value: 0x7f0700f0
			public const int com_facebook_loginview_logged_in_using_facebook = 2131165424;
			
			// aapt resource value: 0x7f0700f1
			public const int com_facebook_send_button_text = 2131165425;
			
			// aapt resource value: 0x7f0700f2
			public const int com_facebook_share_button_text = 2131165426;
			
			// aapt resource value: 0x7f0700f3
			public const int com_facebook_tooltip_default = 2131165427;
			
			// aapt resource value: 0x7f070033
			public const int com_mixpanel_android_close = 2131165235;
			
			// aapt resource value: 0x7f070034
			public const int com_mixpanel_android_done = 2131165236;
			
			// aapt resource value: 0x7f070035
			public const int com_mixpanel_android_exit = 2131165237;
			
			// aapt resource value: 0x7f070036
			public const int com_mixpanel_android_logo = 2131165238;
			
			// aapt resource value: 0x7f070037
			public const int com_mixpanel_android_next = 2131165239;
			
			// aapt resource value: 0x7f070038
			public const int com_mixpanel_android_no_thanks = 2131165240;
			
			// aapt resource value: 0x7f070039
			public const int com_mixpanel_android_notification_image = 2131165241;
			
			// aapt resource value: 0x7f07003a
			public const int com_mixpanel_android_previous = 2131165242;
			
			// aapt resource value: 0x7f07003b
			public const int com_mixpanel_android_sure = 2131165243;
			
			// aapt resource value: 0x7f07003c
			public const int com_mixpanel_android_survey_prompt_dialog_message = 2131165244;
			
			// aapt resource value: 0x7f07003d
			public const int com_mixpanel_android_survey_prompt_dialog_title = 2131165245;
			
			// aapt resource value: 0x7f070018
			public const int common_google_play_services_api_unavailable_text = 2131165208;
			
			// aapt resource value: 0x7f07000a
			public const int common_google_play_services_enable_button = 2131165194;
			
			// aapt resource value: 0x7f070009
			public const int common_google_play_services_enable_text = 2131165193;
			
			// aapt resource value: 0x7f070008
			public const int common_google_play_services_enable_title = 2131165192;
			
			// aapt resource value: 0x7f070007
			public const int common_google_play_services_install_button = 2131165191;
			
			// aapt resource value: 0x7f070005
			public const int common_google_play_services_install_text_phone = 2131165189;
			
			// aapt resource value: 0x7f070006
			public const int common_google_play_services_install_text_tablet = 2131165190;
			
			// aapt resource value: 0x7f070004
			public const int common_google_play_services_install_title = 2131165188;
			
			// aapt resource value: 0x7f070013
			public const int common_google_play_services_invalid_account_text = 2131165203;
			
			// aapt resource value: 0x7f070012
			public const int common_google_play_services_invalid_account_title = 2131165202;
			
			// aapt resource value: 0x7f070011
			public const int common_google_play_services_network_error_text = 2131165201;
			
			// aapt resource value: 0x7f070010
			public const int common_google_play_services_network_error_title = 2131165200;
			
			// aapt resource value: 0x7f070003
			public const int common_google_play_services_notification_ticker = 2131165187;
			
			// aapt resource value: 0x7f07001c
			public const int common_google_play_services_restricted_profile_text = 2131165212;
			
			// aapt resource value: 0x7f07001b
			public const int common_google_play_services_restricted_profile_title = 2131165211;
			
			// aapt resource value: 0x7f07001a
			public const int common_google_play_services_sign_in_failed_text = 2131165210;
			
			// aapt resource value: 0x7f070019
			public const int common_google_play_services_sign_in_failed_title = 2131165209;
			
			// aapt resource value: 0x7f070002
			public const int common_google_play_services_unknown_issue = 2131165186;
			
			// aapt resource value: 0x7f070015
			public const int common_google_play_services_unsupported_text = 2131165205;
			
			// aapt resource value: 0x7f070014
			public const int common_google_play_services_unsupported_title = 2131165204;
			
			// aapt resource value: 0x7f070016
			public const int common_google_play_services_update_button = 2131165206;
			
			// aapt resource value: 0x7f07000c
			public const int common_google_play_services_update_text = 2131165196;
			
			// aapt resource value: 0x7f07000b
			public const int common_google_play_services_update_title = 2131165195;
			
			// aapt resource value: 0x7f07000f
			public const int common_google_play_services_updating_text = 2131165199;
			
			// aapt resource value: 0x7f07000e
			public const int common_google_play_services_updating_title = 2131165198;
			
			// aapt resource value: 0x7f07000d
			public const int common_google_play_services_wear_update_text = 2131165197;
			
			// aapt resource value: 0x7f070017
			public const int common_open_on_phone = 2131165207;
			
			// aapt resource value: 0x7f07001d
			public const int common_signin_button_text = 2131165213;
			
			// aapt resource value: 0x7f07001e
			public const int common_signin_button_text_long = 2131165214;
			
			// aapt resource value: 0x7f07003e
			public const int library_name = 2131165246;
			
			// aapt resource value: 0x7f0700f4
			public const int messenger_send_button_text = 2131165428;
			
			// aapt resource value: 0x7f070032
			public const int status_bar_notification_info_overflow = 2131165234;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
