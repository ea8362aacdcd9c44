/*
 * Shows the current level's collection goals in up to six UI slots. Awake records the span between
 * slot 0 and slot 5. splitData then parses the level's levelTarget entry into tarData, and
 * InitTarget fills the slots from it. OnEnable and setLevelTarget repeat the parse, hide and fill
 * steps only when Commondata.isGotoPlayPanel is set. tarData is the state shared by these steps,
 * so splitData must run before InitTarget.
 */
using UnityEngine;
using System.Collections.Generic;

public class TargetManager : MonoBehaviour {
	public UISprite[] TargetGroup;
	public UILabel[] TargetTypeUILable;
	public UISprite[] skin;
	public UILabel TargetName;

	private float distance;

	private Vector3 startTargetAniPos;
	private Vector3 endTargetAniPos;

	/// <summary>
	/// Holds one entry per level, at index level number minus one. Each entry is
	/// "type,count,goal,...", with every goal written as "piece-amount". For example,
	/// "1,2,4-20,2-20" gives type 1 and two goals: piece 4 with amount 20 and piece 2 with amount
	/// 20. count must not exceed the number of goals that follow.
	/// </summary>
	private string[] levelTarget = new string[]{
	/*1-10*/"1,1,1-15","1,1,3-20","1,1,5-22","1,2,4-20,2-20","1,2,3-22,2-18","1,2,4-24,5-25","1,2,2-25,5-12","1,2,6-20,5-20","1,2,3-20,2-20","1,2,2-20,6-20",
	/*11-20*/"1,3,1-21,3-21,4-21","1,2,7-4,4-26","1,2,7-3,5-25","1,2,3-30,6-30","1,1,8-2","1,2,10-1,11-1","1,2,4-24,6-24","1,2,1-20,12-20","1,2,12-20,4-24","1,2,1-40,12-25",
	/*21-30*/"1,2,6-30,12-20","1,3,2-40,12-26,5-20","1,2,12-18,14-5","1,2,6-40,12-20","1,2,7-3,12-10","1,3,4-25,2-25,18-10","1,3,2-25,4-25,20-25","1,2,7-6,2-20","1,3,12-20,6-30,5-30","1,1,13-1",
	/*31-40*/"1,1,12-25","1,3,2-40,5-40,12-20","1,4,2-40,3-40,12-28,7-6","1,2,26-6,5-25","1,3,1-30,3-30,13-1","1,3,20-6,3-30,6-30","1,3,13-1,2-25,5-25","1,3,7-3,4-30,6-30","1,2,1-35,2-35","1,1,8-4",
	/*41-50*/"1,2,6-30,12-28","1,1,12-30","1,4,2-30,5-30,6-30,12-16","1,2,21-4,6-40","1,3,2-30,6-30,7-6","1,2,12-33,5-33","1,2,26-8,1-35","1,4,8-1,9-1,10-1,11-1","1,2,20-15,6-30","1,2,1-35,3-35",
	/*51-60*/"1,2,1-30,4-30","1,2,2-35,3-35","1,3,2-40,3-40,4-40","1,2,21-3,7-3","1,2,21-3,3-30","1,3,9-2,11-2,3-35","1,3,12-25,2-35,5-35","1,3,7-6,1-35,4-35","1,3,21-6,3-40,2-40","1,1,8-4",
	/*61-70*/"1,2,7-8,12-20","1,2,1-25,3-25","1,3,2-40,4-40,20-35","1,2,12-20,20-15","1,3,2-33,3-33,13-1","1,2,16-9,1-45","1,2,3-32,2-32","1,3,21-5,4-40,6-40","1,2,12-15,5-35","1,2,23-12,1-40",
	/*71-80*/"1,1,12-16","1,3,13-1,21-2,2-35","1,4,21-5,7-2,1-30,5-30","1,2,13-1,7-3","1,3,21-8,1-30,6-30","1,2,21-6,1-45","1,3,24-5,2-40,6-40","1,3,8-1,10-1,4-40","1,3,7-5,2-35,6-35","1,4,4-30,2-30,6-25,5-25",
	/*81-90*/"1,4,3-30,5-30,12-18,21-5","1,4,1-25,3-25,7-4,21-5","1,4,5-35,3-35,7-2,21-5","1,4,2-30,3-30,12-10,21-3","1,4,1-30,6-30,7-4,21-4","1,3,12-22,1-45,2-45","1,2,26-4,3-35","1,2,21-8,6-30","1,2,12-18,22-4","1,2,1-40,2-40",
	/*91-100*/"1,4,3-30,5-30,12-20,21-6","1,3,1-40,5-40,21-4","1,4,3-40,6-40,7-4,21-10","1,4,3-40,4-40,7-5,21-3","1,3,2-40,3-40,21-12","1,3,7-4,3-40,4-40","1,3,12-31,1-40,4-40","1,2,22-8,6-45","1,3,26-5,2-30,5-30","1,2,13-1,5-40",
	/*101-110*/"1,3,17-5,18-5,3-30","1,2,20-16,22-4","1,4,1-35,6-35,3-35,7-8","1,2,8-3,9-3","1,3,4-40,5-40,23-5","1,2,13-1,2-25","1,2,1-20,6-20","1,2,3-25,5-25","1,2,8-2,9-2","1,2,12-10,4-25",
	/*111-120*/"1,4,1-40,2-40,3-40,12-25","1,4,1-40,3-40,5-40,21-8","1,3,1-40,2-40,21-8","1,4,2-35,3-35,6-35,12-20","1,2,3-30,6-30","1,2,20-20,4-30","1,2,3-40,2-40","1,2,15-5,16-5","1,4,8-1,9-1,10-1,11-1","1,3,12-25,1-25,4-25",
	/*121-130*/"1,2,20-15,4-30","1,2,3-33,6-33","1,2,1-30,5-30","1,3,8-2,11-2,2-30","1,4,3-25,4-25,14-3,15-3","1,2,4-25,2-25","1,2,21-6,5-45","1,3,16-5,19-5,18-5","1,2,13-1,1-30","1,3,22-12,4-40,2-40",
	/*131-140*/"1,3,20-20,4-30,5-30","1,2,6-40,5-40","1,3,26-8,4-30,2-30","1,2,8-5,3-30","1,2,3-45,2-45","1,2,3-45,2-45","1,3,20-11,4-40,2-40","1,4,8-1,9-1,10-1,11-1","1,3,13-1,4-40,6-40","1,3,26-10,2-32,5-32",
	/*141-150*/"1,2,1-45,2-45","1,2,12-20,5-45","1,2,22-18,4-45","1,3,8-2,11-2,3-40","1,3,20-20,4-45,5-45","1,2,3-35,4-35","1,4,8-1,9-1,10-1,11-1","1,2,13-1,1-40","1,3,25-2,6-40,5-40","1,3,20-1,1-45,2-45",
	/*151-160*/"1,1,12-26","1,1,12-19","1,1,11-3","1,1,12-18","1,2,2-60,21-4","1,1,12-44","1,2,23-5,24-5","1,1,12-28","1,2,2-40,21-5","1,1,10-3",
	/*161-170*/"1,1,12-46","1,2,12-30,13-1","1,1,10-3","1,4,1-40,2-30,4-40,21-10","1,1,12-45","1,1,12-22","1,1,12-41","1,1,12-18","1,3,2-25,7-4,21-12","1,1,12-43",
	/*171-180*/"1,1,12-45","1,1,12-30","1,1,8-4","1,4,1-55,2-28,4-55,21-10","1,4,1-20,3-20,5-20,7-10","1,2,2-40,21-14","1,3,2-30,21-6,22-3","1,1,12-23","1,1,11-3","1,1,12-16",
	/*181-190*/"1,2,21-12,22-8","1,1,12-12","1,1,20-24","1,2,4-29,21-9","1,1,12-72","1,3,1-50,4-50,7-7","1,1,8-2","1,1,12-57","1,1,12-40","1,4,1-35,2-35,4-35,21-11",
	/*191-200*/"1,1,12-37","1,1,12-47","1,1,9-3","1,1,12-29","1,1,12-44","1,1,12-31","1,1,12-36","1,2,1-88,21-18","1,1,10-3","1,1,12-54",
	/*201-210*/"1,3,2-30,7-6,21-14","1,1,9-3","1,1,12-47","1,2,2-90,21-12","1,1,12-32","1,1,12-42","1,1,12-34","1,2,2-35,21-17","1,1,12-40","1,2,2-30,21-16",
	/*211-220*/"1,3,1-50,5-50,12-10","1,4,2-50,3-50,20-25,21-9","1,4,4-30,6-30,7-6,12-25","1,3,3-40,6-40,21-4","1,4,1-35,6-35,12-10,20-12","1,3,3-30,4-30,12-10","1,2,23-5,24-5","1,4,2-40,4-40,7-3,12-23","1,3,3-50,6-50,22-15","1,2,12-30,13-1",
	/*221-230*/"1,1,12-55","1,1,12-43","1,1,8-4","1,1,12-40","1,1,8-5","1,2,12-10,21-7","1,2,1-99,21-18","1,1,12-39","1,3,1-35,12-38,21-4","1,1,8-13",
	/*231-240*/"1,1,12-57","1,4,1-35,2-35,4-35,21-11","1,1,12-37","1,1,21-8","1,2,12-9,13-1","2,2,1-55,6-55","1,1,12-46","1,1,12-62","1,2,7-14,27-10","1,4,2-65,4-65,21-10,27-20",
	/*241-250*/"1,1,12-35","1,3,3-50,4-50,7-8","1,1,8-6","1,1,12-40","1,2,23-5,24-5","1,3,16-6,18-6,21-32","1,1,12-20","1,2,21-18,27-50","1,1,9-6","1,2,2-40,21-32",
	/*251-260*/"1,1,12-38","1,1,12-33","1,1,20-22","1,1,12-68","1,1,12-19","1,2,21-12,28-16","1,1,11-3","1,1,12-57","1,1,8-7","1,3,16-5,17-5,21-19",
	/*261-270*/"1,1,8-2","1,1,12-62","1,3,3-60,21-14,27-21","1,1,12-31","1,1,12-34","1,1,12-69","1,1,8-3","1,1,12-40","1,1,12-14","1,1,12-21"};
	/// <summary>
	/// Reused for every level; ClearData empties it before each parse so the previous level's goals
	/// do not pile up.
	/// </summary>
	private TargetData tarData = new TargetData();

	// Use this for initialization
	void Awake() {
		// These positions are read before adjustPos moves any slot, so the layout span comes from
		// the scene's own placement of slots 0 and 5. TargetGroup therefore needs at least six
		// entries.
		startTargetAniPos = TargetGroup[0].transform.localPosition;
		endTargetAniPos = TargetGroup[5].transform.localPosition;
		distance = Mathf.Abs(startTargetAniPos.x - endTargetAniPos.x);
		splitData();
		InitTarget();
	}
	void OnEnable(){
		// The flag is cleared before rebuilding, so each request refreshes only once; without the
		// flag, enabling keeps the targets already shown.
		if(Commondata.isGotoPlayPanel){
			Commondata.isGotoPlayPanel = false;
			splitData ();
			ClearTarget ();
			InitTarget ();
		}
	}

	/// <summary>
	/// Performs the same guarded refresh as OnEnable, for callers that do not re-enable the object.
	/// </summary>
	public void setLevelTarget(){
		if (Commondata.isGotoPlayPanel) {
			Commondata.isGotoPlayPanel = false;
			splitData ();
			ClearTarget ();
			InitTarget ();
		}
	}

	void ClearData() {
		tarData.targetType = 0;
		tarData.pieceNumbers = 0;
		tarData.pieceNames.Clear();
		tarData.piecePerNumbers.Clear();
	}

	void splitData() {
		ClearData();
		// Every number goes through int.Parse, so a malformed field throws a FormatException.
		string[] dataArray = levelTarget[GameDataManager.Instance.getLevelNumber() - 1].Split(',');
		tarData.targetType = int.Parse(dataArray[0]);
		tarData.pieceNumbers = int.Parse(dataArray[1]);
		// Goals start at field 2, after the type and count fields.
		for (int i=0; i<tarData.pieceNumbers;i++) {
			string[] pieceData = dataArray[i + 2].Split('-');
			tarData.pieceNames.Add(int.Parse(pieceData[0]));
			tarData.piecePerNumbers.Add(int.Parse(pieceData[1]));
		}
	}

	void ClearTarget() {
		// Hides all six slots so that slots left over from a level with more goals disappear;
		// InitTarget re-enables only the ones needed.
		for (int i = 0; i < 6; i++) {
			TargetGroup[i].gameObject.SetActive(false);
		}
	}

	void InitTarget() {
		// Only types 1 and 2 set a heading; any other value logs an error and leaves the previous
		// text.
		if(tarData.targetType==1){
			TargetName.text="Target";
		}else if(tarData.targetType==2){
			TargetName.text="Weapon";
		}else{
			Debug.LogError("targetType config error");
		}
		string target="";
		for (int i=0;i<tarData.pieceNumbers;i++) {
			TargetGroup[i].gameObject.SetActive(true);
			// The background child is named "bg" for slot 0 and "bg 1", "bg 2" and so on after
			// that; Find depends on these exact names.
			if(i==0){
				target="bg";
			}else{
				target="bg "+i;
			}
			UISprite image = TargetGroup[i].transform.Find(target).GetComponent<UISprite>();
			// Piece numbers are 1-based: piece 4 uses the sprite of skin[3].
			image.spriteName = skin[tarData.pieceNames[i]-1].spriteName;
			// An amount of 0 leaves the count label blank.
			if(tarData.piecePerNumbers[i]!=0){
				TargetTypeUILable[i].text="x "+tarData.piecePerNumbers[i];
			}else{
				TargetTypeUILable[i].text=string.Empty;
			}
		}
		
		adjustPos ();
	}

	void adjustPos() {
		for (int i=0;i<tarData.pieceNumbers;i++) {
			// Splits the recorded span into pieceNumbers equal cells and centres slot i in cell i,
			// at start.x + (2i+1)·distance/(2n). With distance 300 and two goals, the slots sit at
			// start.x+75 and start.x+225. y and z keep slot 0's original values.
			TargetGroup[i].transform.localPosition=new Vector3(startTargetAniPos.x+(2*i+1)*distance/(tarData.pieceNumbers*2),startTargetAniPos.y,startTargetAniPos.z);
		}
	}

	/// <summary>
	/// Holds one parsed levelTarget entry; pieceNames and piecePerNumbers are parallel lists that
	/// both hold pieceNumbers items after splitData.
	/// </summary>
	public class TargetData {
		public int targetType;
		public int pieceNumbers;
		public List<int> pieceNames=new List<int>();
		public List<int> piecePerNumbers=new List<int>();
	}
}
