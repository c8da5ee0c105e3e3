/*
 * Runs the shop, the daily gift, the welcome bonus, sharing and ad display from one persistent
 * singleton. Awake takes the shop and gift widgets from shop_bridge, wires the gift button, and
 * creates the rewarded-video button under the first Canvas it finds. Start keeps the object across
 * scene loads and grants the one-time new-user bonus. Every reward path ends in set_money_unit,
 * which adds to Master.Stats.Gem, and in show_message, which spawns a popup_obj prefab under GUI.
 * Each frame, check_video_ads_beat records which ad provider is ready in last_video_status, and
 * show_video_ads later uses that stored choice.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using product = Stores.GoogleIn_App.product;
using Facebook.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class game_controller : MonoBehaviour {

	/// <summary>
	/// Awake overwrites these shop items with the objects held by shop_bridge, so inspector values
	/// are replaced at startup.
	/// </summary>
	[Header("--- SHOP & MONEY ---")]
	public GameObject item_free;
	public GameObject item_1_usd;
	public GameObject item_5_usd;
	public GameObject item_50_usd;

	[Header("--- GIFT ---")]
	public GameObject gift_btn;
	public GameObject gift_popup;
	/// <summary>
	/// The gift popup currently on screen; daily_bonus_user and the popup's close button destroy
	/// it.
	/// </summary>
	GameObject gift_popup_clone;

	[Header("--- UX ---")]
	public GameObject loading_popup;
	/// <summary>
	/// Set by show_loading_popup; hide_loading_popup destroys it and returns early while it is
	/// null.
	/// </summary>
	GameObject loading_popup_clone;
	public GameObject fade_anti_click_panel;
	GameObject fade_anti_click_panel_clone;

	[Header("--- MESSAGE ---")]
	public GameObject message_popup;

	//--------------------------------------EVENT DELEGATE
	public delegate void action_after_popup();

	//--------------------------------------VARIABLE STATIC
	public static int count_interstitial;
    /// <summary>
    /// Static, so it outlives this object; the first successful server-time response clears it, and
    /// later gift setups skip the request.
    /// </summary>
    static bool is_need_check_time_server = true;

	//--------------------------------------VARIABLE PUBLIC
	public Text test_general_txt;
	[Header("--- ADS ---")]
	public Button btn_video_prefab;
	[HideInInspector]
	public Button btn_video;
	public Text test_txt;

	public GameObject GUI;
	/// <summary>
	/// check counts readiness polls and check_video_success counts polls that found an ad; both
	/// feed only the debug print and test_txt.
	/// </summary>
	int check;
	int check_video_success;
	/// <summary>
	/// Seconds between ad readiness polls; video_check_time holds the Time.time of the last poll.
	/// </summary>
	float beat_time=2;
	float video_check_time;
	/// <summary>
	/// Set to false by init_btn_video_share, so the next check_video_ads_beat wires the new button
	/// exactly once.
	/// </summary>
	bool is_init_video_ads;
	/// <summary>
	/// Provider found by the latest poll; show_video_ads uses this stored value instead of polling
	/// again.
	/// </summary>
	VIDEO_STATUS last_video_status;
	public enum TYPE_VIDEO_REWARD{UNIT,LIFE};
	/// <summary>
	/// Written by show_video_ads and read by popup_bonus_video to choose the reward.
	/// </summary>
	TYPE_VIDEO_REWARD last_video_reward_type;
	enum VIDEO_STATUS{NOT_READY,ADMOB,UNITY_ADS};
	[HideInInspector]
	public GameObject play_popup_clone;
	[Header("--- GAME ---")]
	public Sprite diamond_img;
	public Sprite diamond_2_img;
	public Sprite diamond_3_img;
	public Sprite diamond_4_img;

	//--------------------------------------TEST
	public void test()
	{
		show_message("test message",false,null,string.Empty);
	}

	//--------------------------------------GET SET
	public static game_controller Instance { get; private set; }

	//--------------------------------------MONOBEHAVIOUR
	void Awake() {
		// Destroy takes effect at the end of the frame, so a duplicate still runs the rest of
		// Awake, and every write below goes through Instance, which is the first controller.
		if (Instance == null) {			
			Instance = this;
		} else if (Instance!=null) {
			Destroy (gameObject);
		}

		//--------------------------------------SHOP & MONEY
		Instance.item_free=shop_bridge.instance().item_free;
		Instance.item_1_usd=shop_bridge.instance().item_1_usd;
		Instance.item_5_usd=shop_bridge.instance().item_5_usd;
		Instance.item_50_usd=shop_bridge.instance().item_50_usd;

		//--------------------------------------GIFT
		Instance.gift_btn=shop_bridge.instance().gift_btn;
		Instance.init_gift();

		//--------------------------------------MESSAGE
		Instance.GUI = FindObjectOfType<Canvas> ().gameObject;
		Instance.init_btn_video_share();

		print("AWAKE " + FindObjectOfType<Canvas>().gameObject.name);
	}

    void Start()
    {
        // Keeps the controller and the ad components on its game object alive across scene loads.
        DontDestroyOnLoad(gameObject);

        string_localized.LANGUAGE_INIT();

        device.begin_async();
        ads_games.begin_async();

        // Runs on every start, but the PlayerPrefs flag inside makes it pay only once.
        bonus_new_user();
    }

	// Update is called once per frame
	void Update () {
		// Called every frame; check_video_ads_beat itself limits the real work to once per
		// beat_time.
		check_video_ads_beat();
	}

	void LateUpdate()
	{
	}

	//--------------------------------------METHOD PUBLIC
	public void quit () {
		analytics.UI("quit",string.Empty,string.Empty);
		Application.Quit ();
	}

	/// <summary>
	/// Finds the controller by the game object name "game_controller" instead of using Instance,
	/// and returns null when no object has that name.
	/// </summary>
	public static game_controller instance(){
		GameObject obj = GameObject.Find ("game_controller");
		return obj == null ? null : obj.GetComponent<game_controller> ();
	}

	//--------------------------------------SHOP
	public void shop(string analytic_refer){
		// Enables the parent of the free item, which shows the shop panel that holds the items.
		item_free.transform.parent.gameObject.SetActive(true);
		analytics.UI("shop",analytic_refer,string.Empty);
	}

	/// <summary>
	/// Refreshes the labels and purchase handlers of all four items; status and message are not
	/// read here.
	/// </summary>
	public void init_or_update_shop(bool status,string message = ""){
		//-------------FREE
		int price_unit=Mathf.RoundToInt(constants.BONUS_VIDEO*constants.RATE_USD_UNIT);
		helper.get_child(helper.get_child(item_free,"Value"),"ValueLabel").GetComponent<UILabel>().text = helper.format_thousand_space(price_unit);

		//-------------buy 5 diamond
		set_store_item(item_1_usd
			,constants.product_1_usd.amount_unit
			,constants.product_1_usd.localizedPriceString
			, delegate(){
				IAP.instance().cong_buy_1_usd();
			}
		);

		//-------------buy M diamond
		set_store_item(item_5_usd
			,constants.product_5_usd.amount_unit
			,constants.product_5_usd.localizedPriceString
			, delegate(){
				IAP.instance().cong_buy_5_usd();
			}
		);

		//-------------buy L diamond
		set_store_item(item_50_usd
			,constants.product_50_usd.amount_unit
			,constants.product_50_usd.localizedPriceString
			, delegate(){
				IAP.instance().cong_buy_50_usd();
			}
		);
	}

	delegate void buy_action();
	/// <summary>
	/// Writes the amount to Value/ValueLabel and the price to Price/PriceLabel, then rebinds
	/// Price/BG. Clearing onClick first keeps repeated refreshes from stacking purchase handlers.
	/// </summary>
	void set_store_item(GameObject store_item,int amount,string price_tag,buy_action ba){		
		helper.get_child(helper.get_child(store_item,"Value"),"ValueLabel").GetComponent<UILabel>().text=helper.format_thousand_space(amount);
		GameObject price_label=helper.get_child(helper.get_child(store_item,"Price"),"PriceLabel");
		GameObject price_bg=helper.get_child(helper.get_child(store_item,"Price"),"BG");
		price_label.GetComponent<UILabel>().text=price_tag;
		price_bg.GetComponent<UIButton>().onClick.Clear();
		price_bg.GetComponent<UIButton>().onClick.Add(new EventDelegate(() => {
			ba.Invoke();
		}));
	}

	/// <summary>
	/// Credits the purchased amount, then shows a thank-you popup whose extra image depends on
	/// which product id matched; an id that matches none of the three leaves the image null.
	/// </summary>
	public void buy_diamond_success(product product_data)
	{
		set_money_unit(product_data.amount_unit);
		// ToTitleCase uses the current thread's culture to capitalize the localized thanks.
		string message="+"+helper.format_thousand_space(product_data.amount_unit)+" diamonds.\n"+Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(string_localized.thank_you())+"!";
		Sprite more_img=null;
		if (product_data.id_store.Equals (constants.product_1_usd.id_store)) {
			more_img=diamond_2_img;
		}
		if (product_data.id_store.Equals (constants.product_5_usd.id_store)) {
			more_img=diamond_3_img;
		}
		if (product_data.id_store.Equals (constants.product_50_usd.id_store)) {
			more_img=diamond_4_img;
		}
		show_message(message,false,more_img,string.Empty);
		Master.Audio.PlaySound("snd_getReward",-1);
	}
		
	//--------------------------------------MONEY CONTROLLER
	public int get_money_unit(){
		return PlayerPrefs.GetInt ("Coins");
	}
	/// <summary>
	/// Adds to the stored amount rather than replacing it, so a negative argument lowers it.
	/// </summary>
	public void set_money_unit(int money_unit_add){
		Master.Stats.Gem += money_unit_add;
	}
	bool is_enough_money(int price_unit){
		return get_money_unit () >= price_unit;
	}

	//--------------------------------------GIFT
	void init_gift(){
		if(gift_btn==null) {return;}

		// Clearing first keeps a single click handler even if init_gift runs again.
		gift_btn.GetComponent<UIButton>().onClick.Clear();
		gift_btn.GetComponent<UIButton>().onClick.Add(new EventDelegate(() => {
			show_popup_gift();
			Master.Audio.PlaySound("snd_click",0.3f);
		}));

		gift_btn.SetActive (false);
		StartCoroutine(check_server_time ());
	}

	/// <summary>
	/// On the first run, waits one second and requests api/UTC_time. On success it clears the
	/// static flag, stores the date in daily_reward and reveals the gift button. On failure the
	/// button stays hidden and this method makes no retry. Later runs skip the request and reveal
	/// the button at once.
	/// </summary>
	IEnumerator check_server_time()
	{
        if (is_need_check_time_server) 
        {
            print("BEGIN CHECK SERVER TIME");
            yield return new WaitForSeconds(1);
            string url_more = "api/UTC_time";
            StartCoroutine(server_v1.request(url_more, new Dictionary<string, string>(), delegate (request_result rr)
            {
                if (rr.is_success)
                {
                    is_need_check_time_server = false;
                    date current_time_server = JsonUtility.FromJson<date>(rr.data);
                    // daily_reward judges gift availability against this server date, which is why
                    // the button is revealed only after it is set.
                    daily_reward.today_month_year_server = current_time_server.local();
                    if (gift_btn != null)
                    {
                        gift_btn.SetActive(true);
                        // Goes through instance(), the object named "game_controller", rather than
                        // this component.
                        instance().shake_gift_btn();
                    }
                }
                else
                {
                    print("LOAD TIME SERVER FAILURE " + rr.data);
                }
            }));
        }
        else
        {
            helper.LOG_EDITOR("no need check time server");
            if (gift_btn != null)
            {
                gift_btn.SetActive(true);
                instance().shake_gift_btn();
            }
        }
	}

	/// <summary>
	/// Shrinks the button to half size when today's gift has been taken; otherwise restores full
	/// size and adds effect_shake only if none is attached yet.
	/// </summary>
	void shake_gift_btn(){
		if(!daily_reward.is_available())
		{

			gift_btn.transform.localScale=new Vector3(0.5f,0.5f,1);
		}
		else
		{
			gift_btn.transform.localScale=Vector3.one;			
			if(gift_btn.GetComponent<effect_shake>()==null)
				gift_btn.AddComponent<effect_shake>();
		}
	}
	/// <summary>
	/// Builds a fresh popup clone and fills its children by name. Children whose names contain
	/// "item" are numbered in child order, so the first four become day 1 to day 4+; any further
	/// item gets a day label but no amount and no claim handler.
	/// </summary>
	void show_popup_gift(){
		//PopUp object
		gift_popup_clone=Instantiate(gift_popup, GUI.transform);
		gift_popup_clone.SetActive (true);
		// Zeroes sizeDelta and local position relative to the GUI canvas it was parented to.
		gift_popup_clone.GetComponent<RectTransform>().sizeDelta = new Vector2(0,0);
		gift_popup_clone.transform.localPosition=new Vector3(0,0,0);


		// i counts only item children, while x walks every child.
		int i = 0;
		for (int x = 0; x < gift_popup_clone.transform.childCount; x++) {						
			if(gift_popup_clone.transform.GetChild(x).name.Contains("item"))
			{
				GameObject get_btn=helper.get_child(gift_popup_clone.transform.GetChild(x).gameObject,"get_btn");
				helper.get_child(get_btn, "Text").GetComponent<Text>().text = string_localized.get().ToUpper();

				GameObject unit_go=helper.get_child(gift_popup_clone.transform.GetChild(x).gameObject,"unit_txt");

				int amount_unit = 0; 
				string day_str = string_localized.day()+" " + (i + 1);
				// The fourth item stands for day 4 and every day after it.
				if (i == 3) {
					day_str+= "+";
				}
				GameObject day_go=helper.get_child(gift_popup_clone.transform.GetChild(x).gameObject,"day_txt");
				day_go.GetComponent<Text>().text=day_str;

				GameObject check_go = helper.get_child (gift_popup_clone.transform.GetChild (x).gameObject, "check_img");
				GameObject waiting_go = helper.get_child (gift_popup_clone.transform.GetChild (x).gameObject, "waiting_txt");
				waiting_go.GetComponent<Text> ().text = string_localized.waiting_for_you_();	
				// Index of the item whose get button shows; it stays -1 when today's gift has been
				// taken, which hides every get button.
				int current_day_available=-1;
				if(daily_reward.is_available()){
					if(daily_reward.is_day_4_plus()){current_day_available=3;}
					else if(daily_reward.is_day_3()){current_day_available=2;}
					else if(daily_reward.is_day_2()){current_day_available=1;}
					else{current_day_available=0;}
				}
				bool is_available = daily_reward.is_available ();
				int first_waiting_index = -1;
				int last_checked_index = -1;
				// last_checked_index is the last day already claimed and first_waiting_index the
				// first day still ahead; day 3 for example gives checks on items 0 to 2 and "waiting"
				// on items 3 and later.
				if (daily_reward.is_day_4_plus ()) {
					first_waiting_index = 4;
					last_checked_index = 3;
				} else if (daily_reward.is_day_3 ()) {
					first_waiting_index = 3;
					last_checked_index = 2;
				} else if (daily_reward.is_day_2 ()) {
					first_waiting_index = 2;
					last_checked_index = 1;
				} else {
					first_waiting_index = 1;
					last_checked_index = 0;
				}
				// Each case converts that day's dollar price with RATE_USD_UNIT and binds a claim
				// handler. amount_unit and day_str are declared inside the loop body, so each
				// handler keeps its own item's values.
				switch (i) {
				case 0:					
					amount_unit = Mathf.RoundToInt(constants.DAILY_REWARD_PRICE_DAY_1*constants.RATE_USD_UNIT);
					unit_go.GetComponent<Text> ().text = "+"+helper.format_thousand_space(amount_unit);
					get_btn.GetComponent<Button> ().onClick.AddListener (delegate() {
						daily_bonus_user (amount_unit, day_str);
						analytics.UI("gift","day_1", string.Empty);
						// Claiming day 1, 2 or 3 resets the day-4+ counter, while the day-4+ case
						// increments it and reports the new count.
						daily_reward.reset_day_4_plus();
					});
					// On day 2 with the gift available: current_day_available is 1,
					// last_checked_index is 1 and first_waiting_index is 2. Item 1 shows its
					// button and a check, item 0 shows a check, and items 2 and 3 show "waiting".
					get_btn.SetActive (i == current_day_available && is_available);
					check_go.SetActive(i<=last_checked_index);
					waiting_go.SetActive(i>=first_waiting_index);
					break;
				case 1:
					amount_unit = Mathf.RoundToInt(constants.DAILY_REWARD_PRICE_DAY_2*constants.RATE_USD_UNIT);
					unit_go.GetComponent<Text> ().text = "+"+helper.format_thousand_space(amount_unit);
					get_btn.GetComponent<Button> ().onClick.AddListener (delegate() {
						daily_bonus_user (amount_unit, day_str);
						analytics.UI("gift","day_2", string.Empty);
						daily_reward.reset_day_4_plus();
					});
					get_btn.SetActive (i == current_day_available && is_available);
					check_go.SetActive(i<=last_checked_index);
					waiting_go.SetActive(i>=first_waiting_index);
					break;
				case 2:
					amount_unit = Mathf.RoundToInt(constants.DAILY_REWARD_PRICE_DAY_3*constants.RATE_USD_UNIT);
					unit_go.GetComponent<Text> ().text = "+"+helper.format_thousand_space(amount_unit);
					get_btn.GetComponent<Button> ().onClick.AddListener (delegate() {
						daily_bonus_user (amount_unit, day_str);
						analytics.UI("gift","day_3", string.Empty);
						daily_reward.reset_day_4_plus();
					});
					get_btn.SetActive (i == current_day_available && is_available);
					check_go.SetActive(i<=last_checked_index);
					waiting_go.SetActive(i>=first_waiting_index);
					break;
				case 3:
					amount_unit = Mathf.RoundToInt(constants.DAILY_REWARD_PRICE_DAY_4_PLUS*constants.RATE_USD_UNIT);
					unit_go.GetComponent<Text> ().text = "+"+helper.format_thousand_space(amount_unit);
					get_btn.GetComponent<Button> ().onClick.AddListener (delegate() {
						daily_bonus_user (amount_unit, day_str);
						analytics.UI("gift","day_4_plus", string.Empty);
						// Counts the claim first, so the reported value includes this claim.
						daily_reward.count_day_4_plus();
						analytics.FRAUD("gift","day_4_plus", daily_reward.get_count_day_4_plus().ToString());
					});
					get_btn.SetActive (i == current_day_available && is_available);
					check_go.SetActive(i<=last_checked_index);
					waiting_go.SetActive(i>=first_waiting_index);
					break;
				}
				i++;
			}

			if(gift_popup_clone.transform.GetChild(x).name=="title_txt"){
				gift_popup_clone.transform.GetChild(x).GetComponent<Text> ().text = string_localized.today_s_gift().ToUpper();
			}

			if(gift_popup_clone.transform.GetChild(x).name=="video_btn"){
				// video_btn_popup_obj sets up the popup's video button, and its amount text uses
				// the same dollar-to-diamond conversion as the free shop item.
				video_btn_popup_obj.init(gift_popup_clone,gift_popup_clone.transform.GetChild(x).gameObject,false,"refer_gift");
				string amount_str=string_localized.free ()+" x"+Mathf.RoundToInt(constants.BONUS_VIDEO*constants.RATE_USD_UNIT);
				helper.get_child(gift_popup_clone.transform.GetChild(x).gameObject,"amount_txt").GetComponent<Text>().text = amount_str;
			}

			if(gift_popup_clone.transform.GetChild(x).name=="message_txt"){
				gift_popup_clone.transform.GetChild(x).GetComponent<Text> ().text = string_localized.you_ve_received_rewards_today ();

				// This text and message_panel show only when today's gift has already been taken.
				gift_popup_clone.transform.GetChild(x).gameObject.SetActive(!daily_reward.is_available ());
			}

			if(gift_popup_clone.transform.GetChild(x).name=="message_panel"){
				gift_popup_clone.transform.GetChild(x).gameObject.SetActive(!daily_reward.is_available ());
			}

			if(gift_popup_clone.transform.GetChild(x).name=="close_btn"){
				gift_popup_clone.transform.GetChild(x).GetComponent<Button> ().onClick.AddListener (delegate() {
					// Closing destroys the clone without claiming anything.
					Destroy(gift_popup_clone);
					Master.Audio.PlaySound("snd_click",0.3f);
				});
			}
		}

		analytics.UI("gift",string.Empty, string.Empty);
	}

	/// <summary>
	/// Closes the popup, shows the reward and credits it. save_reward records the claim before
	/// shake_gift_btn runs, so the button shrinks to show the gift was taken.
	/// </summary>
	void daily_bonus_user(int unit_bonus,string day_str){
		Destroy (gift_popup_clone);
		string message="+"+helper.format_thousand_space(unit_bonus)+" diamonds \n"+day_str;
		show_message(message,false,diamond_img,string.Empty);
		Master.Audio.PlaySound("snd_getReward",-1);
		set_money_unit(unit_bonus);

		daily_reward.save_reward ();		
		shake_gift_btn();
	}

	/// <summary>
	/// Stored as 1 or 0 under the PlayerPrefs key "BONUS_NEW_USER"; a missing key reads as false.
	/// </summary>
	bool is_bonus_new_user{
		get{return PlayerPrefs.GetInt("BONUS_NEW_USER",0)!=0;}
		set{PlayerPrefs.SetInt("BONUS_NEW_USER",value?1:0);}
	}
	public void bonus_new_user()
	{
		if (is_bonus_new_user) {return;}
		// The flag is set before the bonus is credited, so any later call returns at the first
		// line.
		is_bonus_new_user = true;
		int bonus=Mathf.RoundToInt(constants.BONUS_NEW_USER*constants.RATE_USD_UNIT);
		string message="+"+helper.format_thousand_space(bonus)+" diamonds.\nWelcome GIFT from Lanvodex Game.";
		show_message(message,false,diamond_3_img,string.Empty);
		Master.Audio.PlaySound("snd_getReward",-1);
		set_money_unit(bonus);
	}

	/// <summary>
	/// Converts a fixed 0.020 dollars like the other rewards; for example, a rate of 1000 credits
	/// 20. No flag is kept, so every call credits again.
	/// </summary>
	public void bonus_visit_youtube()
	{
		float amount_usd=0.020f;
		int bonus=Mathf.RoundToInt(amount_usd*constants.RATE_USD_UNIT);

		string message="+"+helper.format_thousand_space(bonus)+" coins \nReward visit Youtube channel.";
		show_message(message,false,diamond_img,string.Empty);
		Master.Audio.PlaySound("snd_getReward",-1);
		set_money_unit(bonus);
	}

	//--------------------------------------SHARE
	int get_character_selected_index(){return -1; }
	/// <summary>
	/// Fetches the fb component from the object named "game_controller"; returns null when that
	/// object is absent.
	/// </summary>
	fb get_fb()
	{
		GameObject obj=GameObject.Find ("game_controller");
		return obj==null?null:obj.GetComponent<fb>();
	}

	/// <summary>
	/// Posts the title, character index and language to share/submit_content, then passes the
	/// returned data to fb.share. A failed api_result shows the raw response, and a failed request
	/// shows the no-connection message. The coroutine itself ends after one frame while the request
	/// runs in its own coroutine.
	/// </summary>
	IEnumerator share_submit_content(string content,string type_bonus,string call_to_action,int index_image_server=-1)
	{
		print ("BEGIN "+MethodBase.GetCurrentMethod().Name.ToUpper());
		// For example, "great", "best score -1" and "tap to play" produce "GREAT best score -1 -
		// TAP TO PLAY".
		string title=string.Format("{0} {1} - {2}",content.ToUpper(),type_bonus,call_to_action.ToUpper());
		print (title);
		string url_more = "share/submit_content";

		Dictionary<string,string> list_params=new Dictionary<string,string>();
		list_params.Add("title",title);
		list_params.Add("character_index",index_image_server.ToString());
		list_params.Add("language",string_localized.language_selected);

		StartCoroutine (server_v1.request (url_more, list_params, delegate(request_result rr) {
			if (rr.is_success) {
				print (rr.data);

				api_result ar=JsonUtility.FromJson<api_result> (rr.data);
				if(ar.is_success)
				{
					/*Share*/
					get_fb().share(ar.data);
				}
				else
				{
					show_message(rr.data);
				}
			} else {				
				print (MethodBase.GetCurrentMethod().Name.ToUpper()+" FAILURE " + rr.data);
				show_message(string_localized.no_internet_connection__please_check___());
			}
		}));
			
		yield return null;
	}

	// for more title server
	public void share(string cheer,string type_bonus,string call_to_action,int index_image_server = -1){
		StartCoroutine(share_submit_content(cheer,type_bonus,call_to_action,index_image_server));
		analytics.UI("share",string.Empty,string.Empty);
	}

	/// <summary>
	/// Picks a random localized phrase for each title part through helper.random. A value outside
	/// the listed cases gives the well_played cheer, an empty bonus text or the challenge_me_ call
	/// to action.
	/// </summary>
	public void share_score(){
		float score = -1;
		string cheer=string.Empty;
		int v = helper.random (1, 4);
		switch (v) {
		case 1:
			cheer = string_localized.great_();
			break;
		case 2:
			cheer = string_localized.well_done()+"!";
			break;
		case 3:
			cheer = string_localized.good_job()+"!";
			break;
		default:
			cheer = string_localized.well_played()+"!";
			break;
		}

		string type_bonus= string.Empty;
		int v_bonus = helper.random (1, 2);
		switch (v_bonus) {
		case 1:
			type_bonus= string_localized.your_best_()+" "+score;
			break;
		case 2:
			type_bonus= string_localized.best_score()+" "+score;
			break;
		}

		string call_to_action= string.Empty;
		int v_call = helper.random (1, 2);
		switch (v_call) {
		case 1:
			call_to_action= string_localized.tap_to_play();
			break;
		default:
			call_to_action= string_localized.challenge_me_();
			break;
		}

		//submit share content to server
		share(cheer,type_bonus,call_to_action,get_character_selected_index());
	}

	public void more_game(){
		Application.OpenURL(constants.URL_DEVELOPER_ANDROID);
		analytics.UI("more_game",string.Empty,string.Empty);
	}

	public void rate(){
		Application.OpenURL(constants.URL_STORE_ANDROID);
		analytics.UI("rate",string.Empty,string.Empty);
	}

	public void like(){
		get_fb().OpenFacebookPage();
		analytics.UI("like",string.Empty,string.Empty);
	}

	//--------------------------------------UX
	public void show_loading_popup(string message=""){
		loading_popup_clone=Instantiate(loading_popup, GUI.transform);
		loading_popup_clone.SetActive (true);
	}

	public void hide_loading_popup(){
		if (loading_popup_clone == null) {return;}
		Destroy (loading_popup_clone);
	}

	/// <summary>
	/// Spawns a new popup on every call, so messages stack. The popup_obj on the clone receives the
	/// text, share flag, share text and optional image.
	/// </summary>
	public void show_message(string message,bool is_share=false,Sprite img_more = null,string share_txt=""){
		GameObject message_popup_clone=Instantiate(message_popup, GUI.transform);
		message_popup_clone.SetActive (true);
		message_popup_clone.GetComponent<RectTransform>().sizeDelta = new Vector2(0,0);
		message_popup_clone.transform.localPosition=new Vector3(0,0,0);
		popup_obj obj=message_popup_clone.GetComponent<popup_obj>();
		obj.message=message;
		obj.is_share=is_share;
		obj.share_txt = share_txt;
		obj.more_img = img_more;
	}

	//--------------------------------------ADS & DATA
	//--------------------------------------INTERSTITIAL
	admob_v4 get_admob()
	{
		return gameObject.GetComponent<admob_v4>();
	}
	unity_ads get_unity_ads()
	{
		return gameObject.GetComponent<unity_ads>();
	}
	applovin get_applovin()
	{
		return gameObject.GetComponent<applovin>();
	}
	bool is_interstitial_ready
	{
		// Readiness comes only from the admob_v4 component on this game object.
		get{return get_admob().is_interstitial_ready;}
	}
	/// <summary>
	/// Shows an interstitial only when the count reaches AMOUNT_GAME_SUCCESS_FOR_SHOW_INTERSTITIAL
	/// and an ad is ready. With a threshold of 3, calls 1 and 2 just count, and call 3 resets the
	/// count and shows the ad if one is ready. Otherwise the count keeps rising until a call finds
	/// an ad ready.
	/// </summary>
	public void show_ads_interstitial()
	{
		print("intersitital test");
		count_interstitial++;
		if(count_interstitial>=constants.AMOUNT_GAME_SUCCESS_FOR_SHOW_INTERSTITIAL&&is_interstitial_ready)
		{
			count_interstitial=0;
			// With ads removed, the counter has still been reset, and only the block is logged.
			if(remove_ads.is_remove_ads){
				analytics.ADS("interstitial","remove","blocked");
				return;
			}
			if(get_admob().is_interstitial_ready)
			{
				get_admob().show_ads_interstitial();
				analytics.ADS("interstitial","admob",string.Empty);
			}
		}
	}

	public IEnumerator show_ads_interstitial_delay(float time_delay_seconds=1)
	{
		yield return new WaitForSeconds(time_delay_seconds);
		show_ads_interstitial();
	}

	//--------------------------------------BANNER
	public void hide_ads_banner()
	{
		// Hides the banners of both providers, whichever one is showing.
		get_admob().hide_ads_banner();
		get_applovin().hide_banner();
	}

	/// <summary>
	/// Returns on iOS or when ads are removed. Prefers the admob_v4 banner when it is ready and
	/// falls back to applovin otherwise; is_from_close_popup is not read.
	/// </summary>
	public void show_ads_banner(bool is_from_close_popup = false)
	{
		if(helper.is_ios) {return;}
		if(remove_ads.is_remove_ads){
			analytics.ADS("banner","remove","blocked");
			return;
		}
		if(get_admob().is_banner_ready==true)
		{			
			get_admob().show_ads_banner ();
			analytics.ADS("banner","admob",string.Empty);
			return;
		}
		get_applovin().show_banner();
		analytics.ADS("banner","applovin",string.Empty);
	}

	public IEnumerator show_ads_banner_async()
	{
		// Waits in one-second steps until admob_v4 finishes its banner request, so the choice of
		// provider is made after that request completes.
		while (get_admob().is_banner_request == true) {						
			yield return new WaitForSeconds (1.0f);
		}
		show_ads_banner ();
	}

	public IEnumerator show_ads_banner_delay(float time_delay_seconds=1)
	{
		yield return new WaitForSeconds(time_delay_seconds);
		show_ads_banner();
	}

	public void init_btn_video_share()
	{
		// Creates the button under GUI; the next check_video_ads_beat hides it and adds its click
		// handler.
		btn_video = Instantiate (btn_video_prefab, GUI.transform);
		is_init_video_ads = false;
	}

	//--------------------------------------HOME
	public delegate void parental_gates_callback ();

	public void show_parental_gates_popup(string delivery_to_str,parental_gates_callback pgc)
	{
		// Calls the callback at once without showing any popup; delivery_to_str is not read.
		pgc.Invoke();
	}

	/// <summary>
	/// Called every frame; the first call after init_btn_video_share wires the new button, and after
	/// that ad readiness is polled every beat_time (2 s) only while the button is hidden.
	/// </summary>
	void check_video_ads_beat()
	{
		if(btn_video == null)
			return;
		if (!is_init_video_ads) {
			is_init_video_ads = true;
			btn_video.onClick.AddListener (delegate() {
				show_video_ads (false, "home");
			});
			btn_video.gameObject.SetActive (false);
			last_video_status = VIDEO_STATUS.NOT_READY;
		}

		// No polling happens while the button is visible, so last_video_status keeps the provider
		// found when the button appeared until show_video_ads hides it.
		if(btn_video.IsActive()){			
			return;
		}			
		// After a poll at 10.0 s, the next one runs on the first frame later than 12.0 s.
		if (Time.time - video_check_time > beat_time) {
			video_check_time = Time.time;
			print("check video ads..." + check +" "+last_video_status);

			check_video_ready();
			if(last_video_status!=VIDEO_STATUS.NOT_READY){
				btn_video.gameObject.SetActive (true);
				check_video_success++;
			}
			if(test_txt!=null)
				test_txt.text=last_video_status.ToString()+" check ..."+(check++)+" success "+check_video_success;
		}
	}
	void check_video_ready()
	{
		// The admob_v4 video is checked before unity_ads, so admob_v4 wins when both are ready.
		if(get_admob().is_video_ready){
			last_video_status=VIDEO_STATUS.ADMOB;
		}else if(get_unity_ads().is_ready()){
			last_video_status=VIDEO_STATUS.UNITY_ADS;
		}else{
			last_video_status=VIDEO_STATUS.NOT_READY;
		}
	}
	public bool is_video_ready_for_popup()
	{
		if(btn_video==null){return false;}
		// Popups use the visible button as their readiness signal rather than polling the
		// providers.
		return btn_video.IsActive();
	}
	/// <summary>
	/// Plays from the provider stored by the last poll; with NOT_READY, neither provider is called.
	/// The button is hidden and the view logged either way, and hiding it restarts polling on the
	/// next beat.
	/// </summary>
	public void show_video_ads(bool is_reward_life=false, string refer="") {
		last_video_reward_type=is_reward_life?TYPE_VIDEO_REWARD.LIFE:TYPE_VIDEO_REWARD.UNIT;

		if(last_video_status==VIDEO_STATUS.ADMOB){
			get_admob().show_ads_video();
			analytics.ADS("video","admob",string.Empty);
		}else if(last_video_status==VIDEO_STATUS.UNITY_ADS){
			get_unity_ads().ShowAd (string.Empty);
			analytics.ADS("video","unity",string.Empty);
		}

		btn_video.gameObject.SetActive(false);
		analytics.UI("video",refer,string.Empty);
	}
	public void popup_bonus_video()
	{
		int bonus=0;
		if(last_video_reward_type==TYPE_VIDEO_REWARD.LIFE)
		{
		}
		else
		{
			// Same conversion as the free shop item. The sum is credited, shown with a message and
			// sound, and passed to Master.QuestData as progress.
			bonus=Mathf.RoundToInt(constants.BONUS_VIDEO*constants.RATE_USD_UNIT);
			set_money_unit(bonus);
		string message="+"+helper.format_thousand_space(bonus)+" diamonds \n"+ string_localized.reward() + " video!";
		show_message(message,false,diamond_img,string.Empty);
		Master.Audio.PlaySound("snd_getReward",-1);
			Master.QuestData.IncreaseProgressValue("07",0,true);
		}
	}
}
