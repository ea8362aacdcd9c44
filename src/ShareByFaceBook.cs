/*
 * Opens a share dialog whose message is built from the share URL, the app's bundle identifier and
 * the stored level number plus one.
 */
using UnityEngine;

public class ShareByFaceBook : MonoBehaviour 
{
	public GameUIManager gm;

	public void ShareButton()
	{
		UM_ShareUtility.ShareMedia("Share to Friends",
		                           "I found a Cool Match Game,the link is " + GameData.googleShareUrl + Application.identifier +  " , I was on " + 
		                           (GameDataManager.Instance.getLevelNumber()+1) +
		                           " Stage. Wish play with you.Come join me!");
	}
}
