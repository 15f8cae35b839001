/*
 * Shows a popup card for the hero chosen by `idHr` and lets the player level it up, evolve it or
 * browse to other heroes. Start scales the board in, then runs a fixed sequence: `GetItem` totals
 * equipped item bonuses, `SetSkeletonHeroes` loads the animation, and `SetInfoHeroes` fills in
 * frame, stars, soul stones, skills and price. Last, `SettextInfo` or `SettextWhenHeroesLock`
 * writes the four stats. The stat text reads the item totals that `GetItem` leaves in fields, and
 * the upgrade handlers read `price` and `priceStone` left by `SetpriceHero` and `SetSoulStones`,
 * so that order must hold. Upgrades change the static arrays in `GameManager`, re-run the display
 * methods and ask `SystemHeroesController` to refresh the hero.
 */
using System;
using UnityEngine;
using Spine.Unity;
using DG.Tweening;

public class InfoHeroesController : MonoBehaviour {
	public GameObject systemHero;
	public GameObject board;
	public GameObject LockHeroes;
	public GameObject allSkill;
	public GameObject[] lockSkills;
	/// <summary>
	/// Arrow created by `tutorial()` only while `GameManager.Tutorial` is below 6; otherwise it
	/// stays null.
	/// </summary>
	GameObject _tutorial;

	/// <summary>
	/// Indexed by star level minus one, so star levels 1 to 5 map to entries 0 to 4.
	/// </summary>
	string[] nameFrame = {"cardframe1","cardframe2","cardframe3","cardframe4","cardframe5"};
	/// <summary>
	/// One sprite name per hero id; its 11 entries match ids 0 to 10, the range that `OnclickBack`
	/// and `OnclickNext` wrap over.
	/// </summary>
	string[] nameIconHr = {"AlleriaCard","ZeusCard","RexxarCard","MiranaNightshadeCard","YurneroCard","PandaCard","MissFortuneCard","CrystalMaidenCard","PuristThunderwrathCard","DemonHunterCard","TraxexCard"};

	public tk2dSprite spriteFrame,spriteHr;
	public tk2dSprite[] stars;
	public tk2dSprite[] spriteSkills;
	public tk2dTextMesh textMeshLevel, textMeshSoulStone, textMeshprice;
	public tk2dTextMesh[] textMeshInfo;
	public tk2dTextMesh[] textMeshInfoNext;
	public tk2dClippedSprite clipStone;
	public BoxCollider btnclose;
	public Transform btnUpgrade;
	public Transform btnEvovel;
	BuyHeroRank InfoBuyheroes;
	HeroBasics InfoHeroesBasicNow, InfoHeroesBasicNext;
	SkillBasics InfoSkillBasic;
	HeroesBag heroesBag;
	EquipmentBase equipBasic;
	ItemController item;
	public SkeletonAnimation skeletonHeroes;
	SkeletonDataAsset SkeDataHeroes;
	/// <summary>
	/// Per-hero multipliers indexed by `idHr`, applied to base attack, crit and armor penetration.
	/// `SpeedHero` is the base attack speed and is shown before talent reduction.
	/// </summary>
	float[] paramAtkFollowHeroes = {1.1f,1f,1.66f,1.56f,1.716f,1.77f,1.56f,1.155f,1.21f,1.625f,1.44f};
	float[] paramCritFollowHeroes = {1.1f,0.8f,1f,1.2f,1.2f,1.28f,1.2f,0.8f,0.8f,1.24f,1.2f};
	float[] paramArpFollowHeroes = {1f,1f,1.64f,1.76f,1.6f,1.88f,1.6f,1.1f,1.2f,1.6f,1.36f};
	float[] SpeedHero = {0.85f,1.15f,0.9f,0.85f,0.85f,0.9f,0.85f,1.2f,1f,0.7125f,0.8f};
	/// <summary>
	/// Indexed by star level minus one and added to the base stat before the hero multiplier. At 3
	/// stars a hero gets +400 attack and +2 to both armor penetration and crit.
	/// </summary>
	int[] atkFollowStar = {0,200,400,600,1000};
	int[] arpCritFollowStar = {0,2,2,2,2};
	/// <summary>
	/// Indexed by item type code, so types 0 to 34 are valid; it scales the equipment table stats
	/// in `CheckDesFollowTypeItem`.
	/// </summary>
	float[] paramFollowItem = {0.825f,1.155f,1.65f,0.495f,1.65f,2.475f,1.65f,1.65f,1.65f,0.825f,0.825f,0.65f,0.65f,0.65f,1.3f,1.3f,0.65f,1.3f,0.65f,1f,1f,1f,1f,0.75f,1f,0.65f,0.65f,0.65f,0.65f,0.65f,0.65f,0.65f,0.65f,0.65f,0.65f};

	float atkHr, atkHrNext;
	float arp, arpNext;
	float crit, critNext;
	float atkSpeed;
	/// <summary>
	/// Item bonus totals, zeroed and rebuilt by `GetItem` each time a hero is shown, so bonuses
	/// from a previously viewed hero do not carry over.
	/// </summary>
	float AtkHeroes,ArmorPenetrationHeroes,CritHeroes;
	/// <summary>
	/// Soul stones needed for the next star: one row per hero, one column per current star level. A
	/// 3-star hero with id 2 needs `maxStone[2][3]` = 100.
	/// </summary>
	int[][] maxStone = {
		new int[] {0,7,14,70,100},
		new int[] {0,7,14,70,100},
		new int[] {0,7,14,100,150},
		new int[] {0,7,14,80,120},
		new int[] {0,7,14,100,150},
		new int[] {0,7,14,100,150},
		new int[] {0,7,14,100,150},
		new int[] {0,7,14,70,100},
		new int[] {0,7,14,70,100},
		new int[] {0,7,14,80,120},
		new int[] {0,7,14,80,120},
	};

	/// <summary>
	/// Set by whoever creates the panel before Start runs; valid values are 0 to 10.
	/// </summary>
	public int idHr;
	/// <summary>
	/// `price` (coins for the next level) is set by `SetpriceHero`, and `priceStone` by
	/// `SetSoulStones`. `OnclickUpgradeLevelHr` and `OnclickEvolve` spend these values, so they
	/// must be refreshed after every change.
	/// </summary>
	int price, priceStone;
	public GameObject Noti;

	void Start ()
	{
		board.transform.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
		// The tutorial arrow is placed only when the grow tween completes, so the button positions
		// it copies are at full scale.
		board.transform.DOScale (Vector3.one, 0.5f).SetEase (Ease.OutBack).OnComplete (tutorial);
		GetItem ();
		SetSkeletonHeroes ();
		SetInfoHeroes ();

		// A level of 0 means the hero is not owned yet.
		if (GameManager.levelHero [idHr] >= 1) {
			SettextInfo ();
		} else {
			SettextWhenHeroesLock ();
		}
	}

	void tutorial(){
		// Tutorial step 4 points at the upgrade button and step 5 at the evolve button. Other
		// steps below 6 leave the arrow at its prefab position.
		if (GameManager.Tutorial < 6) {
			_tutorial = Instantiate (Resources.Load ("Tutorial")) as GameObject;
			_tutorial.transform.parent = this.transform;
			if (GameManager.Tutorial == 4) {
				_tutorial.transform.position = new Vector3 (btnUpgrade.position.x, btnUpgrade.position.y, -2);
			} else if (GameManager.Tutorial == 5) {
				_tutorial.transform.position = new Vector3 (btnEvovel.position.x, btnEvovel.position.y, -2);
			}
			_tutorial.GetComponent<TutorialController> ().SetArrow (0);
			_tutorial.GetComponent<TutorialController> ()._target = this.gameObject;
		}
		
	}

	public void OnclickClose(){
		AudioController.Instance.SoundButtonAll ();
		// The close collider is disabled so it cannot fire again during the 0.5 s shrink, after
		// which `Delete` destroys the panel.
		this.btnclose.enabled = false;
		board.transform.DOScale (new Vector3 (0.1f, 0.1f, 0.1f), 0.5f).SetEase (Ease.InBack).OnComplete (Delete);
		// Step 6 is the close step of the tutorial, so closing here hands control back to the hero
		// list.
		if (GameManager.Tutorial == 6) {
			systemHero.GetComponent<SystemHeroesController> ().TutorialClose ();
			if (_tutorial != null) {
				Destroy (_tutorial);
			}
		}
	}

	void Delete(){
		Destroy (this.gameObject);
	}

	void SetInfoHeroes(){
		SetpriceHero ();
		spriteFrame.SetSprite (nameFrame [GameManager.levelStarHero [idHr] - 1]);
		spriteHr.SetSprite (nameIconHr [idHr]);
		SetSoulStones ();
		SetSkillHeroes ();
		SetStarHeroes ();
	}

	void SetSkeletonHeroes(){
		// Loads the asset whose resource name is the hero id (for example "SkeletonHeroes/3").
		// `Initialize(true)` rebuilds the skeleton with the new data.
		SkeletonDataAsset SkeDataHeroes = Instantiate(Resources.Load ("SkeletonHeroes/" + idHr)) as SkeletonDataAsset;
		skeletonHeroes.skeletonDataAsset = SkeDataHeroes;
		skeletonHeroes.Initialize (true);
	}

	/// <summary>
	/// Walks the six item slots of the hero's bag; an id of -1 marks an empty slot. The shared
	/// `item` field is overwritten slot by slot.
	/// </summary>
	void GetItem(){
		AtkHeroes = 0;
		ArmorPenetrationHeroes = 0;
		CritHeroes = 0;

		heroesBag = DataController.GetListBagByIDHero (idHr);
		if (heroesBag.IDItem1 != -1) {
			item = DataController.GetListItemBagByID (heroesBag.IDItem1);
			SetItemBag (item.LevelItem, item.TypeOfItem);

		}

		if (heroesBag.IDItem2 != -1) {
			item = DataController.GetListItemBagByID (heroesBag.IDItem2);
			SetItemBag (item.LevelItem, item.TypeOfItem);

		}

		if (heroesBag.IDItem3 != -1) {
			item = DataController.GetListItemBagByID (heroesBag.IDItem3);
			SetItemBag (item.LevelItem, item.TypeOfItem);
		}

		if (heroesBag.IDItem4 != -1) {
			item = DataController.GetListItemBagByID (heroesBag.IDItem4);
			SetItemBag (item.LevelItem, item.TypeOfItem);
		}

		if (heroesBag.IDItem5 != -1) {
			item = DataController.GetListItemBagByID (heroesBag.IDItem5);
			SetItemBag (item.LevelItem, item.TypeOfItem);
		}

		if (heroesBag.IDItem6 != -1) {
			item = DataController.GetListItemBagByID (heroesBag.IDItem6);
			SetItemBag (item.LevelItem, item.TypeOfItem);
		}

	}

	void SetItemBag(int level,int typeItem){
		// Equipment stats come from a table keyed only by item level. The item type then decides
		// which of those stats count and how much.
		equipBasic = ReadDataController.ds.GetEquipmentBaseAtLevel (level);
		CheckDesFollowTypeItem (typeItem);
	}

	/// <summary>
	/// An item of type 16 with attack 100 and crit 5 adds 100 × 0.65 = 65 attack and 5 × 0.65 =
	/// 3.25 crit. Types not listed add attack only.
	/// </summary>
	void CheckDesFollowTypeItem(int type){
		if (type == 26 || type == 27 || type == 31) {
			ArmorPenetrationHeroes += equipBasic.armorpenetration * paramFollowItem [type];
		} 

		else if (type == 23 || type == 32) {
			CritHeroes += equipBasic.critrate * paramFollowItem [type];
		} 

		else if (type == 16) {
			AtkHeroes += equipBasic.attack * paramFollowItem [type];
			CritHeroes += equipBasic.critrate * paramFollowItem [type];
		} 

		else if (type == 10 || type == 12 || type == 18) {
			AtkHeroes += equipBasic.attack * paramFollowItem [type];
			ArmorPenetrationHeroes += equipBasic.armorpenetration * paramFollowItem [type];
		} 

		else {
			AtkHeroes += equipBasic.attack * paramFollowItem [type];
		}
	}

	void SetStarHeroes(){
		for (int i = 0; i <5; i++) {
			// The first `levelStarHero` stars are filled and the rest of the five are shown empty.
			if(i < GameManager.levelStarHero[idHr]){
				stars [i].SetSprite ("starCard");
			} else {
				stars [i].SetSprite ("notstar");
			}
		}
	}

	void SetSoulStones(){
		// At 5 stars there is no next target, so only the count is shown and the bar is full.
		if (GameManager.levelStarHero [idHr] >= 5) {
			textMeshSoulStone.text = GameManager.soulStone[idHr].ToString();
			clipStone.ClipRect = new Rect (0, 0, 1, 1);
		} else {
			priceStone = maxStone [idHr] [GameManager.levelStarHero [idHr]];
			textMeshSoulStone.text = GameManager.soulStone[idHr].ToString() +  "/" + priceStone.ToString ();
			if (GameManager.soulStone [idHr] >= priceStone) {
				clipStone.ClipRect = new Rect (0, 0, 1, 1);
			} else {

				// Shifts the clip rect left by the missing fraction: 30 of 100 stones gives x = -1
				// + 0.3 = -0.7, and a full count would give 0.
				clipStone.ClipRect = new Rect (-1 + ((float)GameManager.soulStone [idHr] / priceStone), 0, 1, 1);
			}
		}
		// `Commit` pushes the new text into the mesh.
		textMeshSoulStone.Commit ();
	} 

	void SetSkillHeroes(){
		// Skill slots unlock at 1, 3 and 5 stars respectively.
		if (GameManager.levelStarHero [idHr] >= 1) {
			lockSkills [0].SetActive (false);
		}

		if (GameManager.levelStarHero [idHr] >= 3) {
			lockSkills [1].SetActive (false);
		} else {
			lockSkills [1].SetActive (true);
		}

		if (GameManager.levelStarHero [idHr] >= 5) {
			lockSkills [2].SetActive (false);
		} else {
			lockSkills [2].SetActive (true);
		}

		for (int i = 0; i < 3; i++) {
			spriteSkills [i].SetSprite (GameManager.nameSpriteSkill [idHr] [i]);
		}
	}

	void SetpriceHero(){		
		// Levels cap at 100. Below the cap, the price is the cost of level + 1, taken from the
		// field of the rank table that belongs to this hero id. An id outside 0 to 10 leaves
		// `price` at its previous value.
		if (GameManager.levelHero [idHr] < 100) {
			InfoBuyheroes = ReadDataController.ds.GetHeroRankAtLevel (GameManager.levelHero [idHr] + 1);
			switch (idHr) {
			case 0:
				price = InfoBuyheroes.Alleria;
				break;
			case 1:
				price = InfoBuyheroes.Zeus;
				break;
			case 2:
				price = InfoBuyheroes.Rexxar;
				break;
			case 3:
				price = InfoBuyheroes.MiranaNightshade;
				break;
			case 4:
				price = InfoBuyheroes.Yurnero;
				break;
			case 5:
				price = InfoBuyheroes.Panda;
				break;
			case 6:
				price = InfoBuyheroes.MissFortune;
				break;
			case 7:
				price = InfoBuyheroes.CrystalMaiden;
				break;
			case 8:
				price = InfoBuyheroes.PuristThunderwrath;
				break;
			case 9:
				price = InfoBuyheroes.DemonHunter;
				break;
			case 10:
				price = InfoBuyheroes.Traxex;
				break;
			}
			textMeshprice.text = price.ToString ();
			textMeshprice.ToString ();
		} else {
			price = 0;
			textMeshprice.text = "Max";
			textMeshprice.ToString ();
		}
	}

	/// <summary>
	/// Redraws the stat text for the current hero without reloading items, skeleton or card
	/// sprites.
	/// </summary>
	public void SettextAgain(){
		if (GameManager.levelHero [idHr] >= 1) {
			SettextInfo();
		} else {
			SettextWhenHeroesLock ();
		}

	}

	void SettextInfo(){
		LockHeroes.SetActive (false);
		allSkill.SetActive (true);

		// All skill multipliers default to 1. Only a hero with at least 3 stars and one of the ids
		// handled below gets a value from the skill table.
		float paramSkillFriendAtk = 1f,paramSkillFriendAtkSpeed = 1f, paramSkillFriendArp = 1f, paramSkillFriendCrit = 1f;
		InfoHeroesBasicNow = ReadDataController.ds.GetHeroBasicsAtLevel (GameManager.levelHero [idHr]);
		if (GameManager.levelHero [idHr] < 100) {
			InfoHeroesBasicNext = ReadDataController.ds.GetHeroBasicsAtLevel (GameManager.levelHero [idHr] + 1);
		}
		if (GameManager.levelStarHero [idHr] >= 3) {
			// The skill level is taken from the y component of the hero's skill level vector.
			InfoSkillBasic = ReadDataController.ds.GetSkillBasicAtLevel ((int)GameManager.levelSkilHero [idHr].y);
			if (idHr == 3 || idHr == 4) {
				paramSkillFriendAtk = InfoSkillBasic.friendattack;
				if (idHr == 3) {
					paramSkillFriendArp = InfoSkillBasic.friendarmorpenetration * 0.92f;
				}
			} else if (idHr == 0) {
				paramSkillFriendAtk = InfoSkillBasic.friendattack * 1.05f;
			} else if (idHr == 1) {
				paramSkillFriendArp = InfoSkillBasic.friendarmorpenetration;
			} else if (idHr == 2) {
				paramSkillFriendCrit = InfoSkillBasic.friendcritrate * 1.186f;
			} else if (idHr == 5) {
				paramSkillFriendArp = InfoSkillBasic.friendarmorpenetration;
			} else if (idHr == 6) {
				paramSkillFriendAtk = InfoSkillBasic.friendattack * 1.2f;
			} else if (idHr == 9) {
				paramSkillFriendAtkSpeed = InfoSkillBasic.friendattackspeed;
			} else if (idHr == 10) {
				paramSkillFriendAtk = InfoSkillBasic.friendattack * 0.95f;
				paramSkillFriendArp = InfoSkillBasic.friendarmorpenetration;
			}
		}

		textMeshLevel.text = "Lv: " + GameManager.levelHero [idHr].ToString();
		textMeshLevel.Commit ();

		// Attack is (base + star bonus) × hero multiplier × skill multiplier + item attack. Talent
		// 8 then adds its percentage of the part before items. For hero 0 at 2 stars with base
		// 100: (100 + 200) × 1.1 = 330; a talent value of 10 adds 33.
		atkHr = ((InfoHeroesBasicNow.attack + atkFollowStar [GameManager.levelStarHero [idHr] - 1]) * paramAtkFollowHeroes [idHr] * paramSkillFriendAtk) + AtkHeroes;
		float atkHrBonusTalent = ((InfoHeroesBasicNow.attack + atkFollowStar [GameManager.levelStarHero [idHr] - 1]) * paramAtkFollowHeroes [idHr] * paramSkillFriendAtk * GameManager.InfoTalent [8] [GameManager.levelTalent [8]])/100;
		atkHr = atkHr + atkHrBonusTalent;

		atkSpeed = SpeedHero [idHr] * paramSkillFriendAtkSpeed;
		// Talent 11 lowers the attack speed value by its percentage: 0.85 with 10 becomes 0.765.
		atkSpeed = atkSpeed - (atkSpeed*GameManager.InfoTalent [11] [GameManager.levelTalent [11]]/100);
		// Talents 10 and 9 add flat amounts to armor penetration and crit, after the item bonuses.
		arp = ((InfoHeroesBasicNow.armorpenetration + arpCritFollowStar [GameManager.levelStarHero [idHr] - 1]) * paramArpFollowHeroes [idHr] * paramSkillFriendArp) + ArmorPenetrationHeroes + GameManager.InfoTalent [10] [GameManager.levelTalent [10]];
		crit = ((InfoHeroesBasicNow.critrate + arpCritFollowStar [GameManager.levelStarHero [idHr] - 1]) * paramCritFollowHeroes [idHr] * paramSkillFriendCrit) + CritHeroes + GameManager.InfoTalent [9] [GameManager.levelTalent [9]];

		textMeshInfo [0].text = Math.Round (atkHr, 4).ToString();
		textMeshInfo [1].text = Math.Round (atkSpeed, 4).ToString();
		textMeshInfo [2].text = Math.Round (crit, 4).ToString();
		textMeshInfo [3].text = Math.Round (arp, 4).ToString();

		// The next-level preview uses only the base stat difference times the multipliers, since
		// star, item and flat talent bonuses do not change with level. Attack speed never changes
		// with level, so it shows +0.
		if (GameManager.levelHero [idHr] < 100) {
			atkHrNext = ((InfoHeroesBasicNext.attack - InfoHeroesBasicNow.attack) * paramAtkFollowHeroes [idHr] * paramSkillFriendAtk);
			atkHrNext = atkHrNext + (atkHrNext * GameManager.InfoTalent[8][GameManager.levelTalent[8]]/100);
			arpNext = ((InfoHeroesBasicNext.armorpenetration - InfoHeroesBasicNow.armorpenetration) * paramArpFollowHeroes [idHr] * paramSkillFriendArp);
			critNext = ((InfoHeroesBasicNext.critrate - InfoHeroesBasicNow.critrate) * paramCritFollowHeroes [idHr] * paramSkillFriendCrit);

			textMeshInfoNext [0].text ="+" + Math.Round (atkHrNext, 4).ToString();
			textMeshInfoNext [1].text ="+0";
			textMeshInfoNext [2].text ="+" + Math.Round (critNext,4).ToString();
			textMeshInfoNext [3].text = "+" + Math.Round (arpNext, 4).ToString();
			for (int k = 0; k < textMeshInfoNext.Length; k++) {
				textMeshInfoNext [k].gameObject.SetActive (true);
			}
		} else {
			for (int k = 0; k < textMeshInfoNext.Length; k++) {
				textMeshInfoNext [k].gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// A hero not yet owned shows level-1 base stats times its hero multiplier only, with no star,
	/// skill, item or talent bonus, and no next-level preview.
	/// </summary>
	void SettextWhenHeroesLock(){
		LockHeroes.SetActive (true);
		allSkill.SetActive (false);
		InfoHeroesBasicNow = ReadDataController.ds.GetHeroBasicsAtLevel (1);

		textMeshLevel.text = "Lv: " + 1;
		textMeshLevel.Commit ();
		atkHr = (InfoHeroesBasicNow.attack * paramAtkFollowHeroes [idHr]);
		atkSpeed = SpeedHero [idHr];
		arp = (InfoHeroesBasicNow.armorpenetration * paramArpFollowHeroes [idHr]);
		crit = (InfoHeroesBasicNow.critrate * paramCritFollowHeroes [idHr]);

		textMeshInfo [0].text = Math.Round (atkHr, 4).ToString();
		textMeshInfo [1].text = Math.Round (atkSpeed, 4).ToString();
		textMeshInfo [2].text = Math.Round (crit, 4).ToString();
		textMeshInfo [3].text = Math.Round (arp, 4).ToString();

		for (int k = 0; k < textMeshInfoNext.Length; k++) {
			textMeshInfoNext [k].gameObject.SetActive (false);
		}
	}

	void OnclickBack(){
		AudioController.Instance.SoundButtonAll ();
		// Browsing wraps around hero ids 0 to 10 and reruns the same load sequence as Start,
		// without the tween.
		idHr--;
		if (idHr < 0) {
			idHr = 10;
		}
		GetItem ();
		SetSkeletonHeroes ();
		SetInfoHeroes ();
		if (GameManager.levelHero [idHr] >= 1) {
			SettextInfo ();
		} else {
			SettextWhenHeroesLock ();
		}
	}

	void OnclickNext(){
		AudioController.Instance.SoundButtonAll ();
		idHr++;
		if (idHr > 10) {
			idHr = 0;
		}
		GetItem ();
		SetSkeletonHeroes ();
		SetInfoHeroes ();
		if (GameManager.levelHero [idHr] >= 1) {
			SettextInfo ();
		} else {
			SettextWhenHeroesLock ();
		}
	}

	public void OnclickUpgradeLevelHr(){
		AudioController.Instance.SoundButtonAll ();
		// Leveling needs an owned hero below level 100, a level below the castle level, and enough
		// coins. Each failed check shows its own notification type.
		if (GameManager.levelHero [idHr] < 100 && GameManager.levelHero[idHr] >= 1) {
			if ((GameManager.levelHero [idHr] < GameManager.levelCastle)) {
				if (GameManager.totalCoin >= price) {
					AudioController.Instance.SoundSuccess ();
					GameManager.totalCoin -= price;
					Instantiate (Resources.Load ("Effect/EffHero"), skeletonHeroes.gameObject.transform.position, Quaternion.identity);
					// The level rises after the coins are paid. `SetpriceHero` must run again so
					// the next click charges the price of the new next level.
					GameManager.levelHero [idHr]++;
					SettextInfo ();
					SetpriceHero ();
					systemHero.GetComponent<SystemHeroesController> ().SetHeroAgain (idHr);
				} else {
					ShowNotifice (5);
				}
			} else {
				ShowNotifice (1);
			}
		} else if (GameManager.levelHero [idHr] == 100) {
			ShowNotifice (4);
		} else {
			ShowNotifice (9);
		}
		// After leveling in tutorial step 5, the arrow moves on to the evolve button.
		if (GameManager.Tutorial == 5 && _tutorial != null) {
			_tutorial.transform.position = btnEvovel.position;
		}
	}

	public void OnclickEvolve(){
		AudioController.Instance.SoundButtonAll ();
		if (GameManager.levelHero [idHr] >= 1) {
			if (GameManager.levelStarHero [idHr] < 5) {
				// Below 5 stars, evolving spends the `priceStone` computed by `SetSoulStones` for
				// the current star level.
				if (GameManager.soulStone [idHr] >= priceStone) {
					AudioController.Instance.SoundSuccess ();
					GameManager.soulStone [idHr] -= priceStone;
					GameManager.levelStarHero [idHr]++;
					Instantiate (Resources.Load ("Effect/EffHero"), skeletonHeroes.gameObject.transform.position, Quaternion.identity);
					// `SetInfoHeroes` runs first so the frame, stars, skills and `priceStone`
					// match the new star level before the stats are recomputed.
					SetInfoHeroes ();
					SettextInfo ();
					systemHero.GetComponent<SystemHeroesController> ().SetHeroAgain (idHr);
				} else {
					ShowNotifice (7);
				}
			} else {
				// At 5 stars, leftover soul stones convert to diamonds at 10 each (7 stones give
				// 70) and the count resets to 0.
				if (GameManager.soulStone [idHr] >= 0) {
					AudioController.Instance.SoundDiamond ();
					GameManager.totalDiamond += GameManager.soulStone [idHr] * 10;
					GameManager.soulStone [idHr] = 0;
					SetSoulStones ();
				} 
			}
		} else {
			ShowNotifice (9);
		}

		// In tutorial step 6 the arrow moves to the close button.
		if (GameManager.Tutorial == 6) {
			_tutorial.transform.position = btnclose.gameObject.transform.position;
		}
	}

	void OnclickUpgradeSkill(){
		AudioController.Instance.SoundButtonAll ();
		// The skill upgrade popup receives this panel object and the current hero id.
		GameObject popUpEvolve = Instantiate (Resources.Load ("SelectMap/UpgradeSkill"), this.transform.position, Quaternion.identity) as GameObject;
		popUpEvolve.GetComponent<UpgradeSkillController> ()._InfoHeroes = this.gameObject;
		popUpEvolve.GetComponent<UpgradeSkillController> ().idHr = idHr;
	}

	void ShowNotifice(int _type){
		// The notification is spawned at the panel's x, at y 0 and z -4; its `type` selects which
		// message it shows.
		GameObject notificeObj = Instantiate (Noti, new Vector3 (this.transform.position.x, 0, -4), Quaternion.identity);
		notificeObj.GetComponent<NotificeController>().type = _type;
	}
} 
