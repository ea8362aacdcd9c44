/*
 * Places a marker 7 units above the path node before the current level's node. If isMoved is set,
 * DogMove walks the marker to the current node and starts a bob after two seconds. Otherwise it
 * jumps there and bobs at once. DogMove clears isMoved, so the walk plays once per request.
 */
using UnityEngine;
using System.Collections;

public class TitlePath : MonoBehaviour {
	
	/// <summary>
	/// Being static, this value persists across scene loads; Start reads it and DogMove resets it.
	/// </summary>
	public static bool isMoved = false;

	public Transform[] path;
	private GameObject levelOneButton;
	private float levelOneButtonPos;
	private float dogPos;
	private int current_level = 1;
	// Use this for initialization
	void Start (){
		current_level = GameDataManager.Instance.getCurrentLevelNum ();
		Debug.Log ("current_level: " + current_level);
		//动态路径
		levelOneButton = GameObject.Find ("1").gameObject;
		levelOneButtonPos = levelOneButton.transform.position.y;
		dogPos = this.transform.localPosition.y;

		// 初始化dog的位置
		if(current_level >=2)
			this.gameObject.transform.localPosition = new Vector3(path[current_level-2].localPosition.x,path[current_level-2].localPosition.y+7,path[current_level-2].localPosition.z);
        else
            this.gameObject.transform.localPosition = new Vector3(path[0].localPosition.x, path[0].localPosition.y + 7, path[0].localPosition.z);

        // On levels 5, 8 and 10, the walk is cancelled while the matching Guidedata flag is false,
        // so the marker jumps straight to its node.
        switch (GameDataManager.Instance.getLevelNumber())
        {
            case 5:
                if (!Guidedata.guide_is_select_spin)
                    isMoved = false;
                break;
            case 8:
                if (!Guidedata.guide_is_select_snow)
                    isMoved = false;
                break;
            case 10:
                if(!Guidedata.guide_is_select_cookit)
                    isMoved = false;
                break;
            default:
                break;
        }
        if (isMoved)
        {
            DogMove();
        }else
        {
            // Mathf.Min caps the index at the last node, so levels beyond the path length stay on
            // the final node.
            this.gameObject.transform.localPosition = new Vector3(path[Mathf.Min(current_level, path.Length)-1].localPosition.x,path[Mathf.Min(current_level, path.Length)-1].localPosition.y+7,path[Mathf.Min(current_level, path.Length)-1].localPosition.z);
            doAnimation();
        }
	}
	
	void OnDrawGizmos () {
        iTween.DrawPath(path);
    }

	void DogMove(){
		current_level = GameDataManager.Instance.getCurrentLevelNum ();

		if(current_level == 0)
			transform.position = new Vector3(path[0].position.x,path[0].position.y+7,path[0].position.z);
		else if (current_level > 0 && current_level < path.Length) {
			// Only the end point of this two-node path is passed to iTween, which moves linearly
			// in local space for 1.5 seconds.
			Transform[] litpath = new Transform[2];
			litpath [0] = path [current_level-2].transform;
			litpath [1] = path [current_level-1].transform;
			float fromPos = dogPos-levelOneButtonPos;
			iTween.MoveTo (gameObject,iTween.Hash("position",new Vector3 (litpath[1].localPosition.x,litpath[1].localPosition.y+7,litpath[1].localPosition.z),"time",1.5f,"easeType",iTween.EaseType.linear,"islocal",true));
			StartCoroutine("playNextLevel");
		}else
			transform.localPosition = new Vector3(path[path.Length-1].localPosition.x,path[path.Length-1].localPosition.y+7,path[path.Length-1].localPosition.z);

		isMoved = false;
	}

	IEnumerator playNextLevel()
	{
		// The bob starts only after the 1.5-second walk has finished.
		yield return new WaitForSeconds(2);
		doAnimation();
    }

	private void doAnimation()
	{
		// Ping-pongs the world y position between its current value and 5 units higher, 1.5
		// seconds each way, without end.
		iTween.MoveTo (gameObject,iTween.Hash("y",gameObject.transform.position.y + 5 ,"looptype",iTween.LoopType.pingPong,"time",1.5f,"easeType",iTween.EaseType.linear));
	}
}
