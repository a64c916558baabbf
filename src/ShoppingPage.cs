/*
 * Runs an in-game shop page drawn with Unity's immediate-mode GUI, which spends the main actor's
 * money to raise the levels of its properties. Awake converts button and purchase-window positions
 * to device screen coordinates once. Start pauses the game and sizes the scrolling column of
 * category buttons. Update turns controller buttons and a single touch into flags and scroll
 * offsets, and OnGUI reads them while drawing. Four toggle flags pick which ShopItemInfo array
 * fills a list window. An upgrade click stores the item and its property data and sets
 * m_buyItemHudEnabled, which greys out the page and opens a modal purchase window. NowButtenID and
 * LastButtenID drive controller focus between the category buttons and the list rows.
 */
using System;
using UnityEngine;

[Serializable]
public class ShoppingPage : Page
{
    /// <summary>
    /// Shop list window area; x and width are used unscaled, while y and height are multiplied by
    /// the vertical screen size factor in OnShopList, OnUpgradeList and IsInShopListWindow.
    /// </summary>
    public Rect m_scrollRect;
    /// <summary>
    /// Scroll offset of the item list, written by GUI.BeginScrollView, touch drags and inertia in
    /// Update, and controller steps; DeactiveAllToggle puts it back to zero.
    /// </summary>
    public Vector2 m_scrollPos;
    /// <summary>
    /// Vertical space between list rows; row i starts at (row background height + gap) * i.
    /// </summary>
    public float m_scrollGap;
    /// <summary>
    /// The list background and title positions are in design units and are scaled at draw time,
    /// unlike the button positions that Awake converts in place.
    /// </summary>
    public Vector2 m_shopListBackgourndPosition;
    public Texture m_shopListBackground;
    public Vector2 m_shopTitlePosition;
    public Texture m_shopTitle;
    public NormalItemInfo m_normalItemInfo;
    public HudInfo m_katoUpgradeButtonInfo;
    /// <summary>
    /// The four toggle flags select the shown category; DeactiveAllToggle clears all of them before
    /// one is set, and the constructor starts with the Kato upgrade flag on.
    /// </summary>
    private bool m_katoUpgradeToggleFlag;
    public ShopItemInfo[] m_katoUpgradeListInfo;
    public HudInfo m_featsButtonInfo;
    private bool m_featsToggleFlag;
    public ShopItemInfo[] m_featsUpgradeListInfo;
    public HudInfo m_skillButtonInfo;
    private bool m_skillToggleFlag;
    public ShopItemInfo[] m_skillUpgradeListInfo;
    public HudInfo m_itemButtonInfo;
    private bool m_itemToggleFlag;
    public ShopItemInfo[] m_itemUpgradeListInfo;
    /// <summary>
    /// List that OnShopList shows when the item toggle is on; its rows are drawn by HuanPayItem,
    /// and a controller press on one of its rows sends CallHuanSDK.
    /// </summary>
    public ShopItemInfo[] m_huanPaySDK;
    /// <summary>
    /// Set when a payment page is opened from OnShop_Item and read through showMopay.
    /// </summary>
    public bool m_controlMopay;
    [NonSerialized]
    private static ShoppingPage m_instance;
    public GUIStyle m_mopayButtonStyle;
    public GUIStyle m_mopayLabelStyle;
    /// <summary>
    /// The mopay button and label arrays are indexed by the row index passed to OnShop_Item.
    /// </summary>
    public string[] m_mopayButtonInfo;
    public string[] m_mopayLabelInfo;
    /// <summary>
    /// The rect fields hold divisors of the screen size rather than pixels; for example, an x of 4
    /// on a 1280-pixel-wide screen places the control at 320.
    /// </summary>
    public Rect[] m_mopayButtonRect;
    public Rect[] m_mopayLabelRect;
    public Rect m_mopayBuyRect;
    public string m_mopayBuyInfo;
    /// <summary>
    /// Row index of the last button pressed in OnShop_Item, including 0 for the potion row; it is
    /// read by ReturnButtonID and zeroed by ResetButtonID.
    /// </summary>
    public int m_mopayButtonID;
    public string[] m_mopayDomainUrl;
    public string[] m_mopayUrl;
    /// <summary>
    /// Query parameters for each payment row, indexed by row index minus one because row 0 is the
    /// potion.
    /// </summary>
    public MopayURlInfo[] m_mopayUrlParameter;
    /// <summary>
    /// Filled from SystemInfo.deviceUniqueIdentifier in Start and used as the start of each payment
    /// request id.
    /// </summary>
    public string m_EquipmentID;
    [NonSerialized]
    public static int m_NowID;
    [NonSerialized]
    public static string shoppingId;
    /// <summary>
    /// Scroll offset, view rect and content rect for the category button column; Start builds both
    /// rects.
    /// </summary>
    public Vector2 scrollposition;
    public Rect scorll_Bigen;
    public Rect scorll_End;
    public HudInfo m_backButtonInfo;
    public HudInfo m_continueButtonInfo;
    public string m_nextPage;
    public BuyHudInfo m_buyItemHud;
    public LockedItemInfo m_lockedItem;
    /// <summary>
    /// Table from property bonus type to icon, searched in order by GetIcoByType.
    /// </summary>
    public ShopItemSmallIcoTexture[] m_smallIcoList;
    public HudInfo m_scoreBarInfo;
    /// <summary>
    /// Rebuilt from the actor's money every time the score bar is drawn.
    /// </summary>
    private String m_scoreStr;
    private int m_scoreNum;
    /// <summary>
    /// Result of the most recent PageToggle call; each category button handler overwrites it.
    /// </summary>
    private bool m_tempFlag;
    /// <summary>
    /// Shared row index for the loops in OnUpgradeList.
    /// </summary>
    private int i;
    private int j;
    /// <summary>
    /// Modal state: while true, page controls are disabled, touch scrolling stops and the purchase
    /// window is drawn.
    /// </summary>
    private bool m_buyItemHudEnabled;
    /// <summary>
    /// Item and property data captured when an upgrade is clicked; BuyItemWindow passes them to
    /// OnBuyItem.
    /// </summary>
    private ShopItemInfo m_currentItem;
    private ControllableActorPropertyData m_currentPropertyData;
    /// <summary>
    /// Cached main actor; GetActor fills it on first use.
    /// </summary>
    private ControllableActor m_mainActor;
    /// <summary>
    /// List chosen by OnShopList during the current GUI pass; ShopListWindow draws it, and it is
    /// compared by reference with m_huanPaySDK to pick the row renderer.
    /// </summary>
    private ShopItemInfo[] tempInfo;
    /// <summary>
    /// Holds the row index highlighted by the controller.
    /// </summary>
    private JoyStickSkillNumClass m_joyStickSkillNum;
    /// <summary>
    /// Allows controller row navigation; cleared when a controller press opens the purchase window,
    /// and set again when that window closes.
    /// </summary>
    private bool m_moveWhenBuy;
    /// <summary>
    /// Caps CallHuanSDK at one message between Update calls; OnGUI can run several times per frame,
    /// and Update resets this counter to zero.
    /// </summary>
    private int tempNum;
    /// <summary>
    /// Touch inertia state: release velocity in pixels per second, time of release, last drag
    /// delta, and the fade time in seconds.
    /// </summary>
    private float scrollVelocity;
    private float timeTouchPhaseEnded;
    private float previousDelta;
    private float inertiaDuration;
    /// <summary>
    /// Flags set from controller buttons in Update and read during the next GUI pass.
    /// </summary>
    private bool m_joyStickDown;
    private bool m_joyStickBuyListBack;
    private bool m_joyStickBuy;
    private bool m_JoyStickShopPageBack;
    private bool m_joyStickShopPageNext;
    /// <summary>
    /// Focused control for controller navigation; LastButtenID remembers the category to go back to
    /// when focus leaves the list (Right).
    /// </summary>
    private ECurrentButtenID NowButtenID;
    private ECurrentButtenID LastButtenID;
    /// <summary>
    /// Passed to DelayTime to space out repeated stick moves, with 0.2 seconds for category buttons
    /// and 0.4 seconds for list rows.
    /// </summary>
    public ButtenPressTime m_buttenPressTime;
    /// <summary>
    /// Defaults: the Kato upgrade category is selected first, controller row navigation is allowed,
    /// and inertia fades over 0.5 seconds.
    /// </summary>
    public ShoppingPage()
    {
        this.m_scrollPos = Vector2.zero;
        this.m_katoUpgradeToggleFlag = true;
        this.scrollposition = Vector2.zero;
        this.m_joyStickSkillNum = new JoyStickSkillNumClass();
        this.m_moveWhenBuy = true;
        this.inertiaDuration = 0.5f;


    }
    /// <summary>
    /// Returns null while SceneManager has no main actor; the cache stays empty, so the lookup is
    /// tried again on the next call, and OnGUI draws nothing until it succeeds.
    /// </summary>
    public virtual ControllableActor GetActor()
    {
        if (this.m_mainActor == null)
            this.m_mainActor = SceneManager.Singleton().GetMainActor();
        return this.m_mainActor;
    }
    /// <summary>
    /// Pairs with StopGame(true) in Start, so the game resumes when the page is disabled; the call
    /// is skipped when the SceneManager singleton check fails.
    /// </summary>
    public virtual void OnDisable()
    {
         if (SceneManager.Singleton())
              SceneManager.Singleton().StopGame(false);
    }
    public virtual bool showMopay() { return m_controlMopay; }
    public virtual void openMopay()
    {
        if (!m_controlMopay)
            m_controlMopay = true;
        
    }
    public virtual void closeMopay()
    {
        if (m_controlMopay)
            m_controlMopay = false;
        
    }
    public static ShoppingPage Singleton()
    {
        return m_instance;
    }
    public virtual int ReturnButtonID()
    {
        return m_mopayButtonID;
    }
    public virtual void ResetButtonID()
    {
        m_mopayButtonID = 0;
    }
    /// <summary>
    /// Returns the id made by the most recent payment request, shared by all instances.
    /// </summary>
    public virtual String ReturnShoppingID()
    {
        return shoppingId;
    }
    /// <summary>
    /// Converts every layout position in place, so a second Awake on the same object would convert
    /// them twice; later drawing uses these values without further scaling.
    /// </summary>
    public virtual void Awake()
    {
        NowButtenID = ECurrentButtenID.KatoUpgradeButton;
        // Only the first instance to wake becomes the singleton.
        if (m_instance == null)
        {
            m_instance = this;
        }
        this.m_katoUpgradeButtonInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(this.m_katoUpgradeButtonInfo.position);
        this.m_featsButtonInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(this.m_featsButtonInfo.position);
        this.m_skillButtonInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(this.m_skillButtonInfo.position);
        this.m_itemButtonInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(this.m_itemButtonInfo.position);
        this.m_backButtonInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(this.m_backButtonInfo.position);
        this.m_continueButtonInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(this.m_continueButtonInfo.position);
        this.m_scoreBarInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(this.m_scoreBarInfo.position);
        this.m_buyItemHud.position = UiManager.Singleton().ConvertToDeviceScreenPosition(this.m_buyItemHud.position);
        this.m_buyItemHud.icoPos = UiManager.Singleton().ConvertToDeviceScreenPosition(this.m_buyItemHud.icoPos);
        this.m_buyItemHud.namePos = UiManager.Singleton().ConvertToDeviceScreenPosition(this.m_buyItemHud.namePos);
        this.m_buyItemHud.level1TitlePos = UiManager.Singleton().ConvertToDeviceScreenPosition(this.m_buyItemHud.level1TitlePos);
        this.m_buyItemHud.level1TextPos = UiManager.Singleton().ConvertToDeviceScreenPosition(this.m_buyItemHud.level1TextPos);
        this.m_buyItemHud.level2TitlePos = UiManager.Singleton().ConvertToDeviceScreenPosition(this.m_buyItemHud.level2TitlePos);
        this.m_buyItemHud.level2TextPos = UiManager.Singleton().ConvertToDeviceScreenPosition(this.m_buyItemHud.level2TextPos);
        this.m_buyItemHud.introductionPos = UiManager.Singleton().ConvertToDeviceScreenPosition(this.m_buyItemHud.introductionPos);
        this.m_buyItemHud.backButtonPos = UiManager.Singleton().ConvertToDeviceScreenPosition(this.m_buyItemHud.backButtonPos);
        this.m_buyItemHud.upgradeButton.position = UiManager.Singleton().ConvertToDeviceScreenPosition(this.m_buyItemHud.upgradeButton.position);
        this.m_buyItemHud.upgradeButtonMoneyNotEnough.position = UiManager.Singleton().ConvertToDeviceScreenPosition(this.m_buyItemHud.upgradeButtonMoneyNotEnough.position);
        this.m_buyItemHud.moneyCastTextInfo.position = UiManager.Singleton().ConvertToDeviceScreenPosition(this.m_buyItemHud.moneyCastTextInfo.position);
        this.m_buyItemHud.smallIcoInfo1.icoStartPosition = UiManager.Singleton().ConvertToDeviceScreenPosition(this.m_buyItemHud.smallIcoInfo1.icoStartPosition);
        this.m_buyItemHud.smallIcoInfo1.texStartPos = UiManager.Singleton().ConvertToDeviceScreenPosition(this.m_buyItemHud.smallIcoInfo1.texStartPos);
        this.m_buyItemHud.smallIcoInfo2.icoStartPosition = UiManager.Singleton().ConvertToDeviceScreenPosition(this.m_buyItemHud.smallIcoInfo2.icoStartPosition);
        this.m_buyItemHud.smallIcoInfo2.texStartPos = UiManager.Singleton().ConvertToDeviceScreenPosition(this.m_buyItemHud.smallIcoInfo2.texStartPos);
    }
    /// <summary>
    /// Stores the device id, pauses the game, and builds the category column scroll rects from the
    /// Kato button's background texture size scaled by the screen factor.
    /// </summary>
    public override void Start()
    {
        m_EquipmentID = SystemInfo.deviceUniqueIdentifier;
        SceneManager.Singleton().StopGame(true);
        // View rect starts one button height above the feats button, at 1.101 button widths wide
        // and three button heights tall; for example, a 200x60 button, factor (1,1) and feats at
        // (100,300) give (100,240,220.2,180).
        scorll_Bigen = new Rect(this.m_featsButtonInfo.position.x, this.m_featsButtonInfo.position.y - this.m_customSkin.customStyles[this.m_katoUpgradeButtonInfo.customStyleIndex].normal.background.height * UiManager.Singleton().GetScreenSizeFactor().y,
                 this.m_customSkin.customStyles[this.m_katoUpgradeButtonInfo.customStyleIndex].normal.background.width * UiManager.Singleton().GetScreenSizeFactor().x * 1.101f, this.m_customSkin.customStyles[this.m_katoUpgradeButtonInfo.customStyleIndex].normal.background.height * UiManager.Singleton().GetScreenSizeFactor().y * 3);
        // Content rect is four button heights tall, so it can scroll one button height past the
        // three-button view; its y is offset by height/1.92, for example 60 / 1.92 = 31.25.
        scorll_End = new Rect(0, 0 + this.m_customSkin.customStyles[this.m_katoUpgradeButtonInfo.customStyleIndex].normal.background.height * UiManager.Singleton().GetScreenSizeFactor().y / 1.92f,
            this.m_customSkin.customStyles[this.m_katoUpgradeButtonInfo.customStyleIndex].normal.background.width * UiManager.Singleton().GetScreenSizeFactor().x,
            this.m_customSkin.customStyles[this.m_katoUpgradeButtonInfo.customStyleIndex].normal.background.height * UiManager.Singleton().GetScreenSizeFactor().y * 4);
       
        
    }
    /// <summary>
    /// Reads input once per frame: it latches controller buttons into flags for OnGUI, then drags
    /// the list with a single touch or keeps it moving after release.
    /// </summary>
    public virtual void Update()
    {
        // Releases the CallHuanSDK cap from the previous frame.
        if (tempNum >= 1)
        {
            tempNum = 0;
        }
        // While the purchase window is open, Back closes it and Fire1 buys; m_joyStickBuy is
        // overwritten every frame, so it is true only on the press frame.
        if (m_buyItemHudEnabled == true)
        {
            if (Input.GetButtonDown(EInputStringName.Back.ToString()))
                m_joyStickBuyListBack = true;
            m_joyStickBuy = Input.GetButtonDown(EInputStringName.Fire1.ToString());

        }
        // Back leaves the page only while the purchase window is closed, so one press never both
        // closes the window and leaves.
        if (Input.GetButtonDown(EInputStringName.Back.ToString()))
        {
            
            if (m_buyItemHudEnabled == false)
                m_JoyStickShopPageBack = true;
            
        }
        if (Input.GetButtonDown(EInputStringName.Next.ToString()))
        {
            if (m_buyItemHudEnabled == false)
                m_joyStickShopPageNext = true;
           
        }
        // True only on the frame Fire1 goes down, and only while no purchase window is open.
        if (Input.GetButtonDown(EInputStringName.Fire1.ToString()))
        {
            if(m_buyItemHudEnabled==false)
                m_joyStickDown = true;
        }
        else
        {
            m_joyStickDown = false;
        }

        // Opening the purchase window stops any list scroll momentum.
        if (m_buyItemHudEnabled == true)
        {
            previousDelta = 0f;
            scrollVelocity = 0f;
        }
        else if (Input.touchCount != 1)
        {
            if (scrollVelocity != 0.0f)
            {
                float t = (Time.time - timeTouchPhaseEnded) / inertiaDuration;
                float frameVelocity = Mathf.Lerp(scrollVelocity, 0, t);
                m_scrollPos.y += frameVelocity * Time.deltaTime;
                if (t >= inertiaDuration) scrollVelocity = 0;
            }
            return;
        }
        else
        {
            // Touch y is flipped with Screen.height - y because touch coordinates start at the
            // bottom, while GUI coordinates start at the top.
            Touch touch = Input.touches[0];
            // Touches outside the list, including on its scrollbars, stop momentum and do not
            // drag.
            if (IsInShopListWindow(new Vector2(touch.position.x, Screen.height - touch.position.y)) == false)
            {
                previousDelta = 0f;
                scrollVelocity = 0f;
                return;
            }

            // A new touch stops any leftover inertia.
            if (touch.phase == TouchPhase.Began)
            {
                previousDelta = 0f;
                scrollVelocity = 0f;
            }
            else if (touch.phase == TouchPhase.Stationary)
                previousDelta = 0f;
            else if (touch.phase == TouchPhase.Moved)
            {
                // The drag delta is added to the scroll offset directly, so moving the finger up
                // raises the offset and the content follows it.
                previousDelta = touch.deltaPosition.y;
                m_scrollPos.y += touch.deltaPosition.y;
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                // Momentum starts only if the final delta is at least 10 pixels; for example, 20
                // px over 0.016 s gives a velocity of 1250.
                if (Mathf.Abs(touch.deltaPosition.y) >= 10) scrollVelocity = Mathf.Round(touch.deltaPosition.y / touch.deltaTime);
                timeTouchPhaseEnded = Time.time;
            }
        }
    }

   
    /// <summary>
    /// Drawing order sets which controls the modal state covers: everything drawn before
    /// GUI.enabled is turned back on is disabled while the purchase window is open.
    /// </summary>
    public override void OnGUI()
    {
        // Nothing is drawn until the scene has a main actor.
        if (GetActor() == null)
            return;
        if (this.m_buyItemHudEnabled == true)
        {
            GUI.enabled = false;
        }
        base.OnBackground();
        this.OnShopListBackground();
        this.OnListButton();
        this.OnKatoUpgradeButton();
        this.OnFeatsButton();
        this.OnSkillButton();
        this.OnItemButton();
        // Controller focus handling runs only when IsTclPlatform returns true.
        if (this.IsTclPlatform()) { this.JoystickKatoUpgradeButton(); this.JoystickFeatsButton(); this.JoystickSkillButton(); this.JoystickItemButton(); }
        this.OnBackButton();
        this.OnContinueButton();
        this.OnShopList();
        this.OnScoreBar();
        if (this.m_buyItemHudEnabled == true)
        {
            GUI.enabled = true;
            // Window 1 sits at the purchase HUD position with the full screen size and is brought
            // to the front and focused on every pass, so it stays above list window 0.
            GUI.Window(1, new Rect(this.m_buyItemHud.position.x, this.m_buyItemHud.position.y, (float)Screen.width, (float)Screen.height), id => this.BuyItemWindow(), "");
            GUI.BringWindowToFront(1);
            GUI.FocusWindow(1);
        }
    }
    /// <summary>
    /// Window callback; the id is not used and the captured item and property data are drawn.
    /// </summary>
    public virtual void BuyItemWindow()
    {
        this.OnBuyItem(this.m_currentItem, this.m_currentPropertyData);
    }
    /// <summary>
    /// Draws the purchase window: current level stats for unlocked items, next level stats in
    /// green, a back button, and either a buy button or a not-enough-money label.
    /// </summary>
    public virtual void OnBuyItem(ShopItemInfo item, ControllableActorPropertyData propertyData)
    {
        GUI.BeginGroup(new Rect(0, 0, Screen.width, Screen.height));
        GUI.DrawTexture(new Rect(0f, 0f, (float)m_buyItemHud.background.width * UiManager.Singleton().GetScreenSizeFactor().x, (float)m_buyItemHud.background.height * UiManager.Singleton().GetScreenSizeFactor().y), m_buyItemHud.background);
        GUI.Label(new Rect(m_buyItemHud.icoPos.x, m_buyItemHud.icoPos.y, item.ico.width, item.ico.height), item.ico);
        // Levels are zero-based and shown one higher; for example, currentLevel 2 is shown as 3.
        if (propertyData.IsLocked() == false)
        {
            PageText(m_normalItemInfo.levelTitleInfo, m_buyItemHud.level1TitlePos);
            PageText(m_normalItemInfo.levelTextInfo, (propertyData.currentLevel + 1).ToString(), m_buyItemHud.level1TextPos);
            ControllableActorPropertyAdditional[] levelAdditionalList = propertyData.levelList[propertyData.currentLevel].additionals;
            OnShowItemSmallIcoText(m_buyItemHud.smallIcoInfo1, levelAdditionalList);
        }
        else
        {
            // A locked item is given currentLevel -1, so the next-level lookups below read
            // levelList[0] and show level 1.
            propertyData.currentLevel = -1;
        }
        PageText(propertyData.nameInfo, m_buyItemHud.namePos);
        PageText(m_normalItemInfo.levelTitleInfo, m_buyItemHud.level2TitlePos);
        PageText(m_normalItemInfo.levelTextInfo, (propertyData.currentLevel + 2).ToString(), m_buyItemHud.level2TextPos);
        {
            ControllableActorPropertyAdditional[] levelAdditionalList = propertyData.levelList[propertyData.currentLevel + 1].additionals;
            OnShowItemSmallIco(m_buyItemHud.smallIcoInfo2, levelAdditionalList);
            GUI.color = Color.green;
            OnShowItemSmallIcoText(m_buyItemHud.smallIcoInfo2, levelAdditionalList);
            GUI.color = Color.white;
        }
        // Closing the window, by click or controller Back, turns controller row navigation back on
        // and clears the latched Back.
        if (this.PageButton(this.m_backButtonInfo, this.m_buyItemHud.backButtonPos) || m_joyStickBuyListBack == true)
        {
            this.m_buyItemHudEnabled = false;
            m_moveWhenBuy = true;
            m_joyStickBuyListBack = false;
        }
        PageText(propertyData.introductionInfo, m_buyItemHud.introductionPos);
        // Buying needs money at least equal to the next level's price; for example, 1000 money and
        // a price of 600 leave 400 and move currentLevel from 1 to 2.
        if (GetActor().GetMoney() >= propertyData.levelList[propertyData.currentLevel + 1].moneyNeed)
        {
            if (PageButton(m_buyItemHud.upgradeButton, new Rect(m_buyItemHud.upgradeButton.position.x, m_buyItemHud.upgradeButton.position.y, m_customSkin.customStyles[m_buyItemHud.upgradeButton.customStyleIndex].normal.background.width * UiManager.Singleton().GetScreenSizeFactor().x, m_customSkin.customStyles[m_buyItemHud.upgradeButton.customStyleIndex].normal.background.height * UiManager.Singleton().GetScreenSizeFactor().y)) || m_joyStickBuy==true)
            {

                m_moveWhenBuy = true;
                m_joyStickBuy = false;
                this.m_buyItemHudEnabled = false;
                // Money is spent through OnIncreaseMoney with a negative amount, before the level
                // goes up.
                this.GetActor().OnIncreaseMoney(-propertyData.levelList[propertyData.currentLevel + 1].moneyNeed);
                propertyData.currentLevel = propertyData.currentLevel + 1;
            }
        }
        else
        {
            GUI.Label(new Rect(m_buyItemHud.upgradeButtonMoneyNotEnough.position.x, this.m_buyItemHud.upgradeButtonMoneyNotEnough.position.y, m_customSkin.customStyles[m_buyItemHud.upgradeButtonMoneyNotEnough.customStyleIndex].normal.background.width * UiManager.Singleton().GetScreenSizeFactor().x, m_customSkin.customStyles[m_buyItemHud.upgradeButtonMoneyNotEnough.customStyleIndex].normal.background.height * UiManager.Singleton().GetScreenSizeFactor().y), m_buyItemHud.upgradeButtonMoneyNotEnough.text[(int)GameOptionsManager.Singleton().GetLanguage()], GetGUIStyle(m_buyItemHud.upgradeButtonMoneyNotEnough, m_customSkin));
        }
        // The price is shown only while a further level exists; after a purchase in this same
        // pass, it is checked against the new level.
        if (propertyData.currentLevel < propertyData.levelList.Length - 1)
        {
            this.PageText(this.m_buyItemHud.moneyCastTextInfo, propertyData.levelList[propertyData.currentLevel + 1].moneyNeed.ToString());
        }
        GUI.EndGroup();
    }
    /// <summary>
    /// Writes the money as nine zero-padded digits in groups of three, each group followed by a
    /// space; for example, 1234567 becomes "001 234 567 ". Amounts of 10^9 or more put several
    /// digits in the first place.
    /// </summary>
    public virtual void GenerateScoreString()
    {
        m_scoreNum = this.GetActor().GetMoney();
        int divisor = 100000000;
        this.m_scoreStr = string.Empty;
        for (int i = 1; i <= 9; i++)
        {
            m_scoreStr += (m_scoreNum / divisor).ToString();
            m_scoreNum = m_scoreNum % divisor;
            divisor /= 10;
            if (i % 3 == 0)
            {
                m_scoreStr += " ";
            }
        }
    }
    public virtual void OnScoreBar()
    {
        this.GenerateScoreString();
        Rect rect = GetRect(m_scoreBarInfo, m_customSkin);
        GUI.Label(rect, m_scoreStr, m_customSkin.customStyles[m_scoreBarInfo.customStyleIndex]);
    }
    /// <summary>
    /// Draws the list background and title at half alpha while the purchase window is open, then
    /// sets alpha to 1 rather than restoring the earlier value.
    /// </summary>
    public virtual void OnShopListBackground()
    {
		if(m_buyItemHudEnabled)
		{
			var c = GUI.color;
			c.a = 0.5f;
			GUI.color = c;
		}
		// background
        GUI.DrawTexture(new Rect(m_shopListBackgourndPosition.x * UiManager.Singleton().GetScreenSizeFactor().x,
                                 m_shopListBackgourndPosition.y * UiManager.Singleton().GetScreenSizeFactor().y,
                                 m_shopListBackground.width * UiManager.Singleton().GetScreenSizeFactor().x,
                                 m_shopListBackground.height * UiManager.Singleton().GetScreenSizeFactor().y), m_shopListBackground);
        GUI.DrawTexture(new Rect(m_shopTitlePosition.x * UiManager.Singleton().GetScreenSizeFactor().x,
                                 m_shopTitlePosition.y * UiManager.Singleton().GetScreenSizeFactor().y,
                                 m_shopTitle.width * UiManager.Singleton().GetScreenSizeFactor().x,
                                 m_shopTitle.height * UiManager.Singleton().GetScreenSizeFactor().y), m_shopTitle);
		{
			var c = GUI.color;
			c.a = 1;
			GUI.color = c;
		}
    }
    /// <summary>
    /// Window callback that draws the list chosen in OnShopList.
    /// </summary>
    public virtual void ShopListWindow()
    {
        OnUpgradeList(tempInfo);
    }
    /// <summary>
    /// Picks the list for the active toggle; Kato, feats and skill are checked in that order, and
    /// when the item toggle is on the last assignment leaves m_huanPaySDK as the list.
    /// </summary>
    public virtual void OnShopList()
    {
        GUI.skin = m_customSkin;
        tempInfo=null;
        if (this.m_katoUpgradeToggleFlag == true)
        {
            tempInfo = this.m_katoUpgradeListInfo;
        }
        else if (this.m_featsToggleFlag == true)
        {
            tempInfo = this.m_featsUpgradeListInfo;
        }
        else if (this.m_skillToggleFlag == true)
        {
            tempInfo = this.m_skillUpgradeListInfo;
        }
        if (this.m_itemToggleFlag == true)
        {
            tempInfo = this.m_itemUpgradeListInfo;
        }

        if (this.m_itemToggleFlag == true)
        {
            tempInfo = this.m_huanPaySDK;
        }

        // No list window is opened when no toggle is set.
        if (tempInfo != null)
        {
            // Window 0 is 500 pixels wider than the unscaled list width; it is focused here,
            // before OnGUI may focus purchase window 1.
            GUI.Window(0, new Rect(this.m_scrollRect.x, this.m_scrollRect.y * UiManager.Singleton().GetScreenSizeFactor().y, this.m_scrollRect.width+500, this.m_scrollRect.height * UiManager.Singleton().GetScreenSizeFactor().y), id => this.ShopListWindow(), "");
            GUI.FocusWindow(0);
        }

    }
    /// <summary>
    /// Tests a GUI-space point against the list window, excluding the vertical scrollbar strip on
    /// the right and the horizontal strip at the bottom; y uses the same vertical scaling as
    /// OnShopList, and the extra 500 width is not included.
    /// </summary>
    public virtual bool IsInShopListWindow(Vector2 pos)
    {
        bool inFlag = false;
        if (pos.x >= this.m_scrollRect.x)
        {
            if (pos.x <= this.m_scrollRect.x + this.m_scrollRect.width - this.m_customSkin.verticalScrollbar.fixedWidth)
            {
                if (pos.y >= this.m_scrollRect.y * UiManager.Singleton().GetScreenSizeFactor().y)
                {
                    if (pos.y <= this.m_scrollRect.y * UiManager.Singleton().GetScreenSizeFactor().y + this.m_scrollRect.height * UiManager.Singleton().GetScreenSizeFactor().y - this.m_customSkin.horizontalScrollbar.fixedHeight)
                    {
                        inFlag = true;
                    }
                }
            }
        }
        return inFlag;
    }
    /// <summary>
    /// Lays out rows inside a scroll view and, when the controller is in the list, highlights and
    /// handles the selected row.
    /// </summary>
    public virtual void OnUpgradeList(ShopItemInfo[] list)
    {
        GUI.skin = m_customSkin;
        // An empty list returns before BeginScrollView, so no unmatched EndScrollView is called.
        if (list.Length <= 0)
        {
            return;
        }
        // Content height is n row heights plus n-1 gaps; for example, 4 rows of 120 with a gap of
        // 10 give 510.
        m_scrollPos = GUI.BeginScrollView(new Rect(0, 0, this.m_scrollRect.width + 500, this.m_scrollRect.height * UiManager.Singleton().GetScreenSizeFactor().y), m_scrollPos,
                                          new Rect(0, 0,
                                                   this.m_normalItemInfo.background.width,
                                                   this.m_normalItemInfo.background.height * list.Length + this.m_scrollGap * (list.Length - 1)));
        float scrollSpace = 0;
        // Centers rows horizontally; for example, a scaled list width of 600 and a row width of
        // 400 give an offset of 100.
        scrollSpace = (this.m_scrollRect.width * UiManager.Singleton().GetScreenSizeFactor().x - this.m_normalItemInfo.background.width) / 2;

        // Reference comparison picks the payment row renderer only for the m_huanPaySDK list.
        if (tempInfo != m_huanPaySDK)
        {
            for (i = 0; i < list.Length; i++)
                this.OnShopItem(list[i], new Vector2(scrollSpace, (this.m_normalItemInfo.background.height + this.m_scrollGap) * i));
        }
        else
        {
            for (i = 0; i < list.Length; i++)
                this.HuanPayItem(list[i], new Vector2(scrollSpace, (this.m_normalItemInfo.background.height + this.m_scrollGap) * i));
        }
        if (NowButtenID == ECurrentButtenID.Right && m_moveWhenBuy == true)
        {
            for (i = GetJoyStickSkillNumAndPos(m_joyStickSkillNum, list); i < GetJoyStickSkillNumAndPos(m_joyStickSkillNum, list) + 1; i++)
            {
                this.OnJoyStickShopItem(list[i], new Vector2(scrollSpace, (this.m_normalItemInfo.background.height + this.m_scrollGap) * i));
            }
            // Moving the stick left returns focus to the category it came from and resets the
            // highlighted row to the top.
            if (GetInputJoystickNameNegative(EInputStringName.JoystickX.ToString(), 0))
            {
                NowButtenID = LastButtenID;
                m_joyStickSkillNum.m_JoyStickSkillNum = 0;
               
            }


        }
        GUI.EndScrollView();


    }
    /// <summary>
    /// Steps the highlighted row down on positive Y and up on negative Y, at most once per 0.4
    /// seconds, and returns the row clamped to the list bounds.
    /// </summary>
    public virtual int GetJoyStickSkillNumAndPos(JoyStickSkillNumClass num,ShopItemInfo[] length)
    {
        if (GetInputJoystickNamePositive(EInputStringName.JoystickY.ToString(), 0) && DelayTime(m_buttenPressTime, 0.4f))
        {
            num.m_JoyStickSkillNum++;
            // Scroll moves a quarter of the screen height per step using integer division, for
            // example 180 on a 720-pixel screen; it moves before the clamp, even at the last row.
            m_scrollPos.y += Screen.height / 4;
            if (num.m_JoyStickSkillNum > length.Length - 1)
            {
                num.m_JoyStickSkillNum = length.Length - 1;
                return num.m_JoyStickSkillNum;
            }
            else
            {
                return num.m_JoyStickSkillNum;

            }
        }
        else if (GetInputJoystickNameNegative(EInputStringName.JoystickY.ToString(), 0) && DelayTime(m_buttenPressTime, 0.4f))
        {
            num.m_JoyStickSkillNum--;
            m_scrollPos.y -= Screen.height / 4;
            // Stepping above the first row clamps to 0 and also scrolls the list back to the top.
            if (num.m_JoyStickSkillNum < 0)
            {
                num.m_JoyStickSkillNum = 0;
                m_scrollPos = new Vector2(0f, 0f);
                return num.m_JoyStickSkillNum;
            }
            else
            {
                return num.m_JoyStickSkillNum;

            }
        }
        else
        {
            return num.m_JoyStickSkillNum;

        }
    }
    /// <summary>
    /// Returns the first icon registered for the bonus type; if none exists, it logs an error and
    /// returns null.
    /// </summary>
    public virtual Texture GetIcoByType(EPropertyAdditionalType type)
    {
        for (int i = 0; i < m_smallIcoList.Length; i++)
        {
            if (m_smallIcoList[i].smallIcoType == type)
            {
                return m_smallIcoList[i].texture;
            }
        }
        Debug.LogError("No such small ico for upgrade group.");
        return null;
    }
    /// <summary>
    /// Draws a locked row with the lock icon, the property name and the lock level text; its
    /// upgrade button opens the purchase window, and the price shown is the first level's.
    /// </summary>
    public virtual void OnLockedItem(ShopItemInfo oriItem, ControllableActorPropertyData propertyData, Vector2 pos)
    {
        GUI.BeginGroup(new Rect(pos.x, pos.y, this.m_normalItemInfo.background.width, this.m_normalItemInfo.background.height));
        GUI.Label(new Rect(0, 0, this.m_normalItemInfo.background.width, this.m_normalItemInfo.background.height), m_normalItemInfo.background);
        GUI.Label(new Rect(m_normalItemInfo.icoPos.x, this.m_normalItemInfo.icoPos.y, this.m_lockedItem.ico.width, this.m_lockedItem.ico.height), this.m_lockedItem.ico);
        PageText(propertyData.nameInfo, m_normalItemInfo.namePos);
        PageText(m_lockedItem.levelTextInfo);
        // Locked items always show the price of level index 0.
        int nextLevel = 0;
        if (PageButton(m_lockedItem.upgradeButton))
        {
            m_buyItemHudEnabled = true;
            m_currentItem = oriItem;
            m_currentPropertyData = propertyData;
        }
        PageText(m_normalItemInfo.moneyCastTextInfo, propertyData.levelList[nextLevel].moneyNeed.ToString());
        GUI.EndGroup();
    }
    /// <summary>
    /// Draws a payment row with fixed "Buy Gold" text; it sets the property's currentLevel to 0 on
    /// every draw, and its button only writes a log message.
    /// </summary>
    public virtual void HuanPayItem(ShopItemInfo item, Vector2 pos)
    {
        ControllableActor actor = this.GetActor();
        ControllableActorPropertyData propertyData = actor.GetPropertyData(item.itemType, item.skillType);
        propertyData.currentLevel = 0;
        GUI.BeginGroup(new Rect(pos.x, pos.y, this.m_normalItemInfo.background.width, this.m_normalItemInfo.background.height));
        GUI.Label(new Rect(0, 0, this.m_normalItemInfo.background.width, this.m_normalItemInfo.background.height), m_normalItemInfo.background);
        GUI.Label(new Rect(m_normalItemInfo.icoPos.x, this.m_normalItemInfo.icoPos.y + 18, item.ico.width, item.ico.height), item.ico);
       

        PageText(m_normalItemInfo.currentPotInfo, "Buy Gold");                
        if (PageButton(m_normalItemInfo.upgradeButton))
        {
            Debug.Log("buyit");

        }
        PageText(m_normalItemInfo.moneyCastTextInfo);
        GUI.EndGroup();
    }
    /// <summary>
    /// Draws a row whose index picks its role: row 0 is a health potion bought with in-game money,
    /// and later rows open a payment page built from m_mopayUrlParameter[i - 1].
    /// </summary>
    public virtual void OnShop_Item(ShopItemInfo item, Vector2 pos, int i)
    {
        int ismissPotion = this.GetActor().GetHealthPot_ForItem();

        GUI.BeginGroup(new Rect(pos.x, pos.y, this.m_normalItemInfo.background.width, this.m_normalItemInfo.background.height));
        GUI.Label(new Rect(0, 0, this.m_normalItemInfo.background.width, this.m_normalItemInfo.background.height), m_normalItemInfo.background);
        GUI.Label(new Rect(m_normalItemInfo.icoPos.x, this.m_normalItemInfo.icoPos.y + 18, item.ico.width, item.ico.height), item.ico);
        // The potion count is shown only on the potion row.
        if (i == 0)//redPotion
        {
            PageText(m_normalItemInfo.currentPotInfo, ismissPotion.ToString());
        }

        if (GUI.Button(new Rect(Screen.width / m_mopayButtonRect[1].x, Screen.height / m_mopayButtonRect[1].y, Screen.width / m_mopayButtonRect[1].width, Screen.height / m_mopayButtonRect[1].height), m_mopayButtonInfo[i], m_mopayButtonStyle))
        {
            if (i == 0)
            {
                #region potion
                
                // A potion costs 800 money and is added only when the actor has at least that
                // much; the potion is added before the money is taken.
                if (this.GetActor().GetMoney() >= 800)
                {
                    this.GetActor().Add_HealthPot();
                    this.GetActor().OnIncreaseMoney(-800);
                }
                #endregion
            }
            else
            {
                #region mopay

                #region get myid
                // The request id comes from the device id followed by the current date and time
                // text, passed through formopay.Singleton().change; it is kept in the static
                // shoppingId.
                shoppingId = formopay.Singleton().change(m_EquipmentID + System.DateTime.Now.ToString());

                m_NowID++;
                #endregion
                // The new id is stored in this row's parameter entry before the query is built, so
                // the page receives it.
                m_mopayUrlParameter[i - 1].Myid =shoppingId;

                Debug.Log(m_mopayUrlParameter[i - 1].Myid + "   11122");
                // Query is built from the parameter entry's button id, country, request id,
                // product name and service name in that order.
                m_mopayUrl[i - 1] =
                    "http://www.shop.example/barbarian/mopay/mopay.asp?" +
                              "buttonid=" + m_mopayUrlParameter[i - 1].ButtonID +
                              "&country=" + m_mopayUrlParameter[i - 1].CountryID +
                              "&myid=" + m_mopayUrlParameter[i - 1].Myid +
                              "&productname=" + m_mopayUrlParameter[i - 1].Productname +
                              "&servicename=" + m_mopayUrlParameter[i - 1].Servicename;
                m_controlMopay = true;
                Application.OpenURL(m_mopayUrl[i - 1]);
  
                #endregion
            }
            // Records which row was pressed, for callers of ReturnButtonID.
            m_mopayButtonID = i;
        }
        GUI.Label(new Rect(Screen.width / m_mopayLabelRect[0].x, Screen.height / m_mopayLabelRect[0].y, Screen.width / m_mopayLabelRect[0].width, Screen.height / m_mopayLabelRect[0].height), m_mopayLabelInfo[i], m_mopayLabelStyle);
        GUI.Label(new Rect(Screen.width / m_mopayBuyRect.x, Screen.height / m_mopayBuyRect.y, Screen.width / m_mopayBuyRect.width, Screen.height / m_mopayBuyRect.height), m_mopayBuyInfo, m_mopayLabelStyle);

        GUI.EndGroup();
    }
    /// <summary>
    /// Draws the finger icon over the highlighted row; Fire1 on an item that is not at max level
    /// either sends CallHuanSDK (payment list, once per frame) or opens the purchase window and
    /// pauses row navigation.
    /// </summary>
    public virtual void OnJoyStickShopItem(ShopItemInfo item,Vector2 pos)
    {
        GUI.Label(new Rect(pos.x,pos.y,m_normalItemInfo.background.width,m_normalItemInfo.background.height), m_fingerIcon);
        ControllableActorPropertyData propertyData = GetActor().GetPropertyData(item.itemType,item.skillType);
        int nextLevel = 0;
        if (propertyData.currentLevel < propertyData.levelList.Length - 1)
        {
            nextLevel = propertyData.currentLevel + 1;
            if (m_joyStickDown == true)
            {
                if (tempInfo == m_huanPaySDK && tempNum < 1)
                {
                    gameObject.SendMessage("CallHuanSDK");
                    tempNum++;
                }
                else if (tempInfo != m_huanPaySDK)
                {
                    m_buyItemHudEnabled = true;
                    m_currentItem = item;
                    m_currentPropertyData = propertyData;
                    m_moveWhenBuy = false;

                }
            }
        }
         
    }
    /// <summary>
    /// Draws an unlocked row with its name, level, current level bonus icons and values, and, below
    /// max level, an upgrade button and the next price; locked properties are handed to
    /// OnLockedItem.
    /// </summary>
    public virtual void OnShopItem(ShopItemInfo item, Vector2 pos)
    {
        int nextLevel = 0;
        ControllableActor actor = this.GetActor();
        ControllableActorPropertyData propertyData = actor.GetPropertyData(item.itemType, item.skillType);
        if (propertyData.IsLocked())
        {
            OnLockedItem(item, propertyData, pos);
            return;
        }
        // The group is 500 pixels wider than the row background, matching the widened list window.
        GUI.BeginGroup(new Rect(pos.x, pos.y, this.m_normalItemInfo.background.width+500, this.m_normalItemInfo.background.height));
        GUI.Label(new Rect(0, 0, this.m_normalItemInfo.background.width, this.m_normalItemInfo.background.height), m_normalItemInfo.background);
        GUI.Label(new Rect(m_normalItemInfo.icoPos.x, this.m_normalItemInfo.icoPos.y, item.ico.width, item.ico.height), item.ico);
        
        PageText(propertyData.nameInfo, m_normalItemInfo.namePos);
        PageText(m_normalItemInfo.levelTitleInfo);
        // At max level the level text is drawn without a number argument.
        if (propertyData.currentLevel == propertyData.levelList.Length - 1)
        {
            PageText(m_normalItemInfo.levelTextInfo);
        }
        else
        {
            PageText(m_normalItemInfo.levelTextInfo, (propertyData.currentLevel + 1).ToString());
        }

        ControllableActorPropertyAdditional[] levelAdditionalList = propertyData.levelList[propertyData.currentLevel].additionals;
            OnShowItemSmallIco(m_normalItemInfo.smallIcoInfo, levelAdditionalList);
            OnShowItemSmallIcoText(m_normalItemInfo.smallIcoInfo, levelAdditionalList);

            if (propertyData.currentLevel < propertyData.levelList.Length - 1)
            {
                nextLevel = propertyData.currentLevel + 1;
                if (PageButton(m_normalItemInfo.upgradeButton))
                {
                    m_buyItemHudEnabled = true;
                    m_currentItem = item;
                    m_currentPropertyData = propertyData;
                }
                PageText(m_normalItemInfo.moneyCastTextInfo, propertyData.levelList[nextLevel].moneyNeed.ToString());
            }

        
        GUI.EndGroup();
    }

    /// <summary>
    /// Places bonus icon i at the start position plus i times the gap, at the texture's unscaled
    /// size.
    /// </summary>
    public virtual void OnShowItemSmallIco(ShopItemSmallIcoInfo smallIcoInfo, ControllableActorPropertyAdditional[] additionals)
    {
        Texture tex = null;
        for (int i = 0; i < additionals.Length; i++)
        {
            tex = this.GetIcoByType(additionals[i].additionalType);
            GUI.Label(new Rect(smallIcoInfo.icoStartPosition.x + i * smallIcoInfo.icoGap.x, smallIcoInfo.icoStartPosition.y + i * smallIcoInfo.icoGap.y, tex.width, tex.height), tex);
        }
    }
    /// <summary>
    /// Places bonus value i at the text start position plus i times the text gap.
    /// </summary>
    public virtual void OnShowItemSmallIcoText(ShopItemSmallIcoInfo smallIcoInfo, ControllableActorPropertyAdditional[] additionals)
    {
        for (int i = 0; i < additionals.Length; i++)
            PageText(smallIcoInfo.textInfo, additionals[i].value, new Vector2(smallIcoInfo.texStartPos.x + i * smallIcoInfo.texGap.x, smallIcoInfo.texStartPos.y + i * smallIcoInfo.texGap.y));
    }
    /// <summary>
    /// Clears every category flag and scrolls the list to the top, so a newly chosen category
    /// starts at its first row; callers set one flag right after.
    /// </summary>
    public virtual void DeactiveAllToggle()
    {
        this.m_scrollPos = Vector2.zero;
        this.m_katoUpgradeToggleFlag = false;
        this.m_featsToggleFlag = false;
        this.m_skillToggleFlag = false;
        this.m_itemToggleFlag = false;
    }
    /// <summary>
    /// Draws the four category toggles inside the scroll view that Start sized, so the column can
    /// scroll when it is taller than its view.
    /// </summary>
    public virtual void OnListButton()
    {
        GUI.skin = m_customSkin;


        scrollposition = GUI.BeginScrollView(scorll_Bigen, scrollposition, scorll_End);
        this.OnKatoUpgradeButton();
        this.OnFeatsButton();
        this.OnSkillButton();
        this.OnItemButton();
        
        GUI.EndScrollView();
    }
    /// <summary>
    /// While the Kato button has focus, stick input, at most once per 0.2 seconds, moves focus down
    /// to feats or right into the list; every pass also draws the focus label and forces this
    /// category on.
    /// </summary>
    public virtual void JoystickKatoUpgradeButton()
    {
        if (NowButtenID == ECurrentButtenID.KatoUpgradeButton)
        {
            if (DelayTime(m_buttenPressTime, 0.2f))
            {
                // Moving the stick left returns early, which skips the focus label and category
                // selection for that pass.
                if (GetInputJoystickNameNegative(EInputStringName.JoystickX.ToString(), 0) == true)
                {
                    return;
                }
                if (GetInputJoystickNamePositive(EInputStringName.JoystickY.ToString(), 0) == true)
                {
                    NowButtenID = ECurrentButtenID.FeatsButton;
                }
                else if (GetInputJoystickNamePositive(EInputStringName.JoystickX.ToString(), 0) == true)
                {
                    NowButtenID = ECurrentButtenID.Right;
                    LastButtenID = ECurrentButtenID.KatoUpgradeButton;

                }
                else if (GetInputJoystickNameNegative(EInputStringName.JoystickY.ToString(), 0) == true)
                {
                }

            }
            base.OptionsPageLabel(10, this.m_katoUpgradeButtonInfo);
            // Kato is the top button, so the column scrolls to 0; the other buttons scroll to half
            // their y, for example 150 for a button at 300.
            this.scrollposition = new Vector2(0, 0);
            this.DeactiveAllToggle();
            this.m_katoUpgradeToggleFlag = true;
        }
    }
    /// <summary>
    /// Acts only when the toggle reports on while its flag is off, so clicking the active category
    /// never switches it off.
    /// </summary>
    public virtual void OnKatoUpgradeButton()
    {
        
        m_tempFlag = this.PageToggle(m_katoUpgradeButtonInfo,
                                     new Rect(m_katoUpgradeButtonInfo.position.x,
                                              m_katoUpgradeButtonInfo.position.y,
                                              m_customSkin.customStyles[m_katoUpgradeButtonInfo.customStyleIndex].normal.background.width * UiManager.Singleton().GetScreenSizeFactor().x,
                                              m_customSkin.customStyles[m_katoUpgradeButtonInfo.customStyleIndex].normal.background.height * UiManager.Singleton().GetScreenSizeFactor().y),
                                     this.m_katoUpgradeToggleFlag);
        if (m_tempFlag == true && this.m_katoUpgradeToggleFlag == false)
        {
            
            this.DeactiveAllToggle();
            this.m_katoUpgradeToggleFlag = true;

        }
    }
    /// <summary>
    /// With focus on feats, stick down goes to skill, up goes to Kato, and right goes into the
    /// list, remembering feats as the way back.
    /// </summary>
    public virtual void JoystickFeatsButton()
    {
        if (NowButtenID == ECurrentButtenID.FeatsButton)
        {
            if (DelayTime(m_buttenPressTime, 0.2f))
            {
                if (GetInputJoystickNameNegative(EInputStringName.JoystickX.ToString(), 0) == true)
                {
                    return;
                }
                if (GetInputJoystickNamePositive(EInputStringName.JoystickY.ToString(), 0) == true)
                {
                    NowButtenID = ECurrentButtenID.SkillButton;
                }
                else if (GetInputJoystickNamePositive(EInputStringName.JoystickX.ToString(), 0) == true)
                {
                    NowButtenID = ECurrentButtenID.Right;
                    LastButtenID = ECurrentButtenID.FeatsButton;
                }
                else if (GetInputJoystickNameNegative(EInputStringName.JoystickY.ToString(), 0) == true)
                {
                    NowButtenID = ECurrentButtenID.KatoUpgradeButton;
                }

            }
            base.OptionsPageLabel(10, this.m_featsButtonInfo);
            this.scrollposition = new Vector2(0, this.m_featsButtonInfo.position.y - this.m_featsButtonInfo.position.y / 2);
            this.DeactiveAllToggle();
            this.m_featsToggleFlag = true;
        }
    }
    public virtual void OnFeatsButton()
    {
        m_tempFlag = this.PageToggle(m_featsButtonInfo,
                                     new Rect(m_featsButtonInfo.position.x,
                                              m_featsButtonInfo.position.y,
                                              m_customSkin.customStyles[m_featsButtonInfo.customStyleIndex].normal.background.width * UiManager.Singleton().GetScreenSizeFactor().x,
                                              m_customSkin.customStyles[m_featsButtonInfo.customStyleIndex].normal.background.height * UiManager.Singleton().GetScreenSizeFactor().y),
                                     this.m_featsToggleFlag);
        if (m_tempFlag == true && this.m_featsToggleFlag == false)
        {
            
            this.DeactiveAllToggle();
            this.m_featsToggleFlag = true;

        }
    }
    /// <summary>
    /// With focus on skill, stick down goes to item, up goes to feats, and right goes into the
    /// list, remembering skill as the way back.
    /// </summary>
    public virtual void JoystickSkillButton()
    {
        if (NowButtenID == ECurrentButtenID.SkillButton)
        {
            if (DelayTime(m_buttenPressTime, 0.2f))
            {
                if (GetInputJoystickNameNegative(EInputStringName.JoystickX.ToString(), 0) == true)
                {
                    return;
                }
                if (GetInputJoystickNamePositive(EInputStringName.JoystickY.ToString(), 0) == true)
                {
                    NowButtenID = ECurrentButtenID.ItemButton;
                }
                else if (GetInputJoystickNamePositive(EInputStringName.JoystickX.ToString(), 0) == true)
                {
                    NowButtenID = ECurrentButtenID.Right;
                    LastButtenID = ECurrentButtenID.SkillButton;
                }
                else if (GetInputJoystickNameNegative(EInputStringName.JoystickY.ToString(), 0) == true)
                {
                    NowButtenID = ECurrentButtenID.FeatsButton;
                }

            }
            base.OptionsPageLabel(10, this.m_skillButtonInfo);
            this.scrollposition = new Vector2(0, this.m_skillButtonInfo.position.y - this.m_skillButtonInfo.position.y / 2);
            this.DeactiveAllToggle();
            this.m_skillToggleFlag = true;
        }
    }
    public virtual void OnSkillButton()
    {
        m_tempFlag = this.PageToggle(m_skillButtonInfo,
                                     new Rect(m_skillButtonInfo.position.x,
                                              m_skillButtonInfo.position.y,
                                              m_customSkin.customStyles[m_skillButtonInfo.customStyleIndex].normal.background.width * UiManager.Singleton().GetScreenSizeFactor().x,
                                              m_customSkin.customStyles[m_skillButtonInfo.customStyleIndex].normal.background.height * UiManager.Singleton().GetScreenSizeFactor().y),
                                     this.m_skillToggleFlag);
        if (m_tempFlag == true && this.m_skillToggleFlag == false)
        {
           
            this.DeactiveAllToggle();
            this.m_skillToggleFlag = true;

        }
    }
    /// <summary>
    /// Item is the last button, so stick down does nothing; up goes to skill, and right goes into
    /// the list, remembering item as the way back.
    /// </summary>
    public virtual void JoystickItemButton()
    {
        if (NowButtenID == ECurrentButtenID.ItemButton)
        {
            if (DelayTime(m_buttenPressTime, 0.2f))
            {
                if (GetInputJoystickNameNegative(EInputStringName.JoystickX.ToString(), 0) == true)
                {
                    return;
                }
                if (GetInputJoystickNamePositive(EInputStringName.JoystickY.ToString(), 0) == true)
                {

                }
                else if (GetInputJoystickNamePositive(EInputStringName.JoystickX.ToString(), 0) == true)
                {
                    NowButtenID = ECurrentButtenID.Right;
                    LastButtenID = ECurrentButtenID.ItemButton;
                }
                else if (GetInputJoystickNameNegative(EInputStringName.JoystickY.ToString(), 0) == true)
                {
                    NowButtenID = ECurrentButtenID.SkillButton;
                }
                
            }
            base.OptionsPageLabel(10, this.m_itemButtonInfo);
            this.scrollposition = new Vector2(0, this.m_itemButtonInfo.position.y - this.m_itemButtonInfo.position.y / 2);
            this.DeactiveAllToggle();
            this.m_itemToggleFlag = true;
        }
    }
    public virtual void OnItemButton()
    {
        m_tempFlag = this.PageToggle(m_itemButtonInfo,
                                     new Rect(m_itemButtonInfo.position.x,
                                              m_itemButtonInfo.position.y,
                                              m_customSkin.customStyles[m_itemButtonInfo.customStyleIndex].normal.background.width * UiManager.Singleton().GetScreenSizeFactor().x,
                                              m_customSkin.customStyles[m_itemButtonInfo.customStyleIndex].normal.background.height * UiManager.Singleton().GetScreenSizeFactor().y),
                                     this.m_itemToggleFlag);
        if (m_tempFlag == true && this.m_itemToggleFlag == false)
        {
            
            this.DeactiveAllToggle();
            this.m_itemToggleFlag = true;

        }
    }
    /// <summary>
    /// On click or controller Back, disables the page, which resumes the game through OnDisable,
    /// saves the main actor's level, and switches to the Upgrade scene.
    /// </summary>
    public override void OnBackButton()
    {
        if (this.PageButton(m_backButtonInfo) || m_JoyStickShopPageBack==true)
        {
            SetEnabled(false);
            SceneManager.Singleton().Save(GameManager.Singleton().GetGameData(GameManager.Singleton().GetMainActorId()).m_level);
            SwitchLevelTrigger.SwitchLevel("Upgrade", string.Empty, true, 0, false);
        }
    }
    /// <summary>
    /// Same sequence as the back button, but it switches to the UpgradeChooseSkill scene.
    /// </summary>
    public virtual void OnContinueButton()
    {
        if (this.PageButton(m_continueButtonInfo) || m_joyStickShopPageNext==true)
        {
            SetEnabled(false);
            SceneManager.Singleton().Save(GameManager.Singleton().GetGameData(GameManager.Singleton().GetMainActorId()).m_level);
            SwitchLevelTrigger.SwitchLevel("UpgradeChooseSkill", string.Empty, true, 0, false);
        }
    }

}
