/*
 * Drives a Facebook panel on a Unity/NGUI screen. Start shows the stored player name, total score
 * and a class badge, then initializes the SDK and polls once a second until SetInit has run. The
 * login state decides which widget groups are shown, and a login fetches the name and avatar and
 * starts RefreshData. RefreshData posts the total score; on success, checkSetScore and a repeating
 * DisplayScroe call trigger QueryScores, whose callback rebuilds the leaderboard rows. Start and
 * ScoresCallback share the rangeClassScore thresholds, and ScoresCallback keeps its row count in
 * RankNum.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FBholder : MonoBehaviour {
   public GameObject UIFBIsLoggedIn;
   public GameObject UIFBIsLoggedInB;
   public GameObject UIFBNotLoggedIn;

   private bool initDone;

   public UILabel UIFBUserName;
   public UITexture UIFBAvatar;
   public UILabel UIScoreSum;
   public UILabel UIMyRank;
   public GameObject ClassMark;
   private int RankNum;
   private bool checkSetScore;
   public GameObject BtnRefresh;

   //Score
   public GameObject ScoreEntryPanel;
   public GameObject ScoreScrollList;

   /// <summary>
   /// Ascending score thresholds, of which six are read. Reaching element i unlocks class level
   /// i+2, so a score below element 0 stays at level 1.
   /// </summary>
   public int[] rangeClassScore;
   List<object> scoresList;
   Dictionary<string, string> profile;

   public UILabel debugLabel;
   string shareLink;
   public string storeIos = ".";
   public string storeGoogle = ".";

   /// <summary>
   /// Reset for each leaderboard row in ScoresCallback; Start declares its own local of the same
   /// name.
   /// </summary>
   private int currentLV = 1;

   void Start() {
      shareLink = storeGoogle;

      // All three groups start hidden, so nothing shows until SetInit picks the right set.
      UIFBIsLoggedIn.SetActive(false);
      UIFBIsLoggedInB.SetActive(false);
      UIFBNotLoggedIn.SetActive(false);

      UIFBUserName.text = ProjectDataControl.userName;
      UIMyRank.text = "-";
      UIScoreSum.text = "$ " + ProjectDataControl.scoreSumAll.ToString("n0");

      // Hides badges Lv1 through Lv7 so that only the one chosen below stays visible.
      for(int i = 1; i<8; i++) {
         ClassMark.transform.FindChild("Lv"+i).gameObject.SetActive(false);
      }

      // Each check overrides the one before, so the last threshold reached wins. With thresholds
      // 100, 200, 300 and so on, a total of 250 passes elements 0 and 1, giving level 3.
      int currentLV = 1;
      if(rangeClassScore[0] <= ProjectDataControl.scoreSumAll) currentLV = 2;
      if(rangeClassScore[1] <= ProjectDataControl.scoreSumAll) currentLV = 3;
      if(rangeClassScore[2] <= ProjectDataControl.scoreSumAll) currentLV = 4;
      if(rangeClassScore[3] <= ProjectDataControl.scoreSumAll) currentLV = 5;
      if(rangeClassScore[4] <= ProjectDataControl.scoreSumAll) currentLV = 6;
      if(rangeClassScore[5] <= ProjectDataControl.scoreSumAll) currentLV = 7;
      ClassMark.transform.FindChild("Lv"+currentLV).gameObject.SetActive(true);

      // The poll first runs after 0.2 s, then every second, and calls SetInit itself while
      // initDone is false. SetInit sets the flag and cancels the poll, so it ends after the first
      // SetInit completes.
      FB.Init(SetInit, onHideUnity);
      InvokeRepeating("LoginCheck", 0.2f, 1f);
   }

   void LoginCheck() {
      if(!initDone) SetInit();
   }

   private void SetInit()
   {
      Debug.Log("FB Init done.");

      if(FB.IsLoggedIn) {
         Debug.Log("FB Logged In");
         DealWithFBMenus(true);
      } else {
         DealWithFBMenus(false);
      }
      initDone = true;
      CancelInvoke("LoginCheck");
   }

   /// <summary>
   /// Registered as the SDK's hide callback. It freezes time-scaled gameplay while the game is
   /// hidden and restores normal speed when the game is shown again.
   /// </summary>
   private void onHideUnity(bool isGameShown)
   {
      if(!isGameShown) {
            //pause the game
            Time.timeScale = 0;
      } else {
            //start the game back up - we're getting focus again
            Time.timeScale = 1;
      }
   }

   public void FBlogin()
   {
      FB.Login("email,publish_actions,user_friends", AuthCallback);
   }

   void AuthCallback(FBResult result)
   {
      // The branch depends on FB.IsLoggedIn rather than on the result, so a cancelled dialog
      // leaves the logged-out group showing.
      if (FB.IsLoggedIn) {
         Debug.Log("FB login worked!");
         DealWithFBMenus(true);
         RefreshData();
      } else {
         Debug.Log("FB login Fail");
         DealWithFBMenus(false);
      }
   }

   void DealWithFBMenus(bool isLoggedIn)
   {
      if(isLoggedIn) {
         if(UIFBIsLoggedIn || UIFBNotLoggedIn) {
            UIFBIsLoggedIn.SetActive(true);
            UIFBIsLoggedInB.SetActive(true);
            UIFBNotLoggedIn.SetActive(false);

            // Starts two independent requests, for the name and a 64x64 avatar, whose callbacks
            // may arrive in either order. It then starts a score refresh.
            FB.API("/me?fields=id,name", Facebook.HttpMethod.GET, DealWithUserName);
            FB.API(Util.GetPictureURL("me", 64, 64), Facebook.HttpMethod.GET, DealWithProfilePicture);

            RefreshData();
         }
      } else {
         if(UIFBIsLoggedIn || UIFBNotLoggedIn) {
            UIFBIsLoggedIn.SetActive(false);
            UIFBIsLoggedInB.SetActive(false);
            UIFBNotLoggedIn.SetActive(true);
         }
      }
   }

   void DealWithUserName(FBResult result)
   {
      // On an error the same request is sent again with this method as the callback, so it repeats
      // until a request succeeds.
      if (result.Error != null) {
         Debug.Log("Problem with getting user name");
         // Let's just try again
         FB.API("/me?fields=id,name", Facebook.HttpMethod.GET, DealWithUserName);
         return;
      }

      // Expects a "name" key in the profile. The name is cached in ProjectDataControl and saved
      // under PlayerPrefs key "2". ScoresCallback later compares the label text against row names
      // to find the player's rank.
      profile = Util.DeserializeJSONProfile(result.Text);
      UIFBUserName.text = profile["name"];

      ProjectDataControl.userName = profile["name"];
      PlayerPrefs.SetString("2", ProjectDataControl.userName);
   }

   void DealWithProfilePicture(FBResult result)
   {
      if (result.Error != null) {
         Debug.Log("Problem with getting profile picture");
         // Let's just try again
         FB.API(Util.GetPictureURL("me", 64, 64), Facebook.HttpMethod.GET, DealWithProfilePicture);
         return;
      }

      UIFBAvatar.GetComponent<UITexture>().mainTexture = result.Texture;
   }

   public void QueryScores()
   {
      // Requests up to 30 app score entries. ScoresCallback reads each entry as a dictionary
      // holding "score" and a nested "user" with "name" and "id".
      FB.API("/app/scores?fields=score,user.limit(30)", Facebook.HttpMethod.GET, ScoresCallback);
   }

   void ScoresCallback(FBResult result) {
      Debug.Log("Scores callback: " + result.Text);
      debugLabel.text = result.Text;

      scoresList = Util.DeserializeScores(result.Text);

      // Old rows are destroyed before new ones are built. RankNum, which both positions and
      // numbers the rows, is reset here.
      foreach (Transform child in ScoreScrollList.transform) {
         RankNum = 0;
         Destroy(child.gameObject);
      }

      foreach (object t in scoresList) {
         Dictionary<string, object> rowScore = (Dictionary<string, object>) t;
         Dictionary<string, object> rowUser = (Dictionary<string, object>) rowScore["user"];

         GameObject objRow = Instantiate(ScoreEntryPanel) as GameObject;
         objRow.transform.parent = ScoreScrollList.transform;
         // Rows stack downward 70 units apart: the first row (RankNum 0) sits at y 0 and the third
         // at y -140. The rank is pre-incremented below, so the first row shows 1.
         objRow.transform.localPosition = new Vector3(0,-RankNum*70,0);
         objRow.transform.localScale = new Vector3(1,1,1);

         Transform tRank = objRow.transform.FindChild("Rank").transform;
         Transform tFriendName = objRow.transform.FindChild("FriendName").transform;
         Transform tFriendScore = objRow.transform.FindChild("FriendScore").transform;

         UILabel labelRank = tRank.GetComponent<UILabel>();
         UILabel labelFriendName = tFriendName.GetComponent<UILabel>();
         UILabel labelFriendScore = tFriendScore.GetComponent<UILabel>();

         labelRank.text = (++RankNum).ToString();
         labelFriendName.text = rowUser["name"].ToString();
         // "#,##0" turns 1234567 into "1,234,567" and 0 into "0".
         labelFriendScore.text = "$ " + string.Format("{0:#,##0}", rowScore["score"]);

         // Applies the same threshold rule as Start to this row's score, converting the boxed JSON
         // value on each comparison.
         currentLV = 1;
         if(rangeClassScore[0] <= System.Convert.ToInt32(rowScore["score"])) currentLV = 2;
         if(rangeClassScore[1] <= System.Convert.ToInt32(rowScore["score"])) currentLV = 3;
         if(rangeClassScore[2] <= System.Convert.ToInt32(rowScore["score"])) currentLV = 4;
         if(rangeClassScore[3] <= System.Convert.ToInt32(rowScore["score"])) currentLV = 5;
         if(rangeClassScore[4] <= System.Convert.ToInt32(rowScore["score"])) currentLV = 6;
         if(rangeClassScore[5] <= System.Convert.ToInt32(rowScore["score"])) currentLV = 7;
         GameObject objImgLV = objRow.transform.FindChild("Class_Main/Lv"+currentLV.ToString()).gameObject;
         objImgLV.SetActive(true);

         Transform tFriendAvatar = objRow.transform.FindChild("FriendAvatar").transform;
         UITexture _Texture = tFriendAvatar.GetComponent<UITexture>();
         // Each row sends its own avatar request. The delegate captures this row's _Texture, so
         // each response is applied to the row that requested it.
         FB.API (Util.GetPictureURL(rowUser["id"].ToString(), 64, 64), Facebook.HttpMethod.GET, delegate(FBResult pictureResult) {
            if (pictureResult.Error != null) Debug.Log (pictureResult.Error);
            else   _Texture.mainTexture = pictureResult.Texture;
         }, null);

         // The player's rank is found by matching display names, and the last matching row wins.
         if(UIFBUserName.text == labelFriendName.text) UIMyRank.text = labelRank.text;

         // Stops the spin started by RefreshData and returns the button to its rest angle.
         BtnRefresh.GetComponent<TweenRotation>().enabled = false;
         BtnRefresh.transform.localRotation = Quaternion.identity;
      }
   }

   public void SetScore()
   {
      Dictionary<string, string> scoreData = new Dictionary<string, string>();
      // Posts the stored total. On success, the flag and the repeating DisplayScroe call (1 s
      // delay, then every 0.5 s) trigger a single leaderboard query.
      scoreData["score"] = ProjectDataControl.scoreSumAll.ToString();
      FB.API("/me/scores", Facebook.HttpMethod.POST, delegate(FBResult result) {
            Debug.Log("Score submit result: " + result.Text);
            if(result.Error == null) {
               checkSetScore = true;
               InvokeRepeating("DisplayScroe", 1f, 0.5f);
            }
      }, scoreData);
   }

   public void RefreshData() {
      BtnRefresh.GetComponent<TweenRotation>().enabled = true;
      SetScore();
   }

   /// <summary>
   /// Polls the flag set by SetScore's callback. The first tick that sees it queries once, clears
   /// the flag and stops the repeat.
   /// </summary>
   void DisplayScroe() {
      if(checkSetScore) {
         QueryScores();
         checkSetScore = false;
         CancelInvoke("DisplayScroe");
      }
   }

   public void CancelSetScore() {
      // Stops any pending leaderboard poll. GotoLobby waits 0.2 s, then loads the scene "refresh"
      // followed by "2_lobby".
      CancelInvoke("DisplayScroe");
      StartCoroutine("GotoLobby");
   }

   IEnumerator GotoLobby()
   {
      yield return new WaitForSeconds(0.2f);
      Application.LoadLevel("refresh");
      Application.LoadLevel("2_lobby");
   }

   public void FBlogout()
   {
      // The cached name becomes a fixed prefix plus "0" and a digit from 1 to 9, because integer
      // Random.Range excludes its upper bound; a roll of 4 appends "04". The name is saved under
      // key "2" before FB.Logout.
      string s = "MERCENARY";
      s += "0"+Random.Range(1,10);

      ProjectDataControl.userName = s;
      PlayerPrefs.SetString("2", ProjectDataControl.userName);

      FB.Logout();
   }

   public void ShareWithFriends() {
      // Posts a feed story that links to shareLink, which Start sets to storeGoogle.
      FB.Feed(
         "",
         shareLink,
         "BATTLE OF DRY LAKE 24",
         "Single-player FPS Game.\nI'm playing this game, come and join",
         "",
         "https://scontent.xx.fbcdn.net/v/t1.0-9/15230565_1325617687502559_8828520920445387072_n.jpg?oh=0ed275450e4766357242feef771a7bc8&oe=58D02B07"
      );
   }

   public void InviteFriends() {
      // Opens the SDK's request dialog with only a message and a title set.
      FB.AppRequest(
         message: "BATTLE OF DRY LAKE 24",
         title: "Invite your firends to join you"
      );
   }
}
