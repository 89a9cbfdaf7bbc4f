/*
 * Collects references to the inventory menu's scene objects at start. These are five category
 * buttons with their text, six scroll arrows, seven list rows each with a text, icon and bar
 * animator, and the item label, large icon and info box. In the World scene the menu is scaled up
 * and set to depth -5.01. Update does nothing, and CancelOut asks the object named 0MasterMind to
 * run CancelCapsMenu.
 */
using UnityEngine;

public class M_InventoryMenu : MonoBehaviour {

	Audio_SFX sfx;

	private GameObject arwUp_End, arwUp_Page, arwUp_One, arwDown_End, arwDown_Page, arwDown_One;
	private TextMesh capLabelTxt, capCountTxt, capInfoTxt, shade_capsule;
	private TextMesh catTxt_Health, catTxt_Battle, catTxt_Move, catTxt_Item, catTxt_Gem;
	private tk2dSpriteAnimator catBtn_Health, catBtn_Battle, catBtn_Move, catBtn_Item, catBtn_Gem;
	private tk2dSpriteAnimator capLabel, capBigIcon, capInfoBox;
	/// <summary>
	/// One slot per visible list row; the loop in Start fills all seven.
	/// </summary>
	private TextMesh[] listedItemText = new TextMesh[7];
	private tk2dSpriteAnimator[] listedItemIcon = new tk2dSpriteAnimator[7],
								listedItemBar = new tk2dSpriteAnimator[7];

	void Start () {
		// Every lookup here uses an exact scene object name. If one is renamed or absent, Find
		// returns null and the GetComponent or FindChild call on it throws during Start.
		sfx = GameObject.Find("00_SFX").GetComponent<Audio_SFX>();
		//shift to world scale
		if (Globals.cScene.Equals("World")) {
			// Only the World scene changes scale and depth; other scenes keep the menu's placed
			// transform.
			transform.localScale = new Vector3(1.3f,1.3f,1);
			transform.position = new Vector3(transform.position.x,transform.position.y,-5.01f);
		}

		//fetch categories
		catBtn_Health = GameObject.Find("Cat_HealthCaps").GetComponent<tk2dSpriteAnimator>();
		catTxt_Health = GameObject.Find("Cat_HealthCaps").transform.FindChild("Text").GetComponent<TextMesh>();
		catBtn_Battle = GameObject.Find("Cat_BattleItems").GetComponent<tk2dSpriteAnimator>();
		catTxt_Battle = GameObject.Find("Cat_BattleItems").transform.FindChild("Text").GetComponent<TextMesh>();
		catBtn_Move = GameObject.Find("Cat_MoveTutors").GetComponent<tk2dSpriteAnimator>();
		catTxt_Move = GameObject.Find("Cat_MoveTutors").transform.FindChild("Text").GetComponent<TextMesh>();
		catBtn_Item = GameObject.Find("Cat_ItemCaps").GetComponent<tk2dSpriteAnimator>();
		catTxt_Item = GameObject.Find("Cat_ItemCaps").transform.FindChild("Text").GetComponent<TextMesh>();
		catBtn_Gem = GameObject.Find("Cat_CaptureGems").GetComponent<tk2dSpriteAnimator>();
		catTxt_Gem = GameObject.Find("Cat_CaptureGems").transform.FindChild("Text").GetComponent<TextMesh>();

		//fetch arrows
		arwUp_End = GameObject.Find("ScrollBtn_End_U");
		arwUp_Page = GameObject.Find("ScrollBtn_Page_U");
		arwUp_One = GameObject.Find("ScrollBtn_One_U");
		arwDown_End = GameObject.Find("ScrollBtn_End_D");
		arwDown_Page = GameObject.Find("ScrollBtn_Page_D");
		arwDown_One = GameObject.Find("ScrollBtn_One_D");

		//fetch listed items (text, icon, bar)
		for (int i=0; i<7; i++) {
			// Scene rows use 1-based suffixes, ListText1 to ListText7, while the arrays are
			// 0-based, hence i+1.
			listedItemText[i] = GameObject.Find("ListText"+(i+1)).GetComponent<TextMesh>();
			listedItemIcon[i] = GameObject.Find("ListIcon"+(i+1)).GetComponent<tk2dSpriteAnimator>();
			// The bar is a child named ListedItem under the same ListIcon object as the row's
			// icon.
			listedItemBar[i] = GameObject.Find("ListIcon"+(i+1)).transform.FindChild("ListedItem").GetComponent<tk2dSpriteAnimator>();
			// Each row starts on the Ico_2B icon and Listed bar animations.
			listedItemIcon[i].Play("Ico_2B");
			listedItemBar[i].Play("Listed");
		}

		//fetch main scroller/details
		capLabelTxt = GameObject.Find("Inventory_Label").transform.FindChild("Text").GetComponent<TextMesh>();
		capCountTxt = GameObject.Find("BigItemIcon").transform.FindChild("Text").GetComponent<TextMesh>();
		capInfoTxt = GameObject.Find("Inventory_ItemInfo").transform.FindChild("Text").GetComponent<TextMesh>();
		shade_capsule = GameObject.Find("Shade_Capsule").transform.FindChild("Text").GetComponent<TextMesh>();
		capLabel = GameObject.Find("Inventory_Label").GetComponent<tk2dSpriteAnimator>();
		capBigIcon = GameObject.Find("BigItemIcon").GetComponent<tk2dSpriteAnimator>();
		capInfoBox = GameObject.Find("Inventory_ItemInfo").GetComponent<tk2dSpriteAnimator>();
	}

	void Update () {
	}

	private void CancelOut() {
		// SendMessage calls the method by name on the scripts of that object. With default
		// options, Unity logs an error if none of them has CancelCapsMenu.
		GameObject.Find("0MasterMind").SendMessage("CancelCapsMenu");
	}
}
