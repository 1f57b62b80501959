/*
 * Syncs player records with Parse cloud classes and draws a ten-row leaderboard in Unity UI.
 * Coupon redemption is a chain: ParseCouponInfoCheck finds the code in GameCouponInfo and checks
 * its expiry and stock, then ParseUsedCouponLoad compares it with the user's dash-joined
 * GameUsedCoupon list, and if it is absent, appends it and lowers Amount. Outcomes go out through
 * EM_GameSystem.couponLoadStatus: 1 granted, 2 already used, 3 no stock, 4 unknown code, 5
 * expired. ParseSave and ParseSaveGoldEggCheck insert or update one GameBoard row per UserId.
 * ParseTopBoardLoadStart runs a coroutine that animates loading text and then calls one of the two
 * board loaders. The em_ fields are written by one call and read by later async continuations, so
 * the chained methods depend on them.
 */
using UnityEngine;
using System.Collections;
using Parse;
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;




public class UnityParseManager : MonoBehaviour {


	/// <summary>
	/// Snapshots of local-player values, taken before each query so the continuations can write
	/// them out.
	/// </summary>
	string em_UserID;
	string em_UserName;
	int em_GamePoint;
	int em_GameTime;
	int em_GameLevel;
	int em_AvaterNumber;
	/// <summary>
	/// Coupon ID with a leading "-", ready to append to the stored UsedCoupon string.
	/// </summary>
	string em_UsedCoupon;
	string em_UsedCouponList;
	/// <summary>
	/// Result of the most recent CountAsync. Every method writes it and then picks insert or update
	/// from it.
	/// </summary>
	int queryCount;

	/// <summary>
	/// One text line per rank. The loops and the Limit(10) queries keep indices in the range 0 to
	/// 9.
	/// </summary>
	public Text[] boardLineText = new Text[10];
	public Text t10B_MainText;
	public GameObject[] t10B_Image_GO = new GameObject[10];
	public GameObject top10Board_Panel_GO;
	public Sprite[] avaterSprite = new Sprite[10];

	/// <summary>
	/// Cache of the last loaded board. ParseGameBoardLoad redraws from it when it skips the query.
	/// </summary>
	string[] userTopName = new string[10];
	string[] userTopTime = new string[10];
	int[] userTopLevel = new int[10];
	/// <summary>
	/// Number of cached rows. Zero makes the cache path show "No Top User Data!".
	/// </summary>
	int topBoardCount;
	/// <summary>
	/// Compared with DateTime.Now.Minute, which runs from 0 to 59.
	/// </summary>
	int parseTimeSafeLoad;

	string[] conponStrArr;
	/// <summary>
	/// Coupon resolved by the latest check. "0" marks no current coupon.
	/// </summary>
	string em_couponID;
	/// <summary>
	/// Item amount from the coupon row, copied to EM_GameSystem.couponItemCount when the coupon is
	/// granted.
	/// </summary>
	int em_couponParam1;
	/// <summary>
	/// Expiry held as a yyyymmdd integer, so plain integer comparison orders it like a date.
	/// </summary>
	int em_couponExDate;
	int em_couponAmount;
	ParseObject em_couponRow;

	int em_GoldEggCount;
	public GameObject eM_GameManager_GO;
	/// <summary>
	/// Both board buttons stay non-interactable while a board load is being started.
	/// </summary>
	public Button gMP_TopBoard_Btn;
	public Button gMP_TopBoard_Level_Btn;
	
	// Use this for initialization
	public void Awake () {
		// 61 can never equal a minute value, so while this holds, ParseGameBoardLoad always takes
		// the query branch.
		parseTimeSafeLoad = 61;
		topBoardCount = 0;
		em_couponParam1 = 0;
		em_couponID = "0";
		// Keeps the manager alive across scene loads, so the cached board and coupon fields
		// survive.
		DontDestroyOnLoad (this.gameObject);
		
	}

	/// <summary>
	/// Appends one coupon ID to the user's GameUsedCoupon row, or creates the row if none exists.
	/// For example, a stored "-A1" plus "B2" becomes "-A1-B2".
	/// </summary>
	public void ParseUsedCouponSave(string usedCoupon) {
		em_UserID = Social.localUser.id;
		em_UserName = Social.localUser.userName;
		em_UsedCoupon ="-"+ usedCoupon; 
		
		// Counts first so that an existing row is updated instead of a second one being inserted.
		var query2 = ParseObject.GetQuery("GameUsedCoupon").WhereEqualTo ("UserId", em_UserID);
		
		query2.CountAsync ().ContinueWith(t=>
		                                  {
			queryCount = t.Result;
			if(queryCount <=0) {
				
				var insert_score = new ParseObject ("GameUsedCoupon");
				insert_score ["UserId"] = em_UserID;
				insert_score ["UserName"] = em_UserName;
				insert_score ["UsedCoupon"] = em_UsedCoupon;
				insert_score.SaveAsync();
			}
			else {
				var query = ParseObject.GetQuery("GameUsedCoupon").WhereEqualTo ("UserId", em_UserID);
				query.FindAsync().ContinueWith(t2 =>
				                               {
					IEnumerable<ParseObject> results = t2.Result;
					
					foreach (ParseObject result in results) {
						// Concatenates the stored value with the new "-ID" and updates every
						// matching row.
						result["UsedCoupon"] = result["UsedCoupon"] + em_UsedCoupon;
						result.SaveAsync();
					}
				});
				
			}
			
			
		});
	}

	/// <summary>
	/// Expects ParseCouponInfoCheck to have set em_couponID, em_couponAmount and em_couponRow, and
	/// uses all three.
	/// </summary>
	public void ParseUsedCouponLoad()
	{
		em_UserID = Social.localUser.id;
		em_UserName = Social.localUser.userName;
		
		var query2 = ParseObject.GetQuery("GameUsedCoupon").WhereEqualTo ("UserId", em_UserID);
		
		query2.CountAsync ().ContinueWith(t=>
		                                  {
			queryCount = t.Result;
			if(queryCount <=0) {
				
				var insert_score = new ParseObject ("GameUsedCoupon");
				insert_score ["UserId"] = em_UserID;
				insert_score ["UserName"] = em_UserName;
				// A first redemption writes the list directly. It does not go through
				// ParseUsedCouponSave.
				insert_score ["UsedCoupon"] = "-"+em_couponID;
				insert_score.SaveAsync();
				// Takes one from the coupon row's remaining stock after granting it.
				em_couponRow["Amount"] = em_couponAmount - 1;
				em_couponRow.SaveAsync();
				EM_GameSystem.couponLoadStatus = 1;
				EM_GameSystem.couponItemCount = em_couponParam1;
			}
			else {
				var query = ParseObject.GetQuery("GameUsedCoupon").WhereEqualTo ("UserId", em_UserID);
				query.FindAsync().ContinueWith(t2 =>
				                               {
					IEnumerable<ParseObject> results = t2.Result;
					
					foreach (ParseObject result in results) {
						
						
						em_UsedCouponList = result.Get<string>("UsedCoupon");
						// A list of "-A1-B2" splits into "", "A1" and "B2". The leading empty
						// entry never matches a real ID.
						conponStrArr = em_UsedCouponList.Split('-');
						
						
						for(int i = 0; i < conponStrArr.Length; i++) {
							
							if(conponStrArr[i] == em_couponID)
							{
								// Already redeemed: status 2. The return leaves this continuation,
								// so nothing is saved and no stock is taken.
								em_couponID = "0";
								EM_GameSystem.couponLoadStatus = 2;
								return;
							}
							
						}
						
						// Not found in the list. ParseUsedCouponSave counts again, finds this row
						// and appends the ID.
						ParseUsedCouponSave(em_couponID);
						em_couponRow["Amount"] = em_couponAmount - 1;
						em_couponRow.SaveAsync();
						
						EM_GameSystem.couponLoadStatus = 1;
						EM_GameSystem.couponItemCount = em_couponParam1;
						
					}
				});
				
			}
			
			
		});
		
	}

	/// <summary>
	/// Entry point of the coupon chain. It resets the status to 0 and the item count to 1 before
	/// any query.
	/// </summary>
	public void ParseCouponInfoCheck(string couponCode)
	{

		EM_GameSystem.couponLoadStatus = 0;
		EM_GameSystem.couponItemCount = 1;

		var query2 = ParseObject.GetQuery("GameCouponInfo").WhereEqualTo ("CouponCode", couponCode);
		
		query2.CountAsync ().ContinueWith(t=>
		                                  {
			queryCount = t.Result;
			// No row has this code: status 4.
			if(queryCount <=0) {
				em_couponID = "0";
				EM_GameSystem.couponLoadStatus = 4;
			}
			else {
				var query = ParseObject.GetQuery("GameCouponInfo").WhereEqualTo ("CouponCode", couponCode);
				query.FindAsync().ContinueWith(t2 =>
				                               {
					IEnumerable<ParseObject> results = t2.Result;
					
					foreach (ParseObject result in results) {
						em_couponID = result.Get<string>("CouponID");
						em_couponParam1 = result.Get<int>("Param1");
						em_couponExDate = result.Get<int>("ExpirationDate");
						
						int Date_Year = System.DateTime.Today.Year;
						int Date_Month = System.DateTime.Today.Month;
						int Date_Day = System.DateTime.Today.Day;
						
						// Today as yyyymmdd. Month 3 and day 9 add 309 to year*10000.
						int Date_Now = Date_Year * 10000 + Date_Month * 100 + Date_Day;
						
						
						Debug.Log(em_couponExDate + " 비교 "+Date_Now);
						
						// Strictly earlier than today counts as expired, so a coupon is still
						// valid on its expiry date. The return skips the stock check.
						if(em_couponExDate < Date_Now)
						{
							EM_GameSystem.couponLoadStatus = 5;
							return;
						}
						
						em_couponAmount = result.Get<int>("Amount");
						em_couponRow = result; // ParseUsedCouponLoad takes one from its Amount once the coupon is granted
						
					}
					
					// Stock remains, so the used-list check follows. Otherwise status 3 reports no
					// stock.
					if(em_couponAmount > 0)
					{
						ParseUsedCouponLoad();
					}
					else
					{
						EM_GameSystem.couponLoadStatus = 3;
					}
					
					
				});
				
			}
			
			
		});
	
	}

	/// <summary>
	/// Writes the player's run to GameBoard. totalTime is truncated to whole seconds, so 125.9
	/// becomes 125.
	/// </summary>
	public void ParseSave(float totalTime) {

		em_UserID = Social.localUser.id;
		em_UserName = Social.localUser.userName;
		em_GameTime = (int) totalTime;
		em_GameLevel = EM_GameSystem.eggMoneyFarmLevel;
		em_GoldEggCount = EM_GameSystem.goldEggCount;
		em_AvaterNumber = EM_GameSystem.avaterNumber;
		em_AvaterNumber = 1;
		
		var query2 = ParseObject.GetQuery("GameBoard").WhereEqualTo ("UserId", em_UserID);
		
		query2.CountAsync ().ContinueWith(t=>
		                                  {
			queryCount = t.Result;
			if(queryCount <=0) {
				
				var insert_score = new ParseObject ("GameBoard");
				insert_score ["UserId"] = em_UserID;
				insert_score ["UserName"] = em_UserName;
				insert_score ["GameTime"] = em_GameTime;
				insert_score ["GameLevel"] = em_GameLevel; 
				insert_score ["GoldEggCount"] = em_GoldEggCount;
				insert_score ["AvaterNumber"] = em_AvaterNumber;
				insert_score.SaveAsync();
			}
			else {
				var query = ParseObject.GetQuery("GameBoard").WhereEqualTo ("UserId", em_UserID);
				query.FindAsync().ContinueWith(t2 =>
				                               {
					IEnumerable<ParseObject> results = t2.Result;
					
					foreach (ParseObject result in results) {
						int parseTime_ss = result.Get<int>("GameTime");
						
						// A lower GameTime is better, because the time board sorts ascending. A
						// stored 300 and a new 250 replaces time, level and avatar.
						if(parseTime_ss > em_GameTime)
						{
							result["GameTime"] = em_GameTime;
							result["GameLevel"] = em_GameLevel;
							result["AvaterNumber"] = em_AvaterNumber;
							result.SaveAsync();
						}
						else
						{
							int parseLevel = result.Get<int>("GameLevel");
							
							// A higher server level is pulled into local state and reapplied
							// through LevelCheckUpdate. Otherwise the local level is written out.
							if(parseLevel > em_GameLevel)
							{
								EM_GameSystem.eggMoneyFarmLevel = parseLevel;
								eM_GameManager_GO.GetComponent<EM_GameManager> ().LevelCheckUpdate();
								
							}
							else
							{
								result["GameLevel"] = em_GameLevel;
								result.SaveAsync();
							}
							
							// In this branch the local gold egg count always overwrites the server
							// value.
							result["GoldEggCount"] = em_GoldEggCount;
							result.SaveAsync();
							
						}
						
					}
				});
				
			}
			
			
		});
		
	}

	/// <summary>
	/// Reconciles the gold egg count with GameBoard. A new row gets a GameTime of 8000.
	/// </summary>
	public void ParseSaveGoldEggCheck() {


		em_UserID = Social.localUser.id;
		em_UserName = Social.localUser.userName;
		em_GameTime = 8000;
		em_GameLevel = EM_GameSystem.eggMoneyFarmLevel;
		em_GoldEggCount = EM_GameSystem.goldEggCount;
		em_AvaterNumber = EM_GameSystem.avaterNumber;
		em_AvaterNumber = 1;


		
		var query2 = ParseObject.GetQuery("GameBoard").WhereEqualTo ("UserId", em_UserID);
		
		query2.CountAsync ().ContinueWith(t=>
		                                  {
			queryCount = t.Result;
			if(queryCount <=0) {
				
				var insert_score = new ParseObject ("GameBoard");
				insert_score ["UserId"] = em_UserID;
				insert_score ["UserName"] = em_UserName;
				insert_score ["GameTime"] = em_GameTime;
				insert_score ["GameLevel"] = em_GameLevel; 
				insert_score ["GoldEggCount"] = em_GoldEggCount;
				insert_score ["AvaterNumber"] = em_AvaterNumber;
				insert_score.SaveAsync();
			}
			else {
				var query = ParseObject.GetQuery("GameBoard").WhereEqualTo ("UserId", em_UserID);
				query.FindAsync().ContinueWith(t2 =>
				                               {
					IEnumerable<ParseObject> results = t2.Result;
					
					foreach (ParseObject result in results) {

						
						int parseGoldCount = result.Get<int>("GoldEggCount");
						// A higher server count wins and both sides get one more. With a server
						// value of 5 and a local value of 3, both become 6.
						if(parseGoldCount > em_GoldEggCount)
						{
							
							EM_GameSystem.goldEggCount = parseGoldCount + 1;
							eM_GameManager_GO.GetComponent<EM_GameManager> ().goldEggCount_Text_GO.GetComponent<Text>().text = EM_GameSystem.goldEggCount.ToString() + " GoldEgg";
							result["GoldEggCount"] = parseGoldCount + 1;
							result.SaveAsync();
							
						}
						else
						{
							
							// Otherwise the local count is written to the server.
							result["GoldEggCount"] = em_GoldEggCount;
							result.SaveAsync();
							
						}
						
					}
				});
				
			}
			
			
		});
		
	}

	/// <summary>
	/// inpupBardNum 1 picks the time board, and any other value picks the level board. All ten
	/// lines are hidden before the panel opens.
	/// </summary>
	public void ParseTopBoardLoadStart(int inpupBardNum)
	{
		gMP_TopBoard_Btn.interactable = false;
		gMP_TopBoard_Level_Btn.interactable = false;
		for(int i = 0; i < 10; i++)
		{
			boardLineText[i].gameObject.SetActive(false);
		}
		top10Board_Panel_GO.SetActive(true);


		// Loading goes through the coroutine so the animated text plays before the query.
		StartCoroutine(BoardLoadStartplay(inpupBardNum));
		
	}

	/// <summary>
	/// Builds up "Loading..." over four 0.5 second steps, starts the chosen loader, and restores
	/// the title 0.5 seconds later.
	/// </summary>
	IEnumerator BoardLoadStartplay ( int boardNum)
	{

		t10B_MainText.text = "--- EggMoney Top user Board ---";
		t10B_MainText.gameObject.SetActive(true);
		
		// Replaces the title set just above before any frame passes.
		t10B_MainText.text = "Loading ";
		yield return new WaitForSeconds(0.5f);
		t10B_MainText.text = "Loading Top";
		yield return new WaitForSeconds(0.5f);
		t10B_MainText.text = "Loading Top User";
		yield return new WaitForSeconds(0.5f);
		t10B_MainText.text = "Loading Top User Data";
		yield return new WaitForSeconds(0.5f);
		t10B_MainText.text = "Loading Top User Data...";

		if (boardNum == 1) {
			ParseGameBoardLoad();
		} else {
			ParseGameBoardLoad_Level();
		}

		yield return new WaitForSeconds(0.5f);
		t10B_MainText.text = "--- EggMoney Top user Board ---";
		
	}


	/// <summary>
	/// Time board. It queries the ten lowest GameTime rows unless the minute check sends it to the
	/// cached arrays.
	/// </summary>
	public void ParseGameBoardLoad() {

		if (parseTimeSafeLoad != System.DateTime.Now.Minute) {			
			var query = ParseObject.GetQuery("GameBoard").OrderBy ("GameTime").Limit (10);
			
			query.FindAsync().ContinueWith(t =>
			                               {
				IEnumerable<ParseObject> results = t.Result;
				
				int bordCount = 0;
				
				foreach (ParseObject result in results) {
					bordCount++;
					// bordCount is the 1-based rank. bordCount - 1 indexes the arrays, which
					// Limit(10) keeps in bounds.
					userTopName[bordCount - 1] = result.Get<string>("UserName");
					
					int parseTime_ss = result.Get<int>("GameTime");
					
					userTopLevel[bordCount - 1] = result.Get<int>("GameLevel");
					
					
					TimeSpan time = TimeSpan.FromSeconds(parseTime_ss);
					// Seconds become "h: m: s", so 3725 shows as "1: 2: 5".
					string timeConvert = time.Hours + ": " + time.Minutes + ": " + time.Seconds;
					userTopTime[bordCount - 1] = timeConvert;
					
					boardLineText[bordCount - 1].gameObject.SetActive(true);
					// Builds lines such as "1th :  1: 2: 5 [ name / 7 Lv ]".
					boardLineText[bordCount - 1].text = string.Concat(
						bordCount, "th :  ", 
						userTopTime[bordCount - 1], 
						" [ ",
						userTopName[bordCount - 1],
						" / ",
						userTopLevel[bordCount - 1],
						" Lv ]"
						);

					topBoardCount = bordCount;
					
				}
			});
		} 
		else {
			// Redraws from the cache filled by an earlier query.
			if(topBoardCount > 0)
			{
				
				for(int i = 0; i < topBoardCount; i++) {
					
					boardLineText[i].gameObject.SetActive(true);
					boardLineText[i].text = string.Concat(
						i + 1, "th :  ", 
						userTopTime[i], 
						" [ ",
						userTopName[i],
						" / ",
						userTopLevel[i],
						" Lv ]"
						);
					
					
				}
				
			}
			else {
				boardLineText[0].gameObject.SetActive(true);
				boardLineText[0].text = "No Top User Data!";
			}
		}

		// Runs once the query is issued. The continuation fills the lines afterwards.
		gMP_TopBoard_Btn.interactable = true;
		gMP_TopBoard_Level_Btn.interactable = true;


		
	}
	
	/// <summary>
	/// Level board. It takes the ten highest GameLevel rows, always queries, and puts the level
	/// first in each line.
	/// </summary>
	public void ParseGameBoardLoad_Level() {



			var query = ParseObject.GetQuery("GameBoard").OrderByDescending ("GameLevel").Limit (10);
			
			query.FindAsync().ContinueWith(t =>
			                               {
				IEnumerable<ParseObject> results = t.Result;
				
				int bordCount = 0;
				
				foreach (ParseObject result in results) {
					bordCount++;
					userTopName[bordCount - 1] = result.Get<string>("UserName");
					
					int parseTime_ss = result.Get<int>("GameTime");



					userTopLevel[bordCount - 1] = result.Get<int>("GameLevel");
					
					
					TimeSpan time = TimeSpan.FromSeconds(parseTime_ss);
					string timeConvert = time.Hours + ": " + time.Minutes + ": " + time.Seconds;
					userTopTime[bordCount - 1] = timeConvert;
					


					boardLineText[bordCount - 1].gameObject.SetActive(true);
					boardLineText[bordCount - 1].text = string.Concat(
						bordCount, "th :  ", 
						userTopLevel[bordCount - 1],
						" Lv[ ",
						userTopName[bordCount - 1],
						" / ",
						userTopTime[bordCount - 1],
						" ]"
						);
					// Also refreshes the shared cache arrays and count, which the time board's
					// cache path then redraws in its own format.
					topBoardCount = bordCount;
					
				}
			});

		gMP_TopBoard_Btn.interactable = true;
		gMP_TopBoard_Level_Btn.interactable = true;
		
		
	}

	/// <summary>
	/// Closes the board by hiding every line and then the panel.
	/// </summary>
	public void Top10BoardQuit()
	{

		for(int i = 0; i < 10; i ++)
		{
			boardLineText[i].gameObject.SetActive(false);
		}

		top10Board_Panel_GO.SetActive(false);

	}



	/// <summary>
	/// Sets score to 77777 on every GameScore row named "Panda".
	/// </summary>
	public void ParseSave_2() {
		
		var query = ParseObject.GetQuery("GameScore").WhereEqualTo ("name", "Panda");
		
		query.FindAsync().ContinueWith(t =>
		                               {
			IEnumerable<ParseObject> results = t.Result;
			
			foreach (ParseObject result in results) {
				result["score"] = 77777;
				result.SaveAsync();
			}
		});
	}
	
	/// <summary>
	/// Removes the score field from every GameScore row named "DelTest".
	/// </summary>
	public void ParseDelete() {
		
		var query = ParseObject.GetQuery("GameScore").WhereEqualTo ("name", "DelTest");
		
		query.FindAsync().ContinueWith(t =>
		                               {
			IEnumerable<ParseObject> results = t.Result;
			
			
			foreach (ParseObject result in results) {
				result.Remove ("score");
				result.SaveAsync();
				
			}
		});
	}
	
	/// <summary>
	/// Counts the GameScore rows named "Panda". The result stays inside the continuation.
	/// </summary>
	public void ParseCount() {
		
		var query2 = ParseObject.GetQuery("GameScore").WhereEqualTo ("name", "Panda");
		
		query2.CountAsync ().ContinueWith(t=>
		                                  {
			int result = t.Result;
			
		});
	}
	
}
