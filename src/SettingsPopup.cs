/*
 * Shows either the Facebook login panel or the logged-in panel of a settings popup, rechecking the
 * login state on enable, every frame, and after login or logout.
 */
using UnityEngine;
using Facebook;
using Facebook.MiniJSON;

public class SettingsPopup : MonoBehaviour {
	
	public GameObject FacebookLogged;
	public GameObject FacebookLogin;
	public tk2dTextMesh FBName;
	
	// Update is called once per frame
	void Update () {
		CheckFBloggedInAndShowObjects();	
	}
	
	void OnEnable(){
		CheckFBloggedInAndShowObjects();	
	}
	
	void FBLoigIn(){
		FB.Login("public_profile,email,publish_actions, user_birthday", LoginCallback);
	}
	
	/// <summary>
	/// On success it stores FBUser as 1 in PlayerPrefs and sends a user-login GET through
	/// POSTReqest. In either case the panels are refreshed.
	/// </summary>
	void LoginCallback(FBResult result)
	{
	    Debug.Log("Login callback called " + result.Text);
	    if (FB.IsLoggedIn)
		{
			print("FB Login worked!");
			PlayerPrefs.SetInt("FBUser", 1);
			POSTReqest getReq = new POSTReqest();
			getReq.sendGet(getReq.SerGetReq(getReq.UserLogin()));			
		}
		else
		{
	        print("FB Login fail");
		}
		CheckFBloggedInAndShowObjects();
	}
	
	void FBLogout()
	{
		FB.Logout();
		CheckFBloggedInAndShowObjects();
	}
	
	void CheckFBloggedInAndShowObjects()
	{
		if(FB.IsLoggedIn)
		{
			FacebookLogin.SetActive(false);
			
			FacebookLogged.SetActive(true);
			// The name shown comes from FacebookLoginScript.instance, not from this login result.
			FBName.text = FacebookLoginScript.instance.fbname;
		}
		else
		{
			FacebookLogged.SetActive(false);
			FacebookLogin.SetActive(true);
		}
	}
}
