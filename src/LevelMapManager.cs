/*
 * Saves one level's configuration as an XML file under Assets/Resources/LevelData, and loads it
 * back into the GameManager, BoardLayout and WinningConditions objects passed in.
 * CreateLevelMapXmlFile builds a Level root with three children. The infor element holds board
 * size and type settings as attributes. The LevelMap element holds the caller's pre-serialized
 * grid strings. The LevelTarget element holds WinningConditions flags and their details.
 * readLevelMapXmlFile loads the same file as a Resources TextAsset named by the level number and
 * writes parsed values straight into the passed objects. The reader finds LevelMap children by
 * position but LevelTarget children by name, so the writer's LevelMap append order and its
 * LevelTarget tag names must stay in step with the reader. CreateFile is a separate helper that
 * writes a string to a file.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.IO;

/// <summary>
/// Declares no fields: the two XML methods are static and take every object they read or fill as
/// parameters, so no level data lives on the asset itself.
/// </summary>
public class LevelMapManager : ScriptableObject
{

	void Start ()
	{
		DontDestroyOnLoad (this);
	}
	
	
	/// <summary>
	/// Writes change_value as the whole content of path combined with name. The false argument
	/// makes StreamWriter overwrite an existing file instead of appending, and the text is encoded
	/// as ASCII. Flush and Close push the text out and release the file handle before the method
	/// returns.
	/// </summary>
	public void CreateFile (string path, string name, string change_value)    //创建文件
	{
		TextWriter OpenedFile = new StreamWriter (Path.Combine (path, name), false, System.Text.Encoding.ASCII);
		OpenedFile.Write (change_value);
		OpenedFile.Flush ();
		OpenedFile.Close ();
	}

	/// <summary>
	/// Builds the level's XML and saves it as levelnumber.xml. Grid strings are stored verbatim as
	/// text and are not checked here; only infor attributes and LevelTarget values are formatted,
	/// using ToString. Bools therefore become True or False, which bool.Parse in
	/// readLevelMapXmlFile accepts. The five trailing string parameters default to empty, and an
	/// empty string still produces its element, so every LevelMap child keeps its fixed position.
	/// </summary>
	public static void CreateLevelMapXmlFile (GameManager _gm, WinningConditions _wc, int _width, int _height, int _numberoOfActiveType, string levelnumber, string normalPieceString, string pStrength, string panelArray, string pieceArray, string colorArray, string multiPanelArray, string colorWeightString, string emptyPieceString = "", string subPanelTBString = "", string subPanelLRString = "", string conveyRowString = "", string snowMonsterSkinString = "")
	{
		// Reused as the tag name for array entries. Each loop sets it to Element0, Element1 and so
		// on, but the reader ignores these names and takes entries by child order.
		string Element = "Element";

		XmlDocument xmlDoc = new XmlDocument ();

		XmlDeclaration xmlDecl = xmlDoc.CreateXmlDeclaration ("1.0", "utf-8", null);

		//创建节点  
		XmlNode levelnode = xmlDoc.CreateElement ("Level");
		XmlNode infornode, leveltargetnode;
		XmlElement xe1, xe2, xe3;
		XmlAttribute xa1, xa2, xa3, xa4, xa5;

		// The reader pulls each infor attribute by name, so attribute order does not matter, but
		// the element's first child matters.
		infornode = xmlDoc.CreateElement ("infor");

		xa1 = xmlDoc.CreateAttribute ("LevelNumber");
		xa1.Value = levelnumber;

		xa2 = xmlDoc.CreateAttribute ("Width");
		xa2.Value = _width.ToString ();

		xa3 = xmlDoc.CreateAttribute ("Height");
		xa3.Value = _height.ToString ();

		xa4 = xmlDoc.CreateAttribute ("NumOfActiveType");
		xa4.Value = _numberoOfActiveType.ToString ();

		// Taken from the GameManager rather than a parameter. The reader uses this flag to decide
		// whether a typeWeight child exists.
		xa5 = xmlDoc.CreateAttribute ("IsRandomtype");
		xa5.Value = _gm.isRandomtype.ToString ();

		infornode.Attributes.Append (xa1);
		infornode.Attributes.Append (xa2);
		infornode.Attributes.Append (xa3);
		infornode.Attributes.Append (xa4);
		infornode.Attributes.Append (xa5);
		// typeWeight must be the first child element of infor, because the reader reaches it
		// through FirstChild, not by name. With a typeWeight array of length 3 this writes
		// Element0 to Element2, and the reader rebuilds an int array of 3.
		if (_gm.isRandomtype) {
			XmlElement typeWeight = xmlDoc.CreateElement ("typeWeight");
			infornode.AppendChild (typeWeight);
			for (int i = 0; i < _gm.typeWeight.Length; i++) {
				Element = "Element" + i;
				XmlElement xe = xmlDoc.CreateElement (Element);
				xe.InnerText = _gm.typeWeight [i].ToString ();
				typeWeight.AppendChild (xe);
			}
		}

		// The reader finds LevelMap children only by position (FirstChild, then NextSibling). The
		// order of the appends below is therefore the file format, and inserting or reordering an
		// element would shift every later field in the reader.
		XmlNode levelmapNode = xmlDoc.CreateElement ("LevelMap");

		// Each element is paired with a text node holding the caller's string unchanged. The
		// reader later splits these texts on commas.
		XmlElement elNormalPB = xmlDoc.CreateElement ("normalPiece");
		XmlText xmlNormalPB = xmlDoc.CreateTextNode (normalPieceString);

		XmlElement elPieceStrength = xmlDoc.CreateElement ("pStrength");
		XmlText xmlPieceStrength = xmlDoc.CreateTextNode (pStrength);

		XmlElement elPanel = xmlDoc.CreateElement ("panelArray");
		XmlText xmlPanel = xmlDoc.CreateTextNode (panelArray);

		XmlElement elPiece = xmlDoc.CreateElement ("pieceArray");
		XmlText xmlPiece = xmlDoc.CreateTextNode (pieceArray);

		XmlElement elColor = xmlDoc.CreateElement ("colorArray");
		XmlText xmlColor = xmlDoc.CreateTextNode (colorArray);

		XmlElement elMultiPanel = xmlDoc.CreateElement ("multiPanelArray");
		XmlText xmlMultiPanel = xmlDoc.CreateTextNode (multiPanelArray);

		XmlElement elColorWeight = xmlDoc.CreateElement ("colorWeightString");
		XmlText xmlColorWeight = xmlDoc.CreateTextNode (colorWeightString);

		XmlElement elEmptyPB = xmlDoc.CreateElement ("emptyPieceString");//add for empty pb
		XmlText xmlEmptyPB = xmlDoc.CreateTextNode (emptyPieceString);

		XmlElement elsubPanelTB = xmlDoc.CreateElement ("subPanelTBString");
		XmlText xmlsubPanelTB = xmlDoc.CreateTextNode (subPanelTBString);

		XmlElement elsubPanelLR = xmlDoc.CreateElement ("subPanelLRString");
		XmlText xmlsubPanelLR = xmlDoc.CreateTextNode (subPanelLRString);

		XmlElement elconveyRow = xmlDoc.CreateElement ("conveyRowString");
		XmlText xmlconveyRow = xmlDoc.CreateTextNode (conveyRowString);

		XmlElement elsnowMonsterSkin = xmlDoc.CreateElement ("snowMonsterSkinString");
		XmlText xmlsnowMonsterSkin = xmlDoc.CreateTextNode (snowMonsterSkinString);

		// LastChild is the element just appended, so each text node lands inside its own element
		// and not directly under LevelMap.
		levelmapNode.AppendChild (elNormalPB);
		levelmapNode.LastChild.AppendChild (xmlNormalPB);
		levelmapNode.AppendChild (elPieceStrength);
		levelmapNode.LastChild.AppendChild (xmlPieceStrength);

		levelmapNode.AppendChild (elPanel);
		levelmapNode.LastChild.AppendChild (xmlPanel);

		levelmapNode.AppendChild (elPiece);
		levelmapNode.LastChild.AppendChild (xmlPiece);

		levelmapNode.AppendChild (elColor);
		levelmapNode.LastChild.AppendChild (xmlColor);

		levelmapNode.AppendChild (elMultiPanel);
		levelmapNode.LastChild.AppendChild (xmlMultiPanel);

		levelmapNode.AppendChild (elColorWeight);
		levelmapNode.LastChild.AppendChild (xmlColorWeight);

		// The five optional strings follow the seven required ones. The reader walks them as a
		// chain, going on only while a next sibling is present, so they must keep this order even
		// when empty.
		levelmapNode.AppendChild (elEmptyPB);
		levelmapNode.LastChild.AppendChild (xmlEmptyPB);

		levelmapNode.AppendChild (elsubPanelTB);
		levelmapNode.LastChild.AppendChild (xmlsubPanelTB);

		levelmapNode.AppendChild (elsubPanelLR);
		levelmapNode.LastChild.AppendChild (xmlsubPanelLR);

		levelmapNode.AppendChild (elconveyRow);
		levelmapNode.LastChild.AppendChild (xmlconveyRow);

		levelmapNode.AppendChild (elsnowMonsterSkin);
		levelmapNode.LastChild.AppendChild (xmlsnowMonsterSkin);

		// LevelTarget children are looked up by name, so their order is free, but which elements
		// appear must match the reader. A detail element is written only when its flag is true,
		// and the reader looks for it only under the same flag.
		leveltargetnode = xmlDoc.CreateElement ("LevelTarget");

		// startGameImmediately and isMultiCollectGame have no detail elements and are always
		// written. The reader requires both.
		xe1 = xmlDoc.CreateElement ("startGameImmediately");
		xe1.InnerText = _wc.startGameImmediately.ToString ();
		leveltargetnode.AppendChild (xe1);

		xe1 = xmlDoc.CreateElement ("isMultiCollectGame");
		xe1.InnerText = _wc.isMultiCollectGame.ToString ();
		leveltargetnode.AppendChild (xe1);

		xe1 = xmlDoc.CreateElement ("isTimerGame");
		xe1.InnerText = _wc.isTimerGame.ToString ();
		leveltargetnode.AppendChild (xe1);
		// TimeGiven is written only for timer games, and the reader parses it as a float under the
		// same condition.
		if (_wc.isTimerGame) {
			xe2 = xmlDoc.CreateElement ("TimeGiven");
			xe2.InnerText = _wc.TimeGiven.ToString ();
			leveltargetnode.AppendChild (xe2);
		}

		xe1 = xmlDoc.CreateElement ("isMaxMovesGame");
		xe1.InnerText = _wc.isMaxMovesGame.ToString ();
		leveltargetnode.AppendChild (xe1);
		// allowedMoves is written whatever isMaxMovesGame holds, but the reader parses it only
		// when that flag is true.
		xe2 = xmlDoc.CreateElement ("allowedMoves");
		xe2.InnerText = _wc.allowedMoves.ToString ();
		leveltargetnode.AppendChild (xe2);

		xe1 = xmlDoc.CreateElement ("isScoreGame");
		xe1.InnerText = _wc.isScoreGame.ToString ();
		leveltargetnode.AppendChild (xe1);
		// Score games store five details: scoreRequiredWin and scoreEndsGame as bools, and the
		// target plus two milestones as ints, all read back by the same names.
		if (_wc.isScoreGame) {
			xe2 = xmlDoc.CreateElement ("scoreRequiredWin");
			xe2.InnerText = _wc.scoreRequiredWin.ToString ();
			leveltargetnode.AppendChild (xe2);

			xe2 = xmlDoc.CreateElement ("scoreEndsGame");
			xe2.InnerText = _wc.scoreEndsGame.ToString ();
			leveltargetnode.AppendChild (xe2);

			xe2 = xmlDoc.CreateElement ("scoreToReach");
			xe2.InnerText = _wc.scoreToReach.ToString ();
			leveltargetnode.AppendChild (xe2);

			xe2 = xmlDoc.CreateElement ("scoreMilestone2");
			xe2.InnerText = _wc.scoreMilestone2.ToString ();
			leveltargetnode.AppendChild (xe2);

			xe2 = xmlDoc.CreateElement ("scoreMilestone3");
			xe2.InnerText = _wc.scoreMilestone3.ToString ();
			leveltargetnode.AppendChild (xe2);
		}	

		xe1 = xmlDoc.CreateElement ("isClearShadedGame");
		xe1.InnerText = _wc.isClearShadedGame.ToString ();
		leveltargetnode.AppendChild (xe1);
		// Read back in order as a bool, an int and a bool. The reader requires all three whenever
		// isClearShadedGame is true.
		if (_wc.isClearShadedGame) {
			xe2 = xmlDoc.CreateElement ("shadesRequiredWin");
			xe2.InnerText = _wc.shadesRequiredWin.ToString ();
			leveltargetnode.AppendChild (xe2);

			xe2 = xmlDoc.CreateElement ("shadesRequiredNeed");
			xe2.InnerText = _wc.shadesRequiredNeed.ToString ();
			leveltargetnode.AppendChild (xe2);

			xe2 = xmlDoc.CreateElement ("shadesEndsGame");
			xe2.InnerText = _wc.shadesEndsGame.ToString ();
			leveltargetnode.AppendChild (xe2);
		};	

		xe1 = xmlDoc.CreateElement ("isGetTypesGame");
		xe1.InnerText = _wc.isGetTypesGame.ToString ();
		leveltargetnode.AppendChild (xe1);
		// The numToGet container follows the two bools. An empty numToGet array still writes the
		// container, which the reader turns into a zero-length array.
		if (_wc.isGetTypesGame) {
			xe2 = xmlDoc.CreateElement ("typesRequiredWin");
			xe2.InnerText = _wc.typesRequiredWin.ToString ();
			leveltargetnode.AppendChild (xe2);

			xe2 = xmlDoc.CreateElement ("typeEndsGame");
			xe2.InnerText = _wc.typeEndsGame.ToString ();
			leveltargetnode.AppendChild (xe2);
            if (_wc.isGetTypesGame)
            {
                XmlNode numToGetNode = xmlDoc.CreateElement("numToGet");
                leveltargetnode.AppendChild(numToGetNode);
                // One Element child per array slot, in index order. The reader allocates as many
                // slots as there are children.
                for (int i = 0; i < _wc.numToGet.Length; i++)
                {
                    
                    Element = "Element" + i;
                    XmlElement xe = xmlDoc.CreateElement(Element);
                    xe.InnerText = _wc.numToGet[i].ToString();
                    numToGetNode.AppendChild(xe);
                }
            }
		}

		xe1 = xmlDoc.CreateElement ("isAttackBearGame");
		xe1.InnerText = _wc.isAttackBearGame.ToString ();
		leveltargetnode.AppendChild (xe1);
		// Both details are written under the flag, and AttackCount is stored whatever
		// isHaveAttackCount says.
		if (_wc.isAttackBearGame)
		{
			xe2 = xmlDoc.CreateElement ("isHaveAttackCount");
			xe2.InnerText = _wc.isHaveAttackCount.ToString ();
			leveltargetnode.AppendChild (xe2);

			xe2 = xmlDoc.CreateElement ("AttackCount");
			xe2.InnerText = _wc.AttackCount.ToString ();
			leveltargetnode.AppendChild (xe2);
		}		

		xe1 = xmlDoc.CreateElement ("isTreasureGame");
		xe1.InnerText = _wc.isTreasureGame.ToString ();
		leveltargetnode.AppendChild (xe1);
		// The spawnTreasuerType tag keeps that exact spelling. The reader looks it up with the
		// same string, so changing one side alone would break loading.
		if (_wc.isTreasureGame) {
			xe2 = xmlDoc.CreateElement ("treasureRequiredWin");
			xe2.InnerText = _wc.treasureRequiredWin.ToString ();
			leveltargetnode.AppendChild (xe2);

			xe2 = xmlDoc.CreateElement ("treasureEndsGame");
			xe2.InnerText = _wc.treasureEndsGame.ToString ();
			leveltargetnode.AppendChild (xe2);
			if (_wc.isTreasureGame) {
				XmlNode spawnTreasureTypeNode = xmlDoc.CreateElement ("spawnTreasuerType");
				leveltargetnode.AppendChild (spawnTreasureTypeNode);
				for (int i = 0; i < _wc.spawnTreasuerType.Length; i++) {
					Element = "Element" + i;
					XmlElement xe = xmlDoc.CreateElement (Element);
					xe.InnerText = _wc.spawnTreasuerType [i].ToString ();
					spawnTreasureTypeNode.AppendChild (xe);
				}
			}
			// numOfTreasures, maxOnScreen and chanceToSpawn are parsed back as ints inside the
			// same treasure block.
			xe2 = xmlDoc.CreateElement ("numOfTreasures");
			xe2.InnerText = _wc.numOfTreasures.ToString ();
			leveltargetnode.AppendChild (xe2);

			xe2 = xmlDoc.CreateElement ("maxOnScreen");
			xe2.InnerText = _wc.maxOnScreen.ToString ();
			leveltargetnode.AppendChild (xe2);

			xe2 = xmlDoc.CreateElement ("chanceToSpawn");
			xe2.InnerText = _wc.chanceToSpawn.ToString ();
			leveltargetnode.AppendChild (xe2);

			if (_wc.isTreasureGame) {
				XmlNode treasureGoal = xmlDoc.CreateElement ("treasureGoal");
				leveltargetnode.AppendChild (treasureGoal);
				// Each Vector2 goal becomes the text x,y. For example, (3, 5) is written as 3,5,
				// and the reader splits on the comma to rebuild it.
				for (int i = 0; i < _wc.treasureGoal.Count; i++) {
					Element = "Element" + i;
					XmlElement xe = xmlDoc.CreateElement (Element);
					xe.InnerText = _wc.treasureGoal [i].x + "," + _wc.treasureGoal [i].y;
					treasureGoal.AppendChild (xe);
				}
			}
		}	

		xe1 = xmlDoc.CreateElement ("isChristmasTreeGame");
		xe1.InnerText = _wc.isChristmasTreeGame.ToString ();
		leveltargetnode.AppendChild (xe1);
		// Read back as bool, int and bool under the same tag names.
		if (_wc.isChristmasTreeGame) {
			xe2 = xmlDoc.CreateElement ("christmasTreeRequiredWin");
			xe2.InnerText = _wc.christmasTreeRequiredWin.ToString ();
			leveltargetnode.AppendChild (xe2);

			xe2 = xmlDoc.CreateElement ("christmasTreeRequiredNeed");
			xe2.InnerText = _wc.christmasTreeRequiredNeed.ToString ();
			leveltargetnode.AppendChild (xe2);

			xe2 = xmlDoc.CreateElement ("christmasTreeEndsGame");
			xe2.InnerText = _wc.christmasTreeEndsGame.ToString ();
			leveltargetnode.AppendChild (xe2);
		}	

		xe1 = xmlDoc.CreateElement ("isUpMonsterGame");
		xe1.InnerText = _wc.isUpMonsterGame.ToString ();
		leveltargetnode.AppendChild (xe1);
		// Besides the two bools and two ints, up-monster games store three lists, each under its
		// own container. numOfupMonster holds bools, upMonsterGoal holds x,y pairs, and
		// upMonsterCollected holds ints.
		if (_wc.isUpMonsterGame) {
			xe2 = xmlDoc.CreateElement ("upMonsterRequiredWin");
			xe2.InnerText = _wc.upMonsterRequiredWin.ToString ();
			leveltargetnode.AppendChild (xe2);

			xe2 = xmlDoc.CreateElement ("upMonsterEndsGame");
			xe2.InnerText = _wc.upMonsterEndsGame.ToString ();
			leveltargetnode.AppendChild (xe2);

			XmlNode upMonsterNumSpawn = xmlDoc.CreateElement ("numOfupMonster");
			leveltargetnode.AppendChild (upMonsterNumSpawn);
			// Each bool becomes True or False text, which the reader parses back into a bool array
			// of the same length.
			for (int i = 0; i < _wc.numOfupMonster.Length; i++) {
				Element = "Element" + i;
				XmlElement xe = xmlDoc.CreateElement (Element);
				xe.InnerText = _wc.numOfupMonster [i].ToString ();
				upMonsterNumSpawn.AppendChild (xe);
			}
			xe2 = xmlDoc.CreateElement ("upMonsterMaxOnScreen");
			xe2.InnerText = _wc.upMonsterMaxOnScreen.ToString ();
			leveltargetnode.AppendChild (xe2);

			xe2 = xmlDoc.CreateElement ("upMonsterChanceToSpawn");
			xe2.InnerText = _wc.upMonsterChanceToSpawn.ToString ();
			leveltargetnode.AppendChild (xe2);

			XmlNode upMonsterGoalNode = xmlDoc.CreateElement ("upMonsterGoal");
			leveltargetnode.AppendChild (upMonsterGoalNode);
			// Same x,y text form as treasureGoal, so the reader can share one parsing pattern.
			for (int i = 0; i < _wc.upMonsterGoal.Count; i++) {
				Element = "Element" + i;
				XmlElement xe = xmlDoc.CreateElement (Element);
				xe.InnerText = _wc.upMonsterGoal [i].x + "," + _wc.upMonsterGoal [i].y;
				upMonsterGoalNode.AppendChild (xe);
			}

			XmlNode upMonsterCollectedNode = xmlDoc.CreateElement ("upMonsterCollected");
			leveltargetnode.AppendChild (upMonsterCollectedNode);
			for (int i = 0; i < _wc.upMonsterCollected.Length; i++) {
				Element = "Element" + i;
				XmlElement xe = xmlDoc.CreateElement (Element);
				xe.InnerText = _wc.upMonsterCollected [i].ToString ();
				upMonsterCollectedNode.AppendChild (xe);
			}
		}	

		xe1 = xmlDoc.CreateElement ("isHaveCountDownBoom");
		xe1.InnerText = _wc.isHaveCountDownBoom.ToString ();
		leveltargetnode.AppendChild (xe1);
		// Both details are ints read back only under isHaveCountDownBoom.
		if (_wc.isHaveCountDownBoom) {
			xe2 = xmlDoc.CreateElement ("countDownBoomSpawn");
			xe2.InnerText = _wc.countDownBoomSpawn.ToString ();
			leveltargetnode.AppendChild (xe2);

			xe2 = xmlDoc.CreateElement ("BoomMoves");
			xe2.InnerText = _wc.BoomMoves.ToString ();
			leveltargetnode.AppendChild (xe2);
		}

		xe1 = xmlDoc.CreateElement ("isBossGame");
		xe1.InnerText = _wc.isBossGame.ToString ();
		leveltargetnode.AppendChild (xe1);
		// Boss details: two bools and the totalbloodcount int.
		if (_wc.isBossGame) {
			xe2 = xmlDoc.CreateElement ("isBossRequiredWin");
			xe2.InnerText = _wc.isBossRequiredWin.ToString ();
			leveltargetnode.AppendChild (xe2);

			xe2 = xmlDoc.CreateElement ("bossEndGame");
			xe2.InnerText = _wc.bossEndGame.ToString ();
			leveltargetnode.AppendChild (xe2);

			xe2 = xmlDoc.CreateElement ("totalbloodcount");
			xe2.InnerText = _wc.totalbloodcount.ToString ();
			leveltargetnode.AppendChild (xe2);
		}

		xe1 = xmlDoc.CreateElement ("isColorJellyGame");
		xe1.InnerText = _wc.isColorJellyGame.ToString ();
		leveltargetnode.AppendChild (xe1);
		// The colored-jelly and plain-jelly blocks share one layout: a required-win bool, an end
		// bool and a needed count.
		if (_wc.isColorJellyGame) {
			xe2 = xmlDoc.CreateElement ("isColorJellyRequiredWin");
			xe2.InnerText = _wc.isColorJellyRequiredWin.ToString ();
			leveltargetnode.AppendChild (xe2);

			xe2 = xmlDoc.CreateElement ("isColorJellyEnd");
			xe2.InnerText = _wc.isColorJellyEnd.ToString ();
			leveltargetnode.AppendChild (xe2);

			xe2 = xmlDoc.CreateElement ("needColorJelly");
			xe2.InnerText = _wc.needColorJelly.ToString ();
			leveltargetnode.AppendChild (xe2);
		}

		xe1 = xmlDoc.CreateElement ("isJellyGame");
		xe1.InnerText = _wc.isJellyGame.ToString ();
		leveltargetnode.AppendChild (xe1);
		if (_wc.isJellyGame) {
			xe2 = xmlDoc.CreateElement ("isJellyRequiredWin");
			xe2.InnerText = _wc.isJellyRequiredWin.ToString ();
			leveltargetnode.AppendChild (xe2);

			xe2 = xmlDoc.CreateElement ("isJellyEnd");
			xe2.InnerText = _wc.isJellyEnd.ToString ();
			leveltargetnode.AppendChild (xe2);

			xe2 = xmlDoc.CreateElement ("needJelly");
			xe2.InnerText = _wc.needJelly.ToString ();
			leveltargetnode.AppendChild (xe2);
		}
        
		// Pop-piece and coin spawn values have no flag guarding them and are always written. The
		// reader requires all three in every file.
		xe3 = xmlDoc.CreateElement("isHavePopPiece");
		xe3.InnerText = _wc.isHavePopPiece.ToString();
		leveltargetnode.AppendChild (xe3);

		xe3 = xmlDoc.CreateElement ("PopPieceSpawn");
		xe3.InnerText = _wc.PopPieceSpawn.ToString();
		leveltargetnode.AppendChild(xe3);

		xe3 = xmlDoc.CreateElement ("CoinSpawn");
		xe3.InnerText = _wc.CoinSpawn.ToString();
		leveltargetnode.AppendChild(xe3);

		// The three special-collect goals each store a RequiredWin bool and a Need count, written
		// only under their flag.
		xe1 = xmlDoc.CreateElement ("isCollectSpecialHV");
		xe1.InnerText = _wc.isCollectSpecialHV.ToString ();
		leveltargetnode.AppendChild (xe1);
		if (_wc.isCollectSpecialHV) {
			xe2 = xmlDoc.CreateElement ("SpecialHVRequiredWin");
			xe2.InnerText = _wc.SpecialHVRequiredWin.ToString ();
			leveltargetnode.AppendChild (xe2);

			xe2 = xmlDoc.CreateElement ("SpecialHVNeed");
			xe2.InnerText = _wc.SpecialHVNeed.ToString ();
			leveltargetnode.AppendChild (xe2);
		}

		xe1 = xmlDoc.CreateElement ("isCollectSpecialBoom");
		xe1.InnerText = _wc.isCollectSpecialBoom.ToString ();
		leveltargetnode.AppendChild (xe1);
		if (_wc.isCollectSpecialBoom) {
			xe2 = xmlDoc.CreateElement ("SpecialBoomRequiredWin");
			xe2.InnerText = _wc.SpecialBoomRequiredWin.ToString ();
			leveltargetnode.AppendChild (xe2);

			xe2 = xmlDoc.CreateElement ("SpecialBoomNeed");
			xe2.InnerText = _wc.SpecialBoomNeed.ToString ();
			leveltargetnode.AppendChild (xe2);
		}

		xe1 = xmlDoc.CreateElement ("isCollectSpecialRainbow");
		xe1.InnerText = _wc.isCollectSpecialRainbow.ToString ();
		leveltargetnode.AppendChild (xe1);
		if (_wc.isCollectSpecialRainbow) {
			xe2 = xmlDoc.CreateElement ("SpecialRainbowRequiredWin");
			xe2.InnerText = _wc.SpecialRainbowRequiredWin.ToString ();
			leveltargetnode.AppendChild (xe2);

			xe2 = xmlDoc.CreateElement ("SpecialRainbowNeed");
			xe2.InnerText = _wc.SpecialRainbowNeed.ToString ();
			leveltargetnode.AppendChild (xe2);
		}

		// Random-monster and lollipop goals follow the same pattern: a RequiredWin bool and a
		// needed count under the flag.
		xe1 = xmlDoc.CreateElement ("isRandomMonsterGame");
		xe1.InnerText = _wc.isRandomMonsterGame.ToString ();
		leveltargetnode.AppendChild (xe1);
		if (_wc.isRandomMonsterGame) {
			xe2 = xmlDoc.CreateElement ("randomMonsterRequiredWin");
			xe2.InnerText = _wc.randomMonsterRequiredWin.ToString ();
			leveltargetnode.AppendChild (xe2);

			xe2 = xmlDoc.CreateElement ("randomMonsterNeed");
			xe2.InnerText = _wc.randomMonsterNeed.ToString ();
			leveltargetnode.AppendChild (xe2);
		}

		xe1 = xmlDoc.CreateElement ("isLollipopGame");
		xe1.InnerText = _wc.isLollipopGame.ToString ();
		leveltargetnode.AppendChild (xe1);
		if (_wc.isLollipopGame) {
			xe2 = xmlDoc.CreateElement ("LollipopRequiredWin");
			xe2.InnerText = _wc.LollipopRequiredWin.ToString ();
			leveltargetnode.AppendChild (xe2);

			xe2 = xmlDoc.CreateElement ("lollipopNeed");
			xe2.InnerText = _wc.lollipopNeed.ToString ();
			leveltargetnode.AppendChild (xe2);
		}

		// CanDropCoin and CanPopLeftSteps have no flag. Both are always written and always read.
		xe1 = xmlDoc.CreateElement ("CanDropCoin");
		xe1.InnerText = _wc.CanDropCoin.ToString ();
		leveltargetnode.AppendChild (xe1);

		xe2 = xmlDoc.CreateElement ("CanPopLeftSteps");
		xe2.InnerText = _wc.CanPopLeftSteps.ToString ();
		leveltargetnode.AppendChild (xe2);

        // The reader looks up the elements from here on with a null check, so files without them
        // still load. isSilverCoinGame acts as the marker for the whole silver-coin block, so
        // isCollectSilverCoin must be written alongside it.
        xe1 = xmlDoc.CreateElement("isSilverCoinGame");
        xe1.InnerText = _wc.isSilverCoinGame.ToString();
        leveltargetnode.AppendChild(xe1);

        xe1 = xmlDoc.CreateElement("isCollectSilverCoin");
        xe1.InnerText = _wc.isCollectSilverCoin.ToString();
        leveltargetnode.AppendChild(xe1);
        // Four silver-coin details: two bools and two ints, read back only when
        // isCollectSilverCoin is true.
        if (_wc.isCollectSilverCoin)
        {
            xe2 = xmlDoc.CreateElement("SilverCoinRequiredWin");
            xe2.InnerText = _wc.SilverCoinRequiredWin.ToString();
            leveltargetnode.AppendChild(xe2);

            xe2 = xmlDoc.CreateElement("silverCoinNeed");
            xe2.InnerText = _wc.silverCoinNeed.ToString();
            leveltargetnode.AppendChild(xe2);

            xe3 = xmlDoc.CreateElement("CanDropSilverCoin");
            xe3.InnerText = _wc.CanDropSilverCoin.ToString();
            leveltargetnode.AppendChild(xe3);

            xe3 = xmlDoc.CreateElement("SilverCoinSpawn");
            xe3.InnerText = _wc.SilverCoinSpawn.ToString();
            leveltargetnode.AppendChild(xe3);
        }

        // Written without a detail block. The reader reads it only if the element exists.
        xe3 = xmlDoc.CreateElement("isSnowMonsterGame");
        xe3.InnerText = _wc.isSnowMonsterGame.ToString();
        leveltargetnode.AppendChild(xe3);

        // The tag is isOctopusGame while the field is isOctopusPanelGame, and the reader maps the
        // tag back to the same field. The reader also uses this tag's presence to decide whether
        // to read isCollectChocolate, so the two must be written together.
        xe3 = xmlDoc.CreateElement("isOctopusGame");
        xe3.InnerText = _wc.isOctopusPanelGame.ToString();
        leveltargetnode.AppendChild(xe3);

        xe1 = xmlDoc.CreateElement("isCollectChocolate");
        xe1.InnerText = _wc.isCollectChocolate.ToString();
        leveltargetnode.AppendChild(xe1);
        // Chocolate details are a RequiredWin bool and a needed count.
        if (_wc.isCollectChocolate)
        {
            xe2 = xmlDoc.CreateElement("ChocolateRequiredWin");
            xe2.InnerText = _wc.ChocolateRequiredWin.ToString();
            leveltargetnode.AppendChild(xe2);

            xe2 = xmlDoc.CreateElement("chocolateNeed");
            xe2.InnerText = _wc.chocolateNeed.ToString();
            leveltargetnode.AppendChild(xe2);
        }

		// The reader finds each of the three sections with GetElementsByTagName and takes the
		// first match.
		levelnode.AppendChild (infornode);
		levelnode.AppendChild (levelmapNode);
		levelnode.AppendChild (leveltargetnode);

		xmlDoc.AppendChild (levelnode);//添加到<XML>  
		// The declaration can be placed before DocumentElement only after the root has been
		// appended, so this step must follow the AppendChild above.
		xmlDoc.InsertBefore (xmlDecl, xmlDoc.DocumentElement);

		// A relative path, resolved against the process working directory. Putting the file under
		// Resources/LevelData lets readLevelMapXmlFile load it with Resources.Load using the level
		// number alone, because Resources paths omit the .xml extension.
		string uri = "Assets/Resources/LevelData/" + levelnumber + ".xml";

		// Replaces any existing file for this level number.
		xmlDoc.Save (uri);//XML文档创建完毕！
	}

	/// <summary>
	/// Loads level levelnumber and overwrites fields on the three passed objects, plus the weights
	/// of a NormalPiece component under _gm. Fields guarded by a false flag are not assigned, so
	/// they keep what the objects held before the call. The TextAsset must exist under
	/// Resources/LevelData: Resources.Load returns null for a missing asset, and reading bytes from
	/// it then throws.
	/// </summary>
	public static void readLevelMapXmlFile (string levelnumber, GameManager _gm, WinningConditions _wc, BoardLayout _bl)
	{
		XmlDocument xmlDoc = new XmlDocument ();
		// With no resolver, Load does not fetch any external DTD or entity the file refers to.
		xmlDoc.XmlResolver = null;
		TextAsset levelFileTextAsset = Resources.Load ("LevelData/" + levelnumber) as TextAsset; 
		xmlDoc.Load (new MemoryStream (levelFileTextAsset.bytes));
		
		// The LevelNumber attribute is not read back; only the level number passed in is used.
		XmlNode infornode = xmlDoc.GetElementsByTagName ("infor") [0]; //Read basic inforamtion
		XmlAttributeCollection inforAttr = infornode.Attributes;
		XmlNodeList childNodes = null;
		int childCount = 0;
		// The board size must be set before the sub-panel arrays below are sized from it.
		_gm.boardWidth = int.Parse (inforAttr.GetNamedItem ("Width").Value);
		_gm.boardHeight = int.Parse (inforAttr.GetNamedItem ("Height").Value);
		_gm.NumOfActiveType = int.Parse (inforAttr.GetNamedItem ("NumOfActiveType").Value);
		_gm.isRandomtype = bool.Parse (inforAttr.GetNamedItem ("IsRandomtype").Value);
		if (_gm.isRandomtype) {
			// Attributes are not child nodes, so FirstChild of infor is the typeWeight element.
			// Its children become the weights in document order.
			childNodes = xmlDoc.GetElementsByTagName ("infor") [0].FirstChild.ChildNodes;
			childCount = childNodes.Count;
			_gm.typeWeight = new int[childCount];
			for (int i = 0; i < childCount; i++) {
				_gm.typeWeight [i] = int.Parse (childNodes [i].InnerText);
			}
		}

		// Sub-panel arrays get one more row and column than the board; a 9 by 9 board gives
		// (9+1)*(9+1) = 100 slots. All six arrays are reallocated zeroed here, so slots not filled
		// from the file stay 0, and values from an earlier level are cleared.
		int size = (_gm.boardWidth + 1) * (_gm.boardHeight + 1);
		_bl.subPanelTBArray = new int[size];
		_bl.spTBStrength = new int[size];
		_bl.subPanelLRArray = new int[size];
		_bl.spLRStrength = new int[size];
		_bl.subPanelLRAltArray = new int[size];
		_bl.spLRAltStrength = new int[size];

		// Children are taken by position, matching the writer's append order. The seven nodes up
		// to colorWeight must all be present, or NextSibling returns null and the next access
		// throws.
		XmlNode levelmapnode = xmlDoc.GetElementsByTagName ("LevelMap") [0]; //Read LevelMap  
		XmlNode normalPieceNode = levelmapnode.FirstChild;
		XmlNode pStrengthNode = normalPieceNode.NextSibling;
		XmlNode panelNode = pStrengthNode.NextSibling;
		XmlNode pieceNode = panelNode.NextSibling;
		XmlNode colorNode = pieceNode.NextSibling;
		XmlNode multiPanelNode = colorNode.NextSibling;
		XmlNode colorWeightNode = multiPanelNode.NextSibling;

		// A plain Split keeps empty entries, unlike the optional nodes below. An empty pStrength,
		// panel, piece or color string therefore yields one empty token, which int.Parse rejects.
		string[] pStrengthStr = pStrengthNode.InnerText.Split (',');
		string[] panelStr = panelNode.InnerText.Split (',');
		string[] pieceStr = pieceNode.InnerText.Split (',');
		string[] colorStr = colorNode.InnerText.Split (',');
		string[] multiPanelStr = multiPanelNode.InnerText.Split (',');
		string[] colorWeightStr = colorWeightNode.InnerText.Split (',');
		string[] normalPieceStr = normalPieceNode.InnerText.Split (',');

		// The trailing LevelMap nodes are optional and nested by presence. Files with fewer
		// trailing nodes still load, and each later node is read only if the one before it exists.
		// An empty node (the writer's default) gives no entries.
		// When the empty-piece node is absent, EmptyPieceArray is set to null instead of keeping
		// whatever an earlier level left.
		if (colorWeightNode.NextSibling != null) {
			XmlNode emptyPieceNode = colorWeightNode.NextSibling;
			// Empty-piece entries are True or False text. For example, True,False gives the array
			// {true, false}, and an empty node gives a zero-length array.
			string[] emptyPieceStr = emptyPieceNode.InnerText.Split (new char[] {','}, StringSplitOptions.RemoveEmptyEntries);
			bool[] emptyArray = new bool[emptyPieceStr.Length];
			for (int i = 0; i < emptyPieceStr.Length; i++) {
				emptyArray [i] = bool.Parse (emptyPieceStr [i]);
			}
			_bl.EmptyPieceArray = emptyArray;
			//if there are extra sub panel string to parse then do it
			if (emptyPieceNode.NextSibling != null) {
				// Sub-panel entries are value|strength pairs; 2|1 stores 2 in subPanelTBArray and
				// 1 in spTBStrength at the same index. Entries fill from index 0, and at most size
				// entries fit in the arrays allocated above.
				XmlNode subPanelTBNode = emptyPieceNode.NextSibling;
				string[] subPanelTBStr = subPanelTBNode.InnerText.Split (new char[] {','}, StringSplitOptions.RemoveEmptyEntries);
				for (int i = 0; i < subPanelTBStr.Length; i++) {
					_bl.subPanelTBArray [i] = int.Parse (subPanelTBStr [i].Split ('|') [0]);
					_bl.spTBStrength [i] = int.Parse (subPanelTBStr [i].Split ('|') [1]);
				}
				// TB and LR are read as a pair. Once the TB node exists, LR is taken as its next
				// sibling without a null check.
				XmlNode subPanelLRNode = subPanelTBNode.NextSibling;
				string[] subPanelLRStr = subPanelLRNode.InnerText.Split (new char[] {','}, StringSplitOptions.RemoveEmptyEntries);
				for (int i = 0; i < subPanelLRStr.Length; i++) {
					_bl.subPanelLRArray [i] = int.Parse (subPanelLRStr [i].Split ('|') [0]);
					_bl.spLRStrength [i] = int.Parse (subPanelLRStr [i].Split ('|') [1]);
				}
				// Conveyor rows are plain ints. An empty node assigns a zero-length array.
				if (subPanelLRNode.NextSibling != null) {// Conveyor Read
					XmlNode conveyorNode = subPanelLRNode.NextSibling;
					string[] conveyorStr = conveyorNode.InnerText.Split (new char[] {','}, StringSplitOptions.RemoveEmptyEntries);
					int[] conveyerRowInt = new int[conveyorStr.Length];
					for (int i = 0; i < conveyorStr.Length; i++) {
						conveyerRowInt [i] = int.Parse (conveyorStr [i]);
					}
					_bl.conveyRowArray = conveyerRowInt;
					//Snow Monster Read
					if (conveyorNode.NextSibling != null) {
						// Skin values are stored in snowPanelSkinArray as ints, in document order.
						XmlNode snowMonsterSkinNode = conveyorNode.NextSibling;
						string[] snowMonsterSkinStr = snowMonsterSkinNode.InnerText.Split (new char[] {','}, StringSplitOptions.RemoveEmptyEntries);
						int[] snowMonsterSkinInt = new int[snowMonsterSkinStr.Length];
						for (int i = 0; i < snowMonsterSkinStr.Length; i++) {
							snowMonsterSkinInt [i] = int.Parse (snowMonsterSkinStr [i]);
						}
						_bl.snowPanelSkinArray = snowMonsterSkinInt;
					}
				}
			}
		} else {
			_bl.EmptyPieceArray = null;
		}

		// Each array is built in full and then assigned, so the BoardLayout fields receive new
		// objects rather than being edited in place.
		List<int> normalPieceList = new List<int>(normalPieceStr.Length);
		int[] pieceStrength = new int[pStrengthStr.Length];
		int[] panelArray = new int[panelStr.Length];
		int[] pieceArray = new int[pieceStr.Length];
		int[] colorArray = new int[colorStr.Length];
		BoardLayout.MultiPanelArray[] multiPanelArray = new BoardLayout.MultiPanelArray[multiPanelStr.Length];
		List<BoardLayout.WeightedLayout> colorWeight = new List<BoardLayout.WeightedLayout>(colorWeightStr.Length);

		// The parsed list replaces the weights of the first NormalPiece component found on the
		// GameManager's object or its children. The cast expects such a component to be present.
		for(int i = 0; i < normalPieceStr.Length; i++)
		{
			normalPieceList.Add(int.Parse(normalPieceStr[i]));
		}
		((NormalPiece)_gm.gameObject.GetComponentInChildren(typeof(NormalPiece))).weights = normalPieceList;
		for (int i = 0; i < pStrengthStr.Length; i++) {
			pieceStrength [i] = int.Parse (pStrengthStr [i]);
		}
		_bl.pStrength = pieceStrength;
		for (int i = 0; i < panelStr.Length; i++) {
			panelArray [i] = int.Parse (panelStr [i]);
		}
		_bl.panelArray = panelArray;
		for (int i = 0; i < pieceStr.Length; i++) {
			pieceArray [i] = int.Parse (pieceStr [i]);
		}
		_bl.pieceArray = pieceArray;
		for (int i = 0; i < colorStr.Length; i++) {
			colorArray [i] = int.Parse (colorStr [i]);
		}
		_bl.colorArray = colorArray;
		// Each cell is either 0 for no stack or a space-separated list of panel|strength pairs.
		// For example, 3|1 5|2 gives panelArray [3, 5] and pStrength [1, 2], with both lists
		// sharing indices.
		for (int i = 0; i < multiPanelStr.Length; i++) {
			if (multiPanelStr [i].Equals ("0")) {
				multiPanelArray [i] = new BoardLayout.MultiPanelArray ();
				multiPanelArray [i].panelArray = new List<int> (0);
				multiPanelArray [i].pStrength = new List<int> (0);
			} else {
				string[] multiPanelStack = multiPanelStr [i].Split (' ');
				multiPanelArray [i] = new BoardLayout.MultiPanelArray ();
				multiPanelArray [i].panelArray = new List<int> (multiPanelStack.Length);
				multiPanelArray [i].pStrength = new List<int> (multiPanelStack.Length);
				for (int j = 0; j < multiPanelStack.Length; j++) {
					multiPanelArray [i].panelArray.Add (int.Parse (multiPanelStack [j].Split ('|') [0]));
					multiPanelArray [i].pStrength.Add (int.Parse (multiPanelStack [j].Split ('|') [1]));
				}
			}
		}
		_bl.multiPanelArray = multiPanelArray;
		childCount = 0;
		// Each cell gets its own WeightedLayout, so no two entries share one weights list.
		for (int i = 0; i < colorWeightStr.Length; i++) {
			BoardLayout.WeightedLayout newLayout = new BoardLayout.WeightedLayout ();
			childCount = colorWeightStr [i].Length;
			// False is the exact text bool.ToString writes, and it marks a cell without weights.
			// Any other text is read as a weight list, with useWeights set to true.
			if (colorWeightStr [i].Equals ("False")) {
				newLayout.useWeights = false;
				newLayout.weights = new List<int> (0);
				colorWeight.Add (newLayout);
			} else {
				// Weights are space-separated, and the loop stops one short, so the last token is
				// never parsed. For "4 6 " with a trailing space, Split gives 4, 6 and an empty
				// token, and the weights become 4 and 6.
				string[] weightStack = colorWeightStr [i].Split (' ');
				newLayout.useWeights = true;
				for (int j = 0; j < weightStack.Length - 1; j++) {
					newLayout.weights.Add (int.Parse (weightStack [j]));
				}
				colorWeight.Add (newLayout);
			}
		}
		_bl.colorWeight = colorWeight;
		
		// Unlike LevelMap, these elements are fetched by name, so their order in the file does not
		// matter. SelectSingleNode with a bare name matches a direct child element.
		XmlNode leveltargetnode = xmlDoc.GetElementsByTagName ("LevelTarget") [0];//Read LevelTarget  
		
		// Flag elements read without a null check must exist in every file. If one is missing,
		// SelectSingleNode returns null and reading InnerText throws.
		_wc.startGameImmediately = bool.Parse (leveltargetnode.SelectSingleNode ("startGameImmediately").InnerText);
		_wc.isMultiCollectGame = bool.Parse (leveltargetnode.SelectSingleNode ("isMultiCollectGame").InnerText);
		_wc.isTimerGame = bool.Parse (leveltargetnode.SelectSingleNode ("isTimerGame").InnerText);
		if (_wc.isTimerGame) {
			// TimeGiven is the only float value in this block; the other details are ints or
			// bools.
			_wc.TimeGiven = float.Parse (leveltargetnode.SelectSingleNode ("TimeGiven").InnerText);
		}

		_wc.isMaxMovesGame = bool.Parse (leveltargetnode.SelectSingleNode ("isMaxMovesGame").InnerText);
		if (_wc.isMaxMovesGame) {
			// allowedMoves is read only for max-moves levels, even though the writer always stores
			// it.
			_wc.allowedMoves = int.Parse (leveltargetnode.SelectSingleNode ("allowedMoves").InnerText);
		}

		_wc.isScoreGame = bool.Parse (leveltargetnode.SelectSingleNode ("isScoreGame").InnerText);
		if (_wc.isScoreGame) {
			_wc.scoreRequiredWin = bool.Parse (leveltargetnode.SelectSingleNode ("scoreRequiredWin").InnerText);
			_wc.scoreEndsGame = bool.Parse (leveltargetnode.SelectSingleNode ("scoreEndsGame").InnerText);
			_wc.scoreToReach = int.Parse (leveltargetnode.SelectSingleNode ("scoreToReach").InnerText);
			_wc.scoreMilestone2 = int.Parse (leveltargetnode.SelectSingleNode ("scoreMilestone2").InnerText);
			_wc.scoreMilestone3 = int.Parse (leveltargetnode.SelectSingleNode ("scoreMilestone3").InnerText);
		}

		_wc.isClearShadedGame = bool.Parse (leveltargetnode.SelectSingleNode ("isClearShadedGame").InnerText);
		if (_wc.isClearShadedGame) {
			_wc.shadesRequiredWin = bool.Parse (leveltargetnode.SelectSingleNode ("shadesRequiredWin").InnerText);
			_wc.shadesRequiredNeed = int.Parse (leveltargetnode.SelectSingleNode ("shadesRequiredNeed").InnerText);
			_wc.shadesEndsGame = bool.Parse (leveltargetnode.SelectSingleNode ("shadesEndsGame").InnerText);
		}

		_wc.isGetTypesGame = bool.Parse (leveltargetnode.SelectSingleNode ("isGetTypesGame").InnerText);
		if (_wc.isGetTypesGame) {
			_wc.typesRequiredWin = bool.Parse (leveltargetnode.SelectSingleNode ("typesRequiredWin").InnerText);
			_wc.typeEndsGame = bool.Parse (leveltargetnode.SelectSingleNode ("typeEndsGame").InnerText);
			// numToGet is rebuilt with one slot per child element; the Element names are ignored.
			childNodes = leveltargetnode.SelectSingleNode ("numToGet").ChildNodes;
			childCount = childNodes.Count;
			_wc.numToGet = new int[childCount];
			for (int i = 0; i < childCount; i++) {
				_wc.numToGet [i] = int.Parse (childNodes [i].InnerText);
			}
		}

		_wc.isAttackBearGame = bool.Parse (leveltargetnode.SelectSingleNode ("isAttackBearGame").InnerText);
		if (_wc.isAttackBearGame) {
			_wc.isHaveAttackCount = bool.Parse (leveltargetnode.SelectSingleNode ("isHaveAttackCount").InnerText);
			_wc.AttackCount = int.Parse (leveltargetnode.SelectSingleNode ("AttackCount").InnerText);
		}
        		
		_wc.isTreasureGame = bool.Parse (leveltargetnode.SelectSingleNode ("isTreasureGame").InnerText);
		if (_wc.isTreasureGame) {
			_wc.treasureRequiredWin = bool.Parse (leveltargetnode.SelectSingleNode ("treasureRequiredWin").InnerText);
			_wc.treasureEndsGame = bool.Parse (leveltargetnode.SelectSingleNode ("treasureEndsGame").InnerText);
			// The lookup uses the writer's spelling of the container tag.
			childNodes = leveltargetnode.SelectSingleNode ("spawnTreasuerType").ChildNodes;
			childCount = childNodes.Count;
			_wc.spawnTreasuerType = new int[childCount];
			for (int i = 0; i < childCount; i++) {
				_wc.spawnTreasuerType [i] = int.Parse (childNodes [i].InnerText);
			}
			_wc.numOfTreasures = int.Parse (leveltargetnode.SelectSingleNode ("numOfTreasures").InnerText);
			_wc.maxOnScreen = int.Parse (leveltargetnode.SelectSingleNode ("maxOnScreen").InnerText);
			_wc.chanceToSpawn = int.Parse (leveltargetnode.SelectSingleNode ("chanceToSpawn").InnerText);
			
			childNodes = leveltargetnode.SelectSingleNode ("treasureGoal").ChildNodes;
			childCount = childNodes.Count;
			_wc.treasureGoal = new List<Vector2> (childCount);
			// Each x,y text becomes a Vector2 built as right times x plus up times y, so 3,5
			// yields (3, 5).
			for (int i = 0; i < childCount; i++) {
				_wc.treasureGoal.Add (
					Vector2.right * float.Parse (childNodes [i].InnerText.Split (',') [0]) +
					Vector2.up * float.Parse (childNodes [i].InnerText.Split (',') [1])
				);
			}
		}

		_wc.isChristmasTreeGame = bool.Parse (leveltargetnode.SelectSingleNode ("isChristmasTreeGame").InnerText);
		if (_wc.isChristmasTreeGame) {
			_wc.christmasTreeRequiredWin = bool.Parse (leveltargetnode.SelectSingleNode ("christmasTreeRequiredWin").InnerText);
			_wc.christmasTreeRequiredNeed = int.Parse (leveltargetnode.SelectSingleNode ("christmasTreeRequiredNeed").InnerText);
			_wc.christmasTreeEndsGame = bool.Parse (leveltargetnode.SelectSingleNode ("christmasTreeEndsGame").InnerText);
		}

		_wc.isUpMonsterGame = bool.Parse (leveltargetnode.SelectSingleNode ("isUpMonsterGame").InnerText);
		if (_wc.isUpMonsterGame) {
			_wc.upMonsterRequiredWin = bool.Parse (leveltargetnode.SelectSingleNode ("upMonsterRequiredWin").InnerText);
			_wc.upMonsterEndsGame = bool.Parse (leveltargetnode.SelectSingleNode ("upMonsterEndsGame").InnerText);

			childNodes = leveltargetnode.SelectSingleNode ("numOfupMonster").ChildNodes;
			childCount = childNodes.Count;
			// numOfupMonster is a bool array with one slot per child element.
			_wc.numOfupMonster = new bool[childCount];
			for (int i = 0; i < childCount; i++) {
				_wc.numOfupMonster [i] = bool.Parse (childNodes [i].InnerText);
			}
			_wc.upMonsterMaxOnScreen = int.Parse (leveltargetnode.SelectSingleNode ("upMonsterMaxOnScreen").InnerText);
			_wc.upMonsterChanceToSpawn = int.Parse (leveltargetnode.SelectSingleNode ("upMonsterChanceToSpawn").InnerText);
			
			childNodes = leveltargetnode.SelectSingleNode ("upMonsterGoal").ChildNodes;
			childCount = childNodes.Count;
			_wc.upMonsterGoal = new List<Vector2> (childCount);
			for (int i = 0; i < childCount; i++) {
				_wc.upMonsterGoal.Add (
					Vector2.right * float.Parse (childNodes [i].InnerText.Split (',') [0]) +
					Vector2.up * float.Parse (childNodes [i].InnerText.Split (',') [1])
				);
			}
			childNodes = leveltargetnode.SelectSingleNode ("upMonsterCollected").ChildNodes;
			childCount = childNodes.Count;
			// upMonsterCollected is rebuilt as ints, one per child, in document order.
			_wc.upMonsterCollected = new int[childCount];
			for (int i = 0; i < childCount; i++) {
				_wc.upMonsterCollected [i] = int.Parse (childNodes [i].InnerText);
			}
		}

		_wc.isHaveCountDownBoom = bool.Parse (leveltargetnode.SelectSingleNode ("isHaveCountDownBoom").InnerText);
		if (_wc.isHaveCountDownBoom) {
			// Both boom values are required whenever isHaveCountDownBoom is true.
			_wc.countDownBoomSpawn = int.Parse (leveltargetnode.SelectSingleNode ("countDownBoomSpawn").InnerText);
            _wc.BoomMoves = int.Parse(leveltargetnode.SelectSingleNode("BoomMoves").InnerText);
		}

		_wc.isBossGame = bool.Parse (leveltargetnode.SelectSingleNode ("isBossGame").InnerText);
		if (_wc.isBossGame) {
			_wc.isBossRequiredWin = bool.Parse (leveltargetnode.SelectSingleNode ("isBossRequiredWin").InnerText);
			_wc.bossEndGame = bool.Parse (leveltargetnode.SelectSingleNode ("bossEndGame").InnerText);
			_wc.totalbloodcount = int.Parse (leveltargetnode.SelectSingleNode ("totalbloodcount").InnerText);
		}

		_wc.isColorJellyGame = bool.Parse (leveltargetnode.SelectSingleNode ("isColorJellyGame").InnerText);
		if (_wc.isColorJellyGame) {
			_wc.isColorJellyRequiredWin = bool.Parse (leveltargetnode.SelectSingleNode ("isColorJellyRequiredWin").InnerText);
			_wc.isColorJellyEnd = bool.Parse (leveltargetnode.SelectSingleNode ("isColorJellyEnd").InnerText);
			_wc.needColorJelly = int.Parse (leveltargetnode.SelectSingleNode ("needColorJelly").InnerText);
		}

		_wc.isJellyGame = bool.Parse (leveltargetnode.SelectSingleNode ("isJellyGame").InnerText);
		if (_wc.isJellyGame) {
			_wc.isJellyRequiredWin = bool.Parse (leveltargetnode.SelectSingleNode ("isJellyRequiredWin").InnerText);
			
			_wc.isJellyEnd = bool.Parse (leveltargetnode.SelectSingleNode ("isJellyEnd").InnerText);
			_wc.needJelly = int.Parse (leveltargetnode.SelectSingleNode ("needJelly").InnerText);
		}

		// These three have no flag and must be present in every file.
		_wc.isHavePopPiece = bool.Parse (leveltargetnode.SelectSingleNode ("isHavePopPiece").InnerText);
		_wc.PopPieceSpawn = int.Parse (leveltargetnode.SelectSingleNode ("PopPieceSpawn").InnerText);
		_wc.CoinSpawn = int.Parse (leveltargetnode.SelectSingleNode ("CoinSpawn").InnerText);

		// Each special-collect block reads its RequiredWin bool and Need count only when its flag
		// is true.
		_wc.isCollectSpecialHV = bool.Parse (leveltargetnode.SelectSingleNode ("isCollectSpecialHV").InnerText);
		if (_wc.isCollectSpecialHV) {
			_wc.SpecialHVRequiredWin = bool.Parse (leveltargetnode.SelectSingleNode ("SpecialHVRequiredWin").InnerText);
			_wc.SpecialHVNeed = int.Parse (leveltargetnode.SelectSingleNode ("SpecialHVNeed").InnerText);
		}

		_wc.isCollectSpecialBoom = bool.Parse (leveltargetnode.SelectSingleNode ("isCollectSpecialBoom").InnerText);
		if (_wc.isCollectSpecialBoom) {
			_wc.SpecialBoomRequiredWin = bool.Parse (leveltargetnode.SelectSingleNode ("SpecialBoomRequiredWin").InnerText);
			_wc.SpecialBoomNeed = int.Parse (leveltargetnode.SelectSingleNode ("SpecialBoomNeed").InnerText);
		}

		_wc.isCollectSpecialRainbow = bool.Parse (leveltargetnode.SelectSingleNode ("isCollectSpecialRainbow").InnerText);
		if (_wc.isCollectSpecialRainbow) {
			_wc.SpecialRainbowRequiredWin = bool.Parse (leveltargetnode.SelectSingleNode ("SpecialRainbowRequiredWin").InnerText);
			_wc.SpecialRainbowNeed = int.Parse (leveltargetnode.SelectSingleNode ("SpecialRainbowNeed").InnerText);
		}

		_wc.isRandomMonsterGame = bool.Parse (leveltargetnode.SelectSingleNode ("isRandomMonsterGame").InnerText);
		if (_wc.isRandomMonsterGame) {
			_wc.randomMonsterRequiredWin = bool.Parse (leveltargetnode.SelectSingleNode ("randomMonsterRequiredWin").InnerText);
			_wc.randomMonsterNeed = int.Parse (leveltargetnode.SelectSingleNode ("randomMonsterNeed").InnerText);
		}

		_wc.isLollipopGame = bool.Parse (leveltargetnode.SelectSingleNode ("isLollipopGame").InnerText);
		if (_wc.isLollipopGame) {
			_wc.LollipopRequiredWin = bool.Parse (leveltargetnode.SelectSingleNode ("LollipopRequiredWin").InnerText);
			_wc.lollipopNeed = int.Parse (leveltargetnode.SelectSingleNode ("lollipopNeed").InnerText);
		}

		// Both coin flags are required in every file.
		_wc.CanDropCoin = bool.Parse (leveltargetnode.SelectSingleNode ("CanDropCoin").InnerText);
		_wc.CanPopLeftSteps = bool.Parse(leveltargetnode.SelectSingleNode("CanPopLeftSteps").InnerText);

        // Files without isSilverCoinGame skip the whole silver-coin block and leave those fields
        // unchanged. When it is present, isCollectSilverCoin must exist too.
        if (leveltargetnode.SelectSingleNode("isSilverCoinGame") != null)
        {
            _wc.isSilverCoinGame = bool.Parse(leveltargetnode.SelectSingleNode("isSilverCoinGame").InnerText);
            _wc.isCollectSilverCoin = bool.Parse(leveltargetnode.SelectSingleNode("isCollectSilverCoin").InnerText);
            if (_wc.isCollectSilverCoin)
            {
                _wc.SilverCoinRequiredWin = bool.Parse(leveltargetnode.SelectSingleNode("SilverCoinRequiredWin").InnerText);
                _wc.silverCoinNeed = int.Parse(leveltargetnode.SelectSingleNode("silverCoinNeed").InnerText);
                _wc.CanDropSilverCoin = bool.Parse(leveltargetnode.SelectSingleNode("CanDropSilverCoin").InnerText);
                _wc.SilverCoinSpawn = int.Parse(leveltargetnode.SelectSingleNode("SilverCoinSpawn").InnerText);
            }
        }
        // A missing snow-monster element leaves isSnowMonsterGame unchanged.
        if(leveltargetnode.SelectSingleNode("isSnowMonsterGame")!=null)
        {
            _wc.isSnowMonsterGame = bool.Parse(leveltargetnode.SelectSingleNode("isSnowMonsterGame").InnerText);
        }
        // The isOctopusGame tag gates both the octopus flag and the chocolate block, which the
        // writer stores right after it.
        if(leveltargetnode.SelectSingleNode("isOctopusGame")!=null)
        {
            _wc.isOctopusPanelGame = bool.Parse(leveltargetnode.SelectSingleNode("isOctopusGame").InnerText);
            _wc.isCollectChocolate = bool.Parse(leveltargetnode.SelectSingleNode("isCollectChocolate").InnerText);
            if (_wc.isCollectChocolate)
            {
                _wc.ChocolateRequiredWin = bool.Parse(leveltargetnode.SelectSingleNode("ChocolateRequiredWin").InnerText);
                _wc.chocolateNeed = int.Parse(leveltargetnode.SelectSingleNode("chocolateNeed").InnerText);
            }
        }
	}
};
