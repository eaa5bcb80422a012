/*
 * A simpler Facebook login widget. Start hides both groups and initializes the SDK, and SetInit or
 * a later login decides which group to show. When logged in, it fetches the user's name and stores
 * it in ProjectDataControl and PlayerPrefs. It posts no scores, builds no leaderboard and loads no
 * avatar.
 */
using UnityEngine;
using System.Collections.Generic;

public class FBloginCheck : MonoBehaviour {
   public GameObject UIFBIsLoggedIn;
   public GameObject UIFBNotLoggedIn;

   Dictionary<string, string> profile; // FB profile

   string shareLink;
   public string storeIos = ".";
   public string storeGoogle = ".";

   void Start() {
      // Sharing uses only the Google store link.
      shareLink = storeGoogle;

      UIFBIsLoggedIn.SetActive(false);

      UIFBNotLoggedIn.SetActive(false);

      // There is no polling fallback here, so both groups stay hidden until the SDK calls SetInit.
      FB.Init(SetInit, onHideUnity);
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
   }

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
      // Requests the same permissions as FBholder except friend access.
      FB.Login("email,publish_actions", AuthCallback);
   }

   void AuthCallback(FBResult result)
   {
      if (FB.IsLoggedIn) {
         Debug.Log("FB login worked!");
         DealWithFBMenus(true);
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
            UIFBNotLoggedIn.SetActive(false);

            // A name lookup only; the response replaces the cached name that FBholder.Start
            // displays.
            FB.API("/me?fields=id,name", Facebook.HttpMethod.GET, DealWithUserName);
         }
      } else {
         if(UIFBIsLoggedIn || UIFBNotLoggedIn) {
            UIFBIsLoggedIn.SetActive(false);
            UIFBNotLoggedIn.SetActive(true);
         }
      }
   }

   void DealWithUserName(FBResult result)
   {
      // Retries at once with the same callback after each error until a request succeeds.
      if (result.Error != null) {
         Debug.Log("Problem with getting user name");
         // Let's just try again
         FB.API("/me?fields=id,name", Facebook.HttpMethod.GET, DealWithUserName);
         return;
      }

      profile = Util.DeserializeJSONProfile(result.Text);

      // Uses the same key "2" as FBholder, so both components read and write one stored name.
      ProjectDataControl.userName = profile["name"];
      PlayerPrefs.SetString("2", ProjectDataControl.userName);
   }

   public void ShareWithFriends() {
      FB.Feed(
         "",
         shareLink,
         "BATTLE OF DRY LAKE 24",
         "Single-player FPS Game.\nI'm playing this game, come and join",
         "",
         "https://scontent.xx.fbcdn.net/v/t1.0-9/15230565_1325617687502559_8828520920445387072_n.jpg?oh=0ed275450e4766357242feef771a7bc8&oe=58D02B07"
      );
   }
}
