/*
 * Drives a cross-promotion panel that advertises other games from a static list. update_list trims
 * that list in place by removing games recorded as installed in PlayerPrefs, games without an App
 * Store URL when running on iOS, and the running app itself, matching by bundle id through
 * game.Equals. begin_async applies the saved installed list at once, then attaches a temporary
 * ads_games component whose Start asks the server for installed ids, saves them, trims the list
 * again and destroys that component. Once a check has finished, a static flag makes later
 * instances skip it for the rest of the run. refresh, called on a panel instance, shows the next
 * game in a rotation whose position is kept in PlayerPrefs, fills the child logo, name,
 * description and store button, and wires the panel's click through a parental gate to the store.
 */
using UnityEngine;
using System;
using UnityEngine.Networking;
using System.Collections.Generic;
using UnityEngine.UI;
public class ads_games : MonoBehaviour {
    /// <summary>
    /// The game shown by the last refresh; the click listener reads this field at click time rather
    /// than a copy taken during refresh.
    /// </summary>
    game game_selected;
    /// <summary>
    /// Shared by all instances and trimmed in place by update_list; no shown code adds an entry
    /// back after it is removed.
    /// </summary>
    public static List<game> list;
    #region INSTALLED_GAMES
    const string INSTALLED_GAMES_FIELD = "INSTALLED_GAMES_FIELD";
    /// <summary>
    /// Installed bundle ids are stored as one '|'-joined string; a missing or empty value gives an
    /// empty list, and 'a|b' gives ['a', 'b']. Each get builds a new list, so editing the returned
    /// list saves nothing; assign the property to persist a change.
    /// </summary>
    public static List<string> LIST_INSTALLED_GAMES_ID {
        get {
            string value = PlayerPrefs.GetString(INSTALLED_GAMES_FIELD, string.Empty);
            if (string.IsNullOrEmpty(value)) {
                return new List<string>();
            }
            return new List<string>(value.Split('|'));
        }
        set {
            PlayerPrefs.SetString(INSTALLED_GAMES_FIELD, string.Join("|", value.ToArray()));
        }
    }
    /// <summary>
    /// remove installed game
    /// remove self pack (don;t show your games packs on ads panel
    /// </summary>
    public static void update_list() {
        //get list installed game
        //sub ads game
        foreach (string id in LIST_INSTALLED_GAMES_ID) {
            // List.Remove uses game.Equals, which compares only id_bundle, so a bare game built
            // from the id finds the full entry; an id that is not in the list is ignored, and only
            // the first match is removed.
            ads_games.list.Remove(new game(id));
            print("UPDATE ADS LIST- REMOVE: " + id);
        }
        //remove ios game (not availble on ios)
        List<game> will_remove = new List<game>();
        // Matches are gathered first and removed afterwards, because removing from a List inside
        // its own foreach throws InvalidOperationException.
        if (helper.is_ios) {

            foreach (game g in list) {
                if (g.is_ios_not_available) {
                    will_remove.Add(g);
                }
            }
            foreach (game g in will_remove) {
                list.Remove(g);
            }
        }
        //remove self pack
        list.Remove(new game(Application.identifier));
    }
    #endregion

    #region list
    /// <summary>
    /// Builds the full list once, before the first use of any static member; update_list and
    /// refresh both rely on it being populated. Entries built without an App Store URL count as
    /// unavailable on iOS.
    /// </summary>
    static ads_games() {
        list = new List<game>();

        list.Add(new game(id_bundle: "com.alphabet.princess.VIP", name: "Puzzle ABC VIP: Learn Alphabet", app_store_url: "https://itunes.apple.com/us/app/puzzle-abc-vip/id1330301522", description: "Good game for baby/kids to learn the alphabet. Learning ABC with fun puzzles"));
        list.Add(new game(id_bundle: "com.alphabet.princess", name: "Puzzle ABC: Learn Alphabet", app_store_url: "https://itunes.apple.com/us/app/puzzle-abc-learn-alphabet/id1300626853", description: "Good game for baby/kids to learn the alphabet. Learning ABC with fun puzzles"));
        list.Add(new game(id_bundle: "com.mega.two", name: "Racing Climb Mountain", description: "Race & climb the mountain! One of the craziest & most fun climb hill games."));
        list.Add(new game(id_bundle: "com.mega.four", name: "Special Forces vs Zombies", description: "This is new type of defense games. Be careful!! It is very addicted!!"));




        list.Add(new game(id_bundle: "com.alphabet.puzzleforkidspro", name: "Puzzle ABC: Princess", description: "Good game for baby/kids to learn the alphabet. Learning ABC with fun puzzles"));


    }
    #endregion
    #region INIT
    /// <summary>
    /// Set after the server reply has been handled, whether it succeeded or failed, so a failed
    /// check is not retried during this run.
    /// </summary>
    static bool is_check_with_server;
    /// <summary>
    /// check with server 
    /// get de list ids games installed
    /// </summary>
    /// <returns></returns>
    System.Collections.IEnumerator get_list_installed_games() {
        print("BEGIN get_list_installed_games SYNC");
        string url_more = "api/installed_games";
        Dictionary<string, string> list_params = new Dictionary<string, string>();
        // The request runs as its own coroutine and reports through this callback; the enclosing
        // coroutine only yields one frame and does not wait for the reply.
        StartCoroutine(server_v1.request(url_more, list_params, (request_result rr) => {
            if (rr.is_success) {

                helper.LOG_EDITOR(rr.data);
                api_result r = JsonUtility.FromJson<api_result>(rr.data);
                if (r.is_success) {
                    // The API payload is base64. Once decoded, it is split on '|' like the
                    // PlayerPrefs value and saved before update_list trims the shared list.
                    string data_decoded = helper.decode64(r.data);

                    LIST_INSTALLED_GAMES_ID = new List<string>(data_decoded.Split('|'));
                    update_list();

                } else {
                    print("DATA FAILURE");
                    analytics.BUG("get_list_installed_games", "api_result", "failure_AR");
                }
            } else {
                if (helper.is_editor) {
                    helper.LOG_EDITOR("get_list_installed_games FAILURE " + rr.data);
                }
                analytics.BUG("get_list_installed_games", "request_result", "failure_RR");
            }
            is_check_with_server = true;
            // Removes the temporary component that begin_async added; GetComponent returns the
            // first ads_games on the game_controller object.
            Destroy(game_controller.instance().gameObject.GetComponent<ads_games>());
        }));
        yield return null;
    }
    #endregion
    #region logo

    public static Sprite store_btn_localized {

        get {
            string store_name = helper.is_ios ? "ios_app_store" : "google_play_store";
            // The path has the form ads/<store>/<selected language>, and a fixed path replaces it
            // on Amazon builds; Resources.Load returns null when no sprite exists at the path.
            string store_path_resource = string.Format("ads/{0}/{1}", store_name, string_localized.language_selected);
            if (helper.is_amazon) {
                store_path_resource = "ads/amazon_app_store/us";
            }


            return Resources.Load<Sprite>(store_path_resource);
        }
    }
    #endregion
    #region description

    string description_support(string description_main) {
        string ret = string.Empty;
        // Values 1 to 5 swap in one of five fixed localized teaser lines; any other value keeps
        // the game's own description.
        switch (helper.random(1, 10)) {
            case 1:
                ret = string_localized.new_game_play__absolutely_addictive_();
                break;
            case 2:
                ret = string_localized.my_god__you_re_so_lucky_();
                break;
            case 3:
                ret = string_localized.come_and_grab_sweets_();
                break;
            case 4:
                ret = string_localized.come_and_catch_me_();
                break;
            case 5:
                ret = string_localized.come_catch_it___();
                break;
            default:
                ret = description_main;
                break;
        }
        return ret;
    }


    #endregion
    #region INDEX_SELECTED
    /// <summary>
    /// Kept in PlayerPrefs so the rotation continues across sessions instead of restarting at the
    /// first game.
    /// </summary>
    static int index_selected {
        get {
            return PlayerPrefs.GetInt("index_selected_ads", 0);
        }
        set {
            PlayerPrefs.SetInt("index_selected_ads", value);
        }
    }
    #endregion
    #region public functions
    public void refresh() {
        //if no logo available,and active self it mean list game is empty -> then destroy ads_panel
        if (list.Count == 0 && gameObject.name.Equals("ads_panel")) {
            Destroy(gameObject);//destroy self ads panel as no game logo was loaded
            print("NO ADS AVAILABLE");
            return;
        }

        //if complete one full flip through of the game .reset index to 0
        if (index_selected > list.Count - 1) {
            // Wraps the rotation, including when update_list has shrunk the list below the stored
            // index. With three games and a stored index of 3, it resets to 0, shows list[0] and
            // stores 1.
            index_selected = 0;
        }
        //if get our self packs,then display it else display another game
        game_selected = list[index_selected];

        //flip trough list of games
        index_selected++;//++ after used

        // Children are matched by exact name; a child whose name matches none of the four is left
        // unchanged.
        for (int i = 0; i < gameObject.transform.childCount; i++) {
            if (gameObject.transform.GetChild(i).name == "logo_img") {
                gameObject.transform.GetChild(i).GetComponent<Image>().sprite = game_selected.logo;
            }
            if (gameObject.transform.GetChild(i).name == "name_txt") {
                gameObject.transform.GetChild(i).GetComponent<Text>().text = game_selected.name;
            }
            if (gameObject.transform.GetChild(i).name == "description_txt") {
                gameObject.transform.GetChild(i).GetComponent<Text>().text = description_support(game_selected.description);
            }
            if (gameObject.transform.GetChild(i).name == "store_btn") {
                gameObject.transform.GetChild(i).GetComponent<Image>().sprite = store_btn_localized;
            }
        }
        //On click event
        gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
        // Old listeners are cleared on the line above so that repeated refresh calls don't stack
        // handlers that would open several gates per click. The store opens and the analytics
        // event is sent only after the parental gate calls back.
        gameObject.GetComponent<Button>().onClick.AddListener(() => {
            string captcha = string_localized.get().ToUpper() + ":   " + game_selected.name;
            game_controller.instance().show_parental_gates_popup(captcha, delegate () {
                game_selected.go_store();

                analytics.MARKETING(game_selected.id_bundle);
            });
        });

    }
    #endregion
    /// <summary>
    /// Applies the ids already saved in PlayerPrefs first, so the panel can use a trimmed list
    /// before the server replies, then adds the component whose Start runs the server check.
    /// </summary>
    public static void begin_async() {
        update_list();
        game_controller.instance().gameObject.AddComponent<ads_games>();//it only check with server what game is installed and update list then destroy it self;
    }
    void Start() {
        //CHECK WITH SERVER wHICH GAME IS INSTALLED , REMOVE THEM
        if (!is_check_with_server) {
            // Reached only when no earlier instance has completed a check during this run.
            StartCoroutine(get_list_installed_games());
        } else {
            print("LIST_INSTALLED_GAMES UP TO DATE");
        }
    }
}
