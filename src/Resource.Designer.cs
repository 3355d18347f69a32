#pragma warning disable 1591

namespace WELTADOR.Valrovel.Apps.Droid {
	
	
	/// <summary>
	///  Fallback Resource class. This will be replaced by the real Resource class during compile.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource {

		static Resource() {
			Android.Runtime.ResourceIdManager.UpdateIdValues();
		}

		public static void UpdateIdValues() {
			global::Auth0.SDK.Resource.Drawable.monoandroidsplash = 2130837520;
			global::Auth0.SDK.Resource.String.library_name = 2130968576;
			global::Auth0.SDK.Resource.Style.Mono_Android_Theme_Splash = 2131034112;
		}
		
		public class Attribute {
			
			static Attribute() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public class Color {
			
			// aapt resource value: 0x7f060001
			public const int actionBarText = 2131099649;
			
			// aapt resource value: 0x7f060004
			public const int card_shadow = 2131099652;
			
			// aapt resource value: 0x7f060003
			public const int card_white = 2131099651;
			
			// aapt resource value: 0x7f060000
			public const int pressed_valrovel = 2131099648;
			
			// aapt resource value: 0x7f060002
			public const int second_grey = 2131099650;
			
			static Color() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int ab_background_textured_valrovel = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int ab_bottom_solid_valrovel = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int ab_solid_valrovel = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int ab_stacked_solid_valrovel = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int ab_texture_tile_valrovel = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int ab_transparent_valrovel = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int big_card = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int btn_cab_done_valrovel = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int btn_cab_done_default_valrovel = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int btn_cab_done_focused_valrovel = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int btn_cab_done_pressed_valrovel = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int cab_background_bottom_valrovel = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int cab_background_top_valrovel = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int ic_launcher = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int list_focused_valrovel = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int menu_dropdown_panel_valrovel = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int monoandroidsplash = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int pressed_background_valrovel = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int progress_bg_valrovel = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int progress_horizontal_valrovel = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int progress_primary_valrovel = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int progress_secondary_valrovel = 2130837525;
			
			// aapt resource value: 0x7f020016
			public const int selectable_background_valrovel = 2130837526;
			
			// aapt resource value: 0x7f020017
			public const int spinner_ab_default_valrovel = 2130837527;
			
			// aapt resource value: 0x7f020018
			public const int spinner_ab_disabled_valrovel = 2130837528;
			
			// aapt resource value: 0x7f020019
			public const int spinner_ab_focused_valrovel = 2130837529;
			
			// aapt resource value: 0x7f02001a
			public const int spinner_ab_pressed_valrovel = 2130837530;
			
			// aapt resource value: 0x7f02001b
			public const int spinner_background_ab_valrovel = 2130837531;
			
			// aapt resource value: 0x7f02001c
			public const int splash_logo = 2130837532;
			
			// aapt resource value: 0x7f02001d
			public const int splash_retina5 = 2130837533;
			
			// aapt resource value: 0x7f02001e
			public const int splashscreen = 2130837534;
			
			// aapt resource value: 0x7f02001f
			public const int tab_indicator_ab_valrovel = 2130837535;
			
			// aapt resource value: 0x7f020020
			public const int tab_selected_valrovel = 2130837536;
			
			// aapt resource value: 0x7f020021
			public const int tab_selected_focused_valrovel = 2130837537;
			
			// aapt resource value: 0x7f020022
			public const int tab_selected_pressed_valrovel = 2130837538;
			
			// aapt resource value: 0x7f020023
			public const int tab_unselected_valrovel = 2130837539;
			
			// aapt resource value: 0x7f020024
			public const int tab_unselected_focused_valrovel = 2130837540;
			
			// aapt resource value: 0x7f020025
			public const int tab_unselected_pressed_valrovel = 2130837541;
			
			static Drawable() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public class Id {
			
			// aapt resource value: 0x7f07002b
			public const int ButtonWindowsLiveLogin = 2131165227;
			
			// aapt resource value: 0x7f070000
			public const int DialogTitle = 2131165184;
			
			// aapt resource value: 0x7f070010
			public const int PageHeaderText = 2131165200;
			
			// aapt resource value: 0x7f070034
			public const int amountEditText = 2131165236;
			
			// aapt resource value: 0x7f070033
			public const int apps_fragment_list = 2131165235;
			
			// aapt resource value: 0x7f07000e
			public const int bedragEditText = 2131165198;
			
			// aapt resource value: 0x7f07000d
			public const int bedragTextView = 2131165197;
			
			// aapt resource value: 0x7f070035
			public const int btnFacebook = 2131165237;
			
			// aapt resource value: 0x7f070036
			public const int btnGoogle = 2131165238;
			
			// aapt resource value: 0x7f070037
			public const int btnLinkedIn = 2131165239;
			
			// aapt resource value: 0x7f070038
			public const int btnLogin = 2131165240;
			
			// aapt resource value: 0x7f070039
			public const int btnUpload = 2131165241;
			
			// aapt resource value: 0x7f07003a
			public const int btnWindowsLive = 2131165242;
			
			// aapt resource value: 0x7f07003b
			public const int btwTarief = 2131165243;
			
			// aapt resource value: 0x7f070027
			public const int buttonAddContact = 2131165223;
			
			// aapt resource value: 0x7f07002f
			public const int buttonBoekhoudLogin = 2131165231;
			
			// aapt resource value: 0x7f07001b
			public const int buttonContact = 2131165211;
			
			// aapt resource value: 0x7f070018
			public const int buttonDate = 2131165208;
			
			// aapt resource value: 0x7f070028
			public const int buttonFacebookLogin = 2131165224;
			
			// aapt resource value: 0x7f070029
			public const int buttonGoogleLogin = 2131165225;
			
			// aapt resource value: 0x7f07001e
			public const int buttonLabel = 2131165214;
			
			// aapt resource value: 0x7f07002a
			public const int buttonLinkedInLogin = 2131165226;
			
			// aapt resource value: 0x7f07000f
			public const int buttonSaveExpence = 2131165199;
			
			// aapt resource value: 0x7f070012
			public const int buttonSelectPicture = 2131165202;
			
			// aapt resource value: 0x7f070013
			public const int buttonTakePicture = 2131165203;
			
			// aapt resource value: 0x7f070021
			public const int buttonTaxRate = 2131165217;
			
			// aapt resource value: 0x7f07002e
			public const int checkBoxRememberMe = 2131165230;
			
			// aapt resource value: 0x7f07003c
			public const int chkOnthoud = 2131165244;
			
			// aapt resource value: 0x7f070007
			public const int cityValue = 2131165191;
			
			// aapt resource value: 0x7f070026
			public const int contactField = 2131165222;
			
			// aapt resource value: 0x7f070025
			public const int editTextAmount = 2131165221;
			
			// aapt resource value: 0x7f070023
			public const int editTextInvoiceId = 2131165219;
			
			// aapt resource value: 0x7f07002c
			public const int emailField = 2131165228;
			
			// aapt resource value: 0x7f07000c
			public const int factuurnrEditText = 2131165196;
			
			// aapt resource value: 0x7f07000b
			public const int factuurnrTextView = 2131165195;
			
			// aapt resource value: 0x7f070004
			public const int houseNumberAdditionValue = 2131165188;
			
			// aapt resource value: 0x7f070003
			public const int houseNumberValue = 2131165187;
			
			// aapt resource value: 0x7f070014
			public const int imageView = 2131165204;
			
			// aapt resource value: 0x7f070032
			public const int imageView1 = 2131165234;
			
			// aapt resource value: 0x7f07003d
			public const int invoiceNumberEditText = 2131165245;
			
			// aapt resource value: 0x7f07003e
			public const int item_header = 2131165246;
			
			// aapt resource value: 0x7f07003f
			public const int item_status = 2131165247;
			
			// aapt resource value: 0x7f070040
			public const int item_subtitle = 2131165248;
			
			// aapt resource value: 0x7f070024
			public const int labelAmount = 2131165220;
			
			// aapt resource value: 0x7f070019
			public const int labelContact = 2131165209;
			
			// aapt resource value: 0x7f07001a
			public const int labelContactValue = 2131165210;
			
			// aapt resource value: 0x7f070016
			public const int labelDate = 2131165206;
			
			// aapt resource value: 0x7f070017
			public const int labelDateValue = 2131165207;
			
			// aapt resource value: 0x7f070022
			public const int labelInvoiceId = 2131165218;
			
			// aapt resource value: 0x7f07001c
			public const int labelLabel = 2131165212;
			
			// aapt resource value: 0x7f07001d
			public const int labelLabelValue = 2131165213;
			
			// aapt resource value: 0x7f07001f
			public const int labelTaxRate = 2131165215;
			
			// aapt resource value: 0x7f070020
			public const int labelTaxRateValue = 2131165216;
			
			// aapt resource value: 0x7f070001
			public const int linearLayout1 = 2131165185;
			
			// aapt resource value: 0x7f070005
			public const int linearLayout2 = 2131165189;
			
			// aapt resource value: 0x7f070008
			public const int linearLayout3 = 2131165192;
			
			// aapt resource value: 0x7f07000a
			public const int listView = 2131165194;
			
			// aapt resource value: 0x7f07002d
			public const int passwordField = 2131165229;
			
			// aapt resource value: 0x7f070041
			public const int purchaseListView = 2131165249;
			
			// aapt resource value: 0x7f070042
			public const int searchCompanyButton = 2131165250;
			
			// aapt resource value: 0x7f070043
			public const int searchCompanyEditText = 2131165251;
			
			// aapt resource value: 0x7f070002
			public const int streetValue = 2131165186;
			
			// aapt resource value: 0x7f070044
			public const int subscriptionLabel = 2131165252;
			
			// aapt resource value: 0x7f070009
			public const int subscriptionTextView = 2131165193;
			
			// aapt resource value: 0x7f070030
			public const int textView1 = 2131165232;
			
			// aapt resource value: 0x7f070031
			public const int textView2 = 2131165233;
			
			// aapt resource value: 0x7f070011
			public const int textViewStap1 = 2131165201;
			
			// aapt resource value: 0x7f070015
			public const int textViewStap2 = 2131165205;
			
			// aapt resource value: 0x7f070045
			public const int txtEmail = 2131165253;
			
			// aapt resource value: 0x7f070046
			public const int txtPassword = 2131165254;
			
			// aapt resource value: 0x7f070006
			public const int zipCodeValue = 2131165190;
			
			static Id() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Layout {
			
			// aapt resource value: 0x7f030000
			public const int AddContactDialog = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int AddNewPurchase = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int AddPurchase = 2130903042;
			
			// aapt resource value: 0x7f030008
			public const int AddPurchaseActivity = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int AddPurchaseMenuItem = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int CompanyListActivity = 2130903050;
			
			// aapt resource value: 0x7f030003
			public const int ContactsListView = 2130903043;
			
			// aapt resource value: 0x7f03000b
			public const int Login = 2130903051;
			
			// aapt resource value: 0x7f030004
			public const int Main = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int MenuListView = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int splashscreen = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int SubscriptionListView = 2130903047;
			
			static Layout() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class String {
			
			// aapt resource value: 0x7f040006
			public const int icon_camera = 2130968582;
			
			// aapt resource value: 0x7f040001
			public const int icon_facebook = 2130968577;
			
			// aapt resource value: 0x7f040005
			public const int icon_file = 2130968581;
			
			// aapt resource value: 0x7f040002
			public const int icon_google = 2130968578;
			
			// aapt resource value: 0x7f040003
			public const int icon_linkedin = 2130968579;
			
			// aapt resource value: 0x7f040007
			public const int icon_plus = 2130968583;
			
			// aapt resource value: 0x7f040004
			public const int icon_windowslive = 2130968580;
			
			// aapt resource value: 0x7f040000
			public const int library_name = 2130968576;
			
			static String() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public class Style {
			
			// aapt resource value: 0x7f050002
			public const int ActionBar_Solid_Valrovel = 2131034114;
			
			// aapt resource value: 0x7f050003
			public const int ActionBar_Transparent_Valrovel = 2131034115;
			
			// aapt resource value: 0x7f050006
			public const int ActionBarTabStyle_Valrovel = 2131034118;
			
			// aapt resource value: 0x7f050009
			public const int ActionButton_CloseMode_Valrovel = 2131034121;
			
			// aapt resource value: 0x7f050005
			public const int DropDownListView_Valrovel = 2131034117;
			
			// aapt resource value: 0x7f050007
			public const int DropDownNav_Valrovel = 2131034119;
			
			// aapt resource value: 0x7f050000
			public const int Mono_Android_Theme_Splash = 2131034112;
			
			// aapt resource value: 0x7f05000a
			public const int MyTheme_ActionBar_TitleTextStyle = 2131034122;
			
			// aapt resource value: 0x7f050004
			public const int PopupMenu_Valrovel = 2131034116;
			
			// aapt resource value: 0x7f050008
			public const int ProgressBar_Valrovel = 2131034120;
			
			// aapt resource value: 0x7f050001
			public const int Theme_Valrovel = 2131034113;
			
			// aapt resource value: 0x7f05000b
			public const int Theme_Valrovel_Widget = 2131034123;
			
			// aapt resource value: 0x7f05000c
			public const int Theme_Splash = 2131034124;
			
			static Style() {
				Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
	}
}
#pragma warning restore 1591
