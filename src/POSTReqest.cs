/*
 * Builds key/value requests for the game server, sends them, and writes the replies into GLOBAL
 * and PlayerPrefs. A builder such as UserLogin, UserSpeen or ThirdBonus returns a dictionary.
 * SerGetReq turns it into "?k=v&k=v", and sendGet(string) appends that to the server address and
 * returns the body. ParseReq splits the body into key=value pairs for ChangeParam, which stores
 * each known key in its GLOBAL field and ignores the rest. A failed request returns an empty
 * string, so parsing then changes nothing.
 */
using UnityEngine;
using System;
using System.Net;
using System.Linq;
using System.IO;
using System.Text;
using System.Timers;
using System.Collections.Generic;

public class POSTReqest : MonoBehaviour {
	public List<int> win_line;
	public int curr_lvl;
	/// <summary>
	/// Only its length (22) is read, by pozNew, to wrap reel positions.
	/// </summary>
	private int[] test_reel1 = new int[22] {1, 4, 1, 2, 1, 6, 1, 3, 1, 2, 1, 5, 1, 2, 1, 6, 1, 4, 1, 3, 1, 5};
	public static POSTReqest instance;
	public int[] win_combo;

	void Start() {
		curr_lvl = GLOBAL.getLevelNumber();
	}

	//Update the reference for our instance
	void Update () {
		// The static reference is reassigned every frame, so it points to whichever instance
		// updated last.
		instance = this;
	}
	public string SerJson(Dictionary<string, string> dic){
		string result="{";
		// Keys p=1 and userID=abc produce {"p":"1","userID":"abc"}; keys and values are inserted
		// as they stand.
		string comma_separated = string.Join(",", dic.Select(x => "\""+x.Key+"\"" + ":" + "\"" + x.Value + "\"").ToArray());
		return result+comma_separated+"}";
	}
	public string SerGetReq(Dictionary<string, string> dic){
		string result="?";
		// Keys p=6 and start=0 produce "?p=6&start=0", in the dictionary's enumeration order, with
		// values inserted as they stand.
		string comma_separated = string.Join("&", dic.Select(x => x.Key+"="+x.Value).ToArray());
		Debug.Log(comma_separated);
		return result+comma_separated;
	}


	public Dictionary<string, string> UserLogin(){
		Dictionary<string, string> df = new Dictionary<string, string>();
		df.Add("p", "1");
		df.Add("userID", SystemInfo.deviceUniqueIdentifier);
		df.Add("systemType", SystemInfo.operatingSystem);
		// FBflag is 1 only when Facebook reports a login and the stored "FBUser" preference is 1.
		if (FB.IsLoggedIn && PlayerPrefs.GetInt("FBUser") == 1) {
			df.Add("FBflag", "1");
		} else {
			df.Add("FBflag", "0");
		}
		return df;
	}
	public Dictionary<string, string> UserPurchase(string purchaeseType, int status){
		Dictionary<string, string> df = new Dictionary<string, string>();
		df.Add("p", "3");
		df.Add("userID", SystemInfo.deviceUniqueIdentifier);
		df.Add("typePurchase", purchaeseType);
		df.Add("statusPurchase", Convert.ToString(status));
		return df;
	}
	public Dictionary<string, string> UserBonus(){
		Debug.Log("Bonus button send req");
		Dictionary<string, string> df = new Dictionary<string, string>();
		df.Add("p", "4");
		df.Add("userID", SystemInfo.deviceUniqueIdentifier);
		df.Add("getBonus", "1");
		return df;
	}
	public Dictionary<string, string> UserCheckBonus(){
		Debug.Log("Check Bonus button send req");
		Dictionary<string, string> df = new Dictionary<string, string>();
		df.Add("p", "6");
		df.Add("userID", SystemInfo.deviceUniqueIdentifier);
		return df;
	}
	public Dictionary<string, string> UserSpeen(int line, int bet){
		Dictionary<string, string> df = new Dictionary<string, string>();
		df.Add("p", "2");
		df.Add("userID", SystemInfo.deviceUniqueIdentifier);
		df.Add("selectLine", Convert.ToString(line));
		df.Add("selectBet", Convert.ToString(bet));
		df.Add("machine", Convert.ToString(GLOBAL.selectedTheme));
		df.Add("auto", Convert.ToString(GLOBAL.autoSpin));
		return df;
	}
	public Dictionary<string, string> BonusSecond(int bet, int line){
		Dictionary<string, string> df = new Dictionary<string, string>();
		df.Add("p", "5");
		df.Add("userID", SystemInfo.deviceUniqueIdentifier);
		df.Add("selectBet", Convert.ToString(bet));
		df.Add("selectLine", Convert.ToString(line));
		return df;
	}
	/// <summary>
	/// start carries the flag: CardTouchListener sends 0 with a win of 0 when a round opens, and 1
	/// with the total won when it ends.
	/// </summary>
	public Dictionary<string, string> ThirdBonus(int bet, int win_card, int flag){
		Dictionary<string, string> df = new Dictionary<string, string>();
		df.Add("p", "6");
		df.Add("start", Convert.ToString(flag));
		df.Add("userID", SystemInfo.deviceUniqueIdentifier);
		df.Add("selectBet", Convert.ToString(bet));
		df.Add("win_card", Convert.ToString(win_card));
		return df;
	}

	public string sendPost(string Data) {
		string URL = "http://127.0.0.1:8000/user";
		string html = string.Empty;
		WebRequest request = WebRequest.Create(URL);

		try
		{
			request.Method = "POST";
			// The timeout is in milliseconds, so the request waits up to 100 seconds.
			request.Timeout = 100000;
			request.ContentType = "application/x-www-form-urlencoded";
			byte[] data = Encoding.UTF8.GetBytes(Data);
			request.ContentLength = data.Length;
			using (Stream stream = request.GetRequestStream())
			{
				stream.Write(data, 0, data.Length);
				stream.Close();
			}
			WebResponse response = request.GetResponse();
			Stream stream1 = response.GetResponseStream();
			using (StreamReader reader = new StreamReader(stream1, Encoding.UTF8))
			{
				// Reads the reply in 256-character chunks, appending each one until Read returns
				// 0.
				char[] read = new char[256];
				int count = reader.Read(read, 0, 256);
				while (count > 0) {
					String str = new String(read, 0, count);
					html += str;
					count = reader.Read(read, 0, 256);
				}
			}
		}
		catch (ArgumentException ex)
		{
			// A failure comes back as text starting "HTTP_ERROR ::" instead of an exception, so
			// the caller receives this string in place of a body.
			html = string.Format("HTTP_ERROR :: The second HttpWebRequest object has raised an Argument Exception as 'Connection' Property is set to 'Close' :: {0}", ex.Message);
		}
		catch (WebException ex)
		{
			html = string.Format("HTTP_ERROR :: WebException raised! :: {0}", ex.Message);
		}
		catch (Exception ex)
		{
			html = string.Format("HTTP_ERROR :: Exception raised! :: {0}", ex.Message);
		}

		return html;
	}

	public void sendGet() {
		Debug.Log("Send Info L");
		string url = "http://game-server.example:8000/user";
		// Sends login values stored in PlayerPrefs. userExp is the stored level times 1000, so
		// level 4 sends 4000. The reply is only logged, and any exception is caught with no
		// further action.
		string param1 = "p=" + 1;
		string param2 = "userID=" + SystemInfo.deviceUniqueIdentifier;
		string param3 = "totalCoins=" + PlayerPrefs.GetInt("GameMoneyForSlot");
		string param4 = "systemType=" + SystemInfo.operatingSystem;
		string param5 = "userExp=" + PlayerPrefs.GetInt("GameLevelForSlot") * 1000;

		string lastParam = url + "?" + param1 + "&" + param2 + "&" + param3 + "&" + param4 + "&" + param5; 
		try {

			// Create a request using a URL that can receive a post. 
			WebRequest request = WebRequest.Create (lastParam);
			// Get the response.
			WebResponse response = request.GetResponse ();
			// Get the stream containing content returned by the server.
			Stream dataStream = response.GetResponseStream ();
			// Open the stream using a StreamReader for easy access.
			StreamReader reader = new StreamReader (dataStream);

			// Read the content.
			string responseFromServer = reader.ReadToEnd ();

			// Display the content.
			Debug.Log ("Out Data = " + responseFromServer);
			// Clean up the streams and the response.
			reader.Close ();

		} catch (Exception ex) {

		}
	}

	public string sendGet(string data) {

		Debug.Log ("Send Info P = " + data);
		string responseFromServer = string.Empty;

		string url = "http://game-server.example:8000/user";
		// data must already begin with "?", as SerGetReq's output does.
		string lastParam = url + data;

		try
		{
			WebRequest request = WebRequest.Create(lastParam);
			WebResponse response = request.GetResponse();
			Stream dataStream = response.GetResponseStream();
			StreamReader reader = new StreamReader(dataStream);
			responseFromServer = reader.ReadToEnd();
			reader.Close();

			Debug.Log ("Out Data = " + responseFromServer);
		}
		catch (ArgumentException ex)
		{
			Debug.Log(string.Format("HTTP_ERROR :: The second HttpWebRequest object has raised an Argument Exception as 'Connection' Property is set to 'Close' :: {0}", ex.Message));
		}
		catch (WebException ex)
		{
			Debug.Log(string.Format("HTTP_ERROR :: WebException raised! :: {0}", ex.Message));
			Debug.Log("No connect");
			// A WebException also opens PurchasePopUp's no-internet message; after any failure the
			// returned string stays empty.
			PurchasePopUp.Instance.NoInternet ();
		}
		catch (Exception ex)
		{			Debug.Log(string.Format("HTTP_ERROR :: Exception raised! :: {0}", ex.Message));
		}
		return responseFromServer;
	}

	public void ParseReq(string data){
		// Replies look like "key=value>key=value", so "totalCoins=500>exp=20" calls ChangeParam
		// twice. Pieces without '=' are skipped, and text after a second '=' in one piece is
		// dropped.
		if(data.Length > 0){
			string[] subData = data.Split('>');
			foreach (string item in subData)
			{
				string[] pair = item.Split ('=');
				if (pair.Length < 2) {
					continue;
				}
				ChangeParam(pair [0], pair [1]);
			}
		}
	}

	public void ChangeParam(string key, string value){
		// Only the "win_line" case fills this list.
		List<int> buf_list = new List<int> ();
		switch (key) {
		case "win_combo":
			string win_c = value.Replace ("[", string.Empty);
			// "[3,1,2]" becomes {3,1,2}; empty entries are dropped, so "[]" gives an empty array.
			win_combo = Array.ConvertAll (win_c.Replace ("]", string.Empty).Split (new char[] {','}, StringSplitOptions.RemoveEmptyEntries), int.Parse);
			GLOBAL.win_combo = win_combo;
			break;
		case "first_login":
			GLOBAL.first_login = Convert.ToInt32 (value);
			print("First login = " + GLOBAL.first_login);
			break;
		case "totalCoins":
			GLOBAL.totalCredit = Convert.ToInt32 (value);
			print("Change total = " + Convert.ToInt32 (value));
			break;
		case "exp":
			GLOBAL.exp = Convert.ToInt32(value);
			break;
		case "bonus":
			// Any positive number sets the flag; zero or a negative number clears it. Non-numeric
			// text makes Convert.ToInt32 throw, here and in the other numeric cases.
			if (Convert.ToInt32 (value) > 0) {
				GLOBAL.bonus = true;
			} else {
				GLOBAL.bonus = false;
			}
			break;
		case "bonusFlag":
			Debug.Log ("Bonus");
			// Only the exact text "True" stores 0; any other value stores 1.
			if (value == "True") {
				PlayerPrefs.SetInt ("IsBonusGiven", 0);
			} else {
				PlayerPrefs.SetInt ("IsBonusGiven", 1);
			}
			break;
		case "coins":
			GLOBAL.CurrentWin = Convert.ToInt32 (value);
			break;
		case "lvl":
			Debug.Log ("Lvl");
			GLOBAL.setLevelNumber(Convert.ToInt32 (value));
			Debug.Log ("LEVEL = " + GLOBAL.getLevelNumber ());
			break;
		case "lvlup":
			Debug.Log ("Lvlup");
			GLOBAL.bonusCoins = Convert.ToInt32 (value);
			break;
		case "reel":
			string[] reels = value.Split(',');
			// Fewer than three comma-separated positions leave the reels unchanged; each position
			// is shifted by pozNew.
			if (reels.Length < 3) {
				break;
			}
			GLOBAL.reel1 = pozNew(Convert.ToInt32 (reels[0]));
			GLOBAL.reel2 = pozNew(Convert.ToInt32 (reels[1]));
			GLOBAL.reel3 = pozNew(Convert.ToInt32 (reels[2]));
			Debug.Log ("line = " + GLOBAL.reel1 + " " + GLOBAL.reel2 + " " + GLOBAL.reel3);
			break;
		case "win_line":
			Debug.Log ("Win line" + value);
			// Cleared first, so a short value such as "{}" leaves no winning lines.
			GLOBAL.win_l = new int[0];
			if (value.Length > 3) {
				// "{3: 40, 7: 10}" is trimmed to "3: 40, 7: 10" and split on commas. The part
				// before each ':' is kept, giving {3, 7}; Convert.ToInt32 accepts the leading
				// space.
				string new_s = value.Trim (new char[] {'{', '}', ' '});
				string[] new_array = new_s.Split (',');
				foreach (string item in new_array) {
					buf_list.Add (Convert.ToInt32 (item.Split (':') [0]));
				}
				GLOBAL.win_l = buf_list.ToArray ();
			}
			break;
		case "free_spin":
			// The previous count is kept in lastFreeSpin before the new one overwrites it.
			GLOBAL.lastFreeSpin = GLOBAL.freeSpin;
			GLOBAL.freeSpin = Convert.ToInt32 (value);
			break;
		case "secondBonus":
			GLOBAL.secBonus = Convert.ToInt32 (value);
			break;
		case "111explvl":
			Debug.Log ("123");
			GLOBAL.xpString = value;
			break;
		case "cards":
			// A value of two characters or fewer, such as "[]", keeps the previous win_cards.
			// "[2,5,1]" becomes {2,5,1}, which RandCard indexes by card number.
			if (value.Length > 2) {
				string cards_c = value.Replace ("[", string.Empty);
				int[] b = Array.ConvertAll (cards_c.Replace ("]", string.Empty).Split (','), int.Parse);
				GLOBAL.win_cards = b;
				Debug.Log ("wwwwwwwwwwwwwwwwwww - " + b.Length);
			}
			break;
		default: 
			break;
		}
	}

	public int pozNew(int a){
		// The loop steps 25 times and wraps to 0 at 22, so for a from 0 to 21 the result is (a +
		// 3) mod 22: 5 gives 8 and 20 gives 1.
		for (int i = 0; i <= 24; i++) {
			a += 1;
			if (a >= test_reel1.Length) {
				a = 0;
			}
		}
		return a;
	}
}
