// The host's part: the game's one scene, built in code as the engine would load it (the scene file is not written).
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
	/// <summary>Builds the scene; "spin" is the same scene with its spin panel shown.</summary>
	public static void Build(string name)
	{
		BuildOfferWall();

		Add<Camera>("Main Camera", null);
		// With no parent, the background and the donkey sit outside the canvas as scene roots.
		SpriteRenderer background = Add<SpriteRenderer>("Background", null);
		background.sprite = Resources.Load("sprites/background", typeof(Sprite)) as Sprite;
		background.gameObject.AddComponent<BacgroundSize>();
		SpriteRenderer donkey = Add<SpriteRenderer>("Donkey", null);
		// donkey_0 is the sprite Main.SetDonkeyState loads for a donkSt of 0, which is the value a
		// new DataToSave holds.
		donkey.sprite = Resources.Load("sprites/donkey_0", typeof(Sprite)) as Sprite;

		Transform canvas = Obj("Canvas", null).transform;
		GameObject game = Obj("Game", null);
		Main main = game.AddComponent<Main>();
		Adverst ad = game.AddComponent<Adverst>();
		Ui_manager ui = game.AddComponent<Ui_manager>();
		tutorial tour = game.AddComponent<tutorial>();
		Spin spin = game.AddComponent<Spin>();
		SoundManager sound = game.AddComponent<SoundManager>();
		// playClick uses source and click directly, so both are set here; the clip is a new empty
		// AudioClip that is given only a name.
		sound.source = game.AddComponent<AudioSource>();
		sound.click = new AudioClip { name = "click" };
		game.AddComponent<ShowToast>();
		main.ad = ad;
		main.donkey = donkey;
		ad.ui = ui;
		ad.sound = sound;
		ad.toast = game.GetComponent<ShowToast>();
		ad.spinScr = spin;
		ad.gn = main;

		// Main calls GetComponent<ControllerCount>() on its own object in Start and DonkeyClick,
		// so the counter must sit on this same Game object; on any other object those calls would
		// get null and throw.
		game.AddComponent<ControllerCount>().countText = Label("Count", canvas, "");
		tour.elements = new GameObject[17];
		// Each slot gets its own image object under the canvas, so no entry of the tutorial's
		// arrays is left null.
		for (int i = 0; i < tour.elements.Length; i++) tour.elements[i] = Add<Image>("TourPart" + i, canvas).gameObject;
		tour.elementsText = new GameObject[10];
		for (int i = 0; i < tour.elementsText.Length; i++) tour.elementsText[i] = Label("TourLabel" + i, canvas, "label " + i).gameObject;
		tour.sprites = new GameObject[] { donkey.gameObject, background.gameObject };
		// This colour is dark grey, not white, and Host.Print marks any text, image or sprite
		// whose colour differs from white as (dimmed).
		tour.blackOutColor = new Color(0.2f, 0.2f, 0.2f, 1);
		// Each tutorial step is a hidden panel whose first child is a label named after the panel,
		// such as Tour0Text.
		tour.zeroTut = Panel("Tour0", canvas, "Welcome! Tap the donkey to bring the clicks down to 0");
		tour.firstTut = Panel("Tour1", canvas, "Every tap takes one click off");
		tour.secondTut = Panel("Tour2", canvas, "Offers take many clicks off at once");
		tour.thirdTut = Panel("Tour3", canvas, "Boost x2 doubles your taps");
		tour.fouthTut = Panel("Tour4", canvas, "Spin the wheel for more clicks");
		tour.fifthTut = Panel("Tour5", canvas, "At 0 clicks redeem a gift card");

		ui.blackIm = Obj("BlackImage", canvas, false);
		ui.settings = Panel("Settings", canvas, "Settings");
		ui.Faq = Panel("FAQ", canvas, "Tap the donkey until the count reaches 0");
		ui.BoostTm = Panel("BoostTimer", canvas, "0:59");
		ui.BoostButton = Obj("BoostButton", canvas);
		ui.DailyReward = Panel("DailyReward", canvas, "Daily reward");
		// The icon and the text are added after the panel's own message label, so they come after
		// it among the panel's children.
		Obj("DailyIcon", ui.DailyReward.transform);
		Label("DailyText", ui.DailyReward.transform, "");
		ui.ExitMenu = Panel("ExitMenu", canvas, "Do you want to exit?");
		ui.InternetCheck = Panel("InternetCheck", canvas, "No internet connection");
		ui.winCanvas = Obj("WinCanvas", canvas, false);
		ui.redeemUI = Obj("RedeemUI", canvas, false);
		ui.cards = new GameObject[4];
		for (int i = 0; i < ui.cards.Length; i++)
		{
			// Each card's name comes from the inline array by index, and CardsNumber records that
			// same index: 0 is Webmoney, 1 is Visa, 2 is Paypal and 3 is Skrill.
			ui.cards[i] = Add<Image>(new[] { "Webmoney", "Visa", "Paypal", "Skrill" }[i], ui.redeemUI.transform).gameObject;
			ui.cards[i].AddComponent<CardsNumber>().number = i;
		}
		ui.checkUi = Obj("Check", ui.redeemUI.transform, false);
		ui.emailText = Label("EmailText", ui.redeemUI.transform, "").gameObject;
		// The field object is named InputField, which is the name a typed "type InputField text"
		// line looks up. ui.InputText keeps the field's label object, not the InputField itself.
		ui.InputText = Field("InputField", "InputText", ui.redeemUI.transform).textComponent.gameObject;
		ui.offerCongr = Panel("OfferCongr", canvas, "");
		ui.winMessage = Panel("RewardMessage", canvas, "Your gift card is on its way");

		ui.spin = Obj("SpinPanel", canvas, false);
		ui.spin.AddComponent<Animator>();
		ui.spin.AddComponent<AnimScr>();
		Transform panel = ui.spin.transform;
		// Three hearts give the indexes 0 to 2, the range that DataToSave.hearts uses.
		spin.hearts = new GameObject[3];
		for (int i = 0; i < spin.hearts.Length; i++) spin.hearts[i] = Add<Image>("Heart" + i, panel).gameObject;
		spin.textTime = Label("TimeText", panel, "").gameObject;
		spin.winAlert = Obj("WinAlert", panel, false);
		Label("winMessage", spin.winAlert.transform, "");
		spin.internetAlert = Obj("InternetAlert", panel, false);
		spin.exitAlert = Obj("ExitAlert", panel, false);
		// RouletteContr reads the Animator on its own object every Update, so it is added to the
		// same Roulette object that Add<Animator> created. Its spin field lets it call
		// EndOfAnimation back.
		spin.roulette = Add<Animator>("Roulette", panel).gameObject;
		spin.roulette.AddComponent<RouletteContr>().spin = spin;

		// Any other name, such as the "main" that Host.Start loads, leaves the spin panel hidden.
		// The "spin" name also sets the Animator's show flag.
		if (name == "spin")
		{
			ui.spin.SetActive(true);
			ui.spin.GetComponent<Animator>().SetBool("show", true);
		}
	}

	/// <summary>The offer-wall SDK's canvas: loader, toast and its four screens.</summary>
	static void BuildOfferWall()
	{
		GameObject root = Obj("OfferWallSDK", null);
		SDKInit sdk = root.AddComponent<SDKInit>();
		// When RestClient.Awake runs, it stores this component as RestClient.Instance, and SDKInit
		// is handed this same component.
		sdk.restClient = root.AddComponent<RestClient>();
		root.AddComponent<ScreenController>();
		sdk.toastText = Label("Toast", root.transform, "");
		sdk.toastText.gameObject.SetActive(false);
		sdk.loadingPanel = Panel("Loading", root.transform, "Loading...");

		// The earn screen and the video screen take their names from ScreenController constants.
		// The other two screens use literal names, and MissingCoinzScreen's name is the string
		// Host.Report passes to ShowScreenOver.
		EarnCoinzScreen earn = OfferScreen<EarnCoinzScreen>(ScreenController.EARN_COINZ_VIEW, root);
		earn.offersVerticalScroll = Add<LoopVerticalScrollRect>("OffersList", earn.transform);
		earn.EarnCoinzTitleText = Label("EarnTitle", earn.transform, "");
		earn.MyCoinzBtnText = Label("MyCoinzText", earn.transform, "");
		earn.emptyPanel = Obj("OffersEmpty", earn.transform);
		earn.emptyText = Label("OffersEmptyText", earn.emptyPanel.transform, "");
		earn.offerWallBottomPanel = Obj("OfferWallBottom", earn.transform);
		earn.nonIncentBottomPanel = Obj("NonIncentBottom", earn.transform);

		UserInfoScreen info = OfferScreen<UserInfoScreen>("UserInfoScreen", root);
		info.userInfoVerticalScroll = Add<LoopVerticalScrollRect>("HistoryList", info.transform);
		info.titleCoinz = Label("YourTitle", info.transform, "");
		info.columnPanel = Obj("Columns", info.transform);
		info.columnCoinz = Label("ColumnCoinz", info.columnPanel.transform, "");
		info.emptyPanel = Obj("HistoryEmpty", info.transform);
		info.emptyText = Label("HistoryEmptyText", info.emptyPanel.transform, "");

		MissingCoinzScreen missing = OfferScreen<MissingCoinzScreen>("MissingCoinzScreen", root);
		missing.missingTitleText = Label("MissingTitle", missing.transform, "");
		missing.userInfoItemDescription = Label("MissingOffer", missing.transform, "");
		missing.emailInputField = Field("MissingEmail", "MissingEmailText", missing.transform);
		missing.descriptionInputField = Field("MissingDescription", "MissingDescriptionText", missing.transform);
		missing.galleryRawImages = new RawImage[3];
		for (int i = 0; i < 3; i++) missing.galleryRawImages[i] = Add<RawImage>("Screenshot" + i, missing.transform);
		missing.submitImage = Add<Image>("Submit", missing.transform);
		missing.activeSubmit = Color.white;
		// This colour is not white, so while the submit image holds it, Host.Print shows the image
		// as (dimmed).
		missing.disactiveSubmit = new Color(0.5f, 0.5f, 0.5f, 1);

		VideoScreen video = OfferScreen<VideoScreen>(ScreenController.VIDEO_SCREEN, root);
		video.mediaPlayer = Add<VideoTexturePlayer>("MediaPlayer", video.transform);
		video.rawImage = Obj("VideoImage", video.transform);
		video.bannerPanel = Obj("BannerPanel", video.transform);
		video.iconImage = Add<RawImage>("Icon", video.bannerPanel.transform);
		video.bannerImage = Add<RawImage>("Banner", video.bannerPanel.transform);
		video.iconText = Label("IconText", video.bannerPanel.transform, "");
		video.hiderImage = Obj("Hider", video.transform);
		video.closeBtn = Obj("Close", video.transform);
	}

	/// <summary>
	/// Every object this class builds is made here. A null parent makes the object a scene root,
	/// and active defaults to true.
	/// </summary>
	static GameObject Obj(string name, Transform parent, bool active = true)
	{
		GameObject g = new GameObject(name);
		g.transform.SetParent(parent);
		g.SetActive(active);
		return g;
	}

	static T Add<T>(string name, Transform parent) where T : Component, new()
	{
		return Obj(name, parent).AddComponent<T>();
	}

	static Text Label(string name, Transform parent, string text)
	{
		Text label = Add<Text>(name, parent);
		label.text = text;
		return label;
	}

	/// <summary>A hidden panel whose first child is its message.</summary>
	static GameObject Panel(string name, Transform parent, string text)
	{
		// Panels start inactive, and Host.Print skips an inactive object together with all of its
		// children.
		GameObject g = Obj(name, parent, false);
		Label(name + "Text", g.transform, text);
		return g;
	}

	static InputField Field(string name, string textName, Transform parent)
	{
		InputField field = Add<InputField>(name, parent);
		// The label is a child of the field and serves as its textComponent; Host.Type sets the
		// field's text, not the label's.
		field.textComponent = Label(textName, field.transform, "");
		return field;
	}

	static T OfferScreen<T>(string name, GameObject controller) where T : BaseScreen, new()
	{
		// Offer screens start hidden under the SDK root, and the BaseScreen constraint limits T to
		// screen components.
		return Obj(name, controller.transform, false).AddComponent<T>();
	}
}
