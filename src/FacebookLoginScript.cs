/*
 * Each Update while logged in without a name asks the Graph API for the first name. NameCallback
 * stores it, which ends the requests; an answer lacking first_name leaves fbname empty, so the
 * request repeats next frame.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook;
using Facebook.MiniJSON;

/// <summary>
/// Holds the player's first name once logged in.
/// </summary>
public class FacebookLoginScript : MonoBehaviour {

	public static FacebookLoginScript instance;

	public string fbname = "";

	void Awake () {
		instance = this;
	}

	void Update () {
		if (FB.IsLoggedIn && fbname == "") {
			FB.API ("/me?fields=first_name", HttpMethod.GET, NameCallback);
		}
	}

	void NameCallback (FBResult result) {
		Dictionary<string, object> me = Json.Deserialize (result.Text) as Dictionary<string, object>;
		if (me != null && me.ContainsKey ("first_name")) {
			fbname = (string)me ["first_name"];
		}
	}
}
