/*
 * Describes one promoted game by bundle id; its Google Play and Amazon links are built from that
 * id, and its logo is loaded from Resources at ads/<bundle id>.
 */
using UnityEngine;

public class game {
    public string id_bundle;
    public string name;
    public string ios_app_store_url;
    public string description;
    public game(string id_bundle, string name = "", string app_store_url="", string description = "") {
        this.id_bundle = id_bundle;
        this.name = name;
        this.ios_app_store_url = app_store_url;
        this.description = description;
    }
    public string google_play_url {
        get {
            return string.Format("https://play.google.com/store/apps/details?id={0}", id_bundle);
        }
    }
    public string amazon_app_store_url {
        get {
            return string.Format("https://www.amazon.com/gp/mas/dl/android?p={0}", id_bundle);
        }
    }
    public bool is_ios_not_available{
        get { return string.IsNullOrEmpty(ios_app_store_url); }
    }

    string logo_path_resource {
        get {
            return string.Format("ads/{0}", id_bundle);
        }
    }
    public Sprite logo {
        get {
            return Resources.Load<Sprite>(logo_path_resource);
        }
    }
    /// <summary>
    /// Google Play is the default, Amazon overrides it and iOS overrides both, so an iOS build
    /// opens the stored App Store URL, which is empty for games that update_list drops on iOS.
    /// </summary>
    public void go_store() {
        string store_url = google_play_url;
        if (helper.is_amazon) { store_url = amazon_app_store_url; }
        if (helper.is_ios) { store_url = ios_app_store_url; }

        Application.OpenURL(store_url);
    }
    /// <summary>
    /// Hash and equality both use only id_bundle, which lets list removal match a game built from
    /// its id alone.
    /// </summary>
    public override int GetHashCode() {
        return id_bundle.GetHashCode();
    }
    public override bool Equals(object obj) {
        if (obj == null) {
            return false;
        }

        return ((game)obj).id_bundle.Equals(this.id_bundle);
        
    }
}
