/*
 * Shows a scaled-in panel for one hero (chosen by idHr) with the hero's level, name, stars, Spine
 * skeleton and six equipment slots filled from the hero's bag. Start animates the board and fills
 * the hero info, then GetItem spawns a tile per occupied slot. Picking a tile calls ShowInfoItem,
 * which stores the slot, item and tile in fields that take-off, upgrade and AfterCloseUpgrade read
 * later. Take-off, bag changes and refreshes go through heroesBag and
 * SystemItemController.SetHeroesItemCon, so the panel and the item system see the same slot state.
 */
using UnityEngine;
using DG.Tweening;
using Spine.Unity;

public class InfoEquipItemController : MonoBehaviour {
  public int idHr;
  /// <summary>
  /// Slot index (0–5) of the item last passed to ShowInfoItem; OnclickTakeOff and AfterCloseUpgrade
  /// act on this slot.
  /// </summary>
  int indexPos;
  public GameObject _SystemItem;
  public GameObject board;
  public GameObject[] BG_Item;
  public GameObject Item, Info, Selected, _ItemPicked;
  public tk2dTextMesh textMeshLevel, textMeshName,textMeshNameItemInfo,textMeshDesItemInfo;
  public tk2dSprite[] stars;
  public tk2dSprite SpriteIconInfo;
  public tk2dSprite Sprite_BGInfo;
  public tk2dSprite[] starsInfo;
  public BoxCollider btnclose;
  public SkeletonAnimation skeletonHeroes;
  SkeletonDataAsset SkeDataHeroes;
  HeroesBag heroesBag;
  EquipmentBase equipBasic;
  ItemController itemInfo;
  /// <summary>
  /// One entry per equipment slot, parallel to BG_Item and to heroesBag.IDItem1..IDItem6; an entry
  /// is written only when that slot holds an item.
  /// </summary>
  ItemController[] item = new ItemController[6];
  /// <summary>
  /// Stat multiplier per item type, indexed by TypeOfItem like nameSpriteWeapon, so both arrays
  /// must keep the same 35-entry order.
  /// </summary>
  float[] paramFollowItem = new float[35] {0.825f,1.155f,1.65f,0.495f,1.65f,2.475f,1.65f,1.65f,1.65f,0.825f,0.825f,
                                  0.65f,0.65f,0.65f,1.3f,1.3f,0.65f,1.3f,0.65f,1f,1f,1f,1f,0.75f,1f,
                                  0.65f,0.65f,0.65f,0.65f,0.65f,0.65f,0.65f,0.65f,0.65f,0.65f};
  /// <summary>
  /// Star sprite per tier, indexed by (LevelItem - 1) / 5, so levels 1–20 map to tiers 0–3.
  /// </summary>
  string[] colorStar =new string[] { "eStar1", "eStar2", "eStar3", "eStar4" };
  string[] nameSpriteWeapon = new string[35] {"meiken","anmie","bingyan","fengkuangmianju","tiantangzhiji"
                              ,"shengjian","yangdao","xiwa","suiguchui","leishen","shengzhezhigong","kuangzhan","hudie"
                            ,"tiaozhantoujin","molongzhixin","qiangxi","huiyao","xianfengdun","jingubang"
                            ,"miyinchui","huolizhiqiu","shanbihufu","sanhua","zhenfen","banjia","shuijingjian"
                            ,"biaoqiang","yazhizhiren","gongjizhizhua","suozijia","banshourenzhifu"
                            ,"jiasushoutao","xiaoji","tieyitoukui","yuandun"};
  // Use this for initialization
  void Start () {
    // Starts at a tenth of full size so the OutBack tween grows it to full size over half a
    // second.
    board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
    board.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
    SetInfoHeroes();
    GetItem();
  }
  void GetItem(){
    // A slot ID of -1 means empty; each filled slot i is loaded into item[i] before
    // InstanceItemBag(i) reads it.
    heroesBag = DataController.GetListBagByIDHero(idHr);
     if (heroesBag.IDItem1 != -1) {
        item[0] = DataController.GetListItemBagByID(heroesBag.IDItem1);
        InstanceItemBag(0);
      }
      if (heroesBag.IDItem2 != -1) {
        item[1] = DataController.GetListItemBagByID(heroesBag.IDItem2);
        InstanceItemBag(1);
      }
      if (heroesBag.IDItem3 != -1) {
        item[2] = DataController.GetListItemBagByID(heroesBag.IDItem3);
        InstanceItemBag(2);
      }
      if (heroesBag.IDItem4 != -1) {
        item[3] = DataController.GetListItemBagByID(heroesBag.IDItem4);
        InstanceItemBag(3);
      }
      if (heroesBag.IDItem5 != -1) {
        item[4] = DataController.GetListItemBagByID(heroesBag.IDItem5);
        InstanceItemBag(4);
      }
      if (heroesBag.IDItem6 != -1) {
        item[5] = DataController.GetListItemBagByID(heroesBag.IDItem6);
        InstanceItemBag(5);
      }
  }
  void InstanceItemBag(int id){
    // Parents the copy under the slot background and resets local position and scale so it sits
    // centred at full size whatever the template's transform was.
    GameObject item = Instantiate(Item);
    item.transform.parent = BG_Item[id].transform;
    item.transform.localPosition = Vector3.zero;
    item.transform.localScale = Vector3.one;
    item.GetComponent<InfoItemController>()._Info = gameObject;
    item.GetComponent<InfoItemController>().PosInBag = id;
    // Passes this panel and the slot index to the tile along with the ItemController loaded in
    // GetItem.
    item.GetComponent<InfoItemController>().SetData(this.item[id]);
  }
  public void GetItemheroesAgain(){
    // Destroys one child per slot before rebuilding, so repeated calls do not stack tiles.
    DeleteChild();
    GetItem();
    _SystemItem.GetComponent<SystemItemController>().SetHeroesItemCon(idHr);
  }
  void SetSkeletonHeroes(){
    // Loads the skeleton asset named by the hero ID and uses a copy; Initialize(true) rebuilds the
    // SkeletonAnimation from the new data.
    SkeletonDataAsset skeData = Instantiate(Resources.Load("SkeletonHeroes/" + idHr)) as SkeletonDataAsset;
    skeletonHeroes.skeletonDataAsset = skeData;
    skeletonHeroes.Initialize(true);
  }
  void SetInfoHeroes(){
    textMeshLevel.text = "Level : " + GameManager.levelHero[idHr];
    textMeshLevel.Commit();
    textMeshName.text = GameManager.nameHr[idHr];
    SetSkeletonHeroes();
    SetStarHeroes();
  }
  void SetStarHeroes(){
    // Five stars: the first levelStarHero[idHr] show "starCard" and the rest "notstar"; a value of
    // 3 lights stars 0–2.
    for (int i = 0; i < 5; i++) {
      if(i < GameManager.levelStarHero[idHr]){
        stars[i].SetSprite("starCard");
      }else{
        stars[i].SetSprite("notstar");
      }
    }
  }
  void DeleteChild(){
    for (int i = 0; i < BG_Item.Length; i++) {
      if(BG_Item[i].transform.childCount > 0){
        Destroy(BG_Item[i].transform.GetChild(0).gameObject);
      }
    }
  }
  public void ShowInfoItem(ItemController _Item,int idPos,GameObject itemPicked){
    // These three fields are what OnclickTakeOff, OnclickUpgrade and AfterCloseUpgrade read later.
    indexPos = idPos;
    itemInfo = _Item;
    _ItemPicked = itemPicked;
    Info.SetActive(true);
    Selected.SetActive(true);
    Selected.transform.position = BG_Item[idPos].transform.position;
    // equipBasic must be set here before CheckDesFollowTypeItem, which reads its stats.
    equipBasic = ReadDataController.ds.GetEquipmentBaseAtLevel(_Item.LevelItem);
    SpriteIconInfo.SetSprite(nameSpriteWeapon[_Item.TypeOfItem]);
    SetBgInfo(_Item.TypeOfItem);
    CheckDesFollowTypeItem(_Item.TypeOfItem);
    textMeshNameItemInfo.text = GameManager.nameWeapon[_Item.TypeOfItem];
    textMeshNameItemInfo.Commit();
    // Level 7 gives tier 6/5 = 1 ("eStar2") and 7%5 = 2 stars; level 10 gives tier 1 and 10%5 = 0,
    // which becomes 5 stars.
    int levelStar = (_Item.LevelItem -1) / 5;
    int level = (_Item.LevelItem)%5;
    if(level == 0){
      level = 5;
    }
    for (int i = 0; i < starsInfo.Length; i++) {
      if(i < level){
        starsInfo[i].gameObject.SetActive(true);
        starsInfo[i].SetSprite(colorStar[levelStar]);
      }else {
        starsInfo[i].gameObject.SetActive(false);
      }
    }
  }
  void SetBgInfo(int type){
    // Types 0–10 use the first background, 11–18 the second, 19–26 the third, and 27 and above the
    // fourth.
    if(type < 11){
      Sprite_BGInfo.SetSprite("equipmentbg1");
    }else if (type < 19) {
      Sprite_BGInfo.SetSprite("equipmentbg2");
    }else if (type < 27) {
      Sprite_BGInfo.SetSprite("equipmentbg3");
    }else {
      Sprite_BGInfo.SetSprite("equipmentbg4");
    }
  }
  void OnclickTakeOff(){
    AudioController.Instance.SoundButtonAll();
    // Clears the hero's slot ID and the item's isUse flag before the refresh call, so
    // SystemItemController sees the item as free.
    checkTakeOffItemID(indexPos);
    itemInfo.isUse = 0;
    _SystemItem.GetComponent<SystemItemController>().SetHeroesItemCon(idHr);
    // Only the tile in this slot is removed, not the whole slot row.
    if(BG_Item[indexPos].transform.childCount > 0){
      Destroy(BG_Item[indexPos].transform.GetChild(0).gameObject);
    }
    Selected.SetActive(false);
    Info.SetActive(false);
  }
  void checkTakeOffItemID(int index){
      // An index outside 0–5 matches no case and leaves the bag unchanged.
      switch(index){
        case 0: heroesBag.IDItem1 = -1; break;
        case 1: heroesBag.IDItem2 = -1; break;
        case 2: heroesBag.IDItem3 = -1; break;
        case 3: heroesBag.IDItem4 = -1; break;
        case 4: heroesBag.IDItem5 = -1; break;
        case 5: heroesBag.IDItem6 = -1; break;
      }
  }
  void OnclickUpgrade(){
    AudioController.Instance.SoundButtonAll();
    // Opens the upgrade window at this panel's position and hands it this panel and the item on
    // show.
    GameObject go = Instantiate(Resources.Load("SelectMap/SystemUpgradeItem"), transform.position, Quaternion.identity) as GameObject;
    go.GetComponent<SystemUpgradeItemController>()._InfoEquip = gameObject;
    go.GetComponent<SystemUpgradeItemController>().item = itemInfo;
  }
  void OnclickBoxItem(tk2dUIItem uiitem){
    AudioController.Instance.SoundButtonAll();
    // The slot type comes from the IndexController on the clicked slot object and is handed to the
    // bag window.
    int type = uiitem.gameObject.GetComponent<IndexController>().index;
    GameObject go = Instantiate(Resources.Load("SelectMap/BagItem"), transform.position, Quaternion.identity) as GameObject;
    go.GetComponent<SystemBagItemController>().typeBox = type;
    // The bag window gets this same HeroesBag object, so slot IDs it writes are the ones GetItem
    // reads on refresh.
    go.GetComponent<SystemBagItemController>()._heroesBag = heroesBag;
    go.GetComponent<SystemBagItemController>()._InfoEquip = gameObject;
  }
  public void OnclickClose(){
    AudioController.Instance.SoundButtonAll();
    // Disabling the close collider stops further clicks from starting another shrink tween while
    // this one runs.
    btnclose.enabled = false;
    // Shrinks back to a tenth of full size with InBack, then Delete destroys the whole panel when
    // the tween ends.
    board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.5f).SetEase(Ease.InBack).OnComplete(Delete);
  }
  void Delete(){
    Destroy(gameObject);
  }
  void CheckDesFollowTypeItem(int type){
    // Each type picks one to three stats from equipBasic, scales each by paramFollowItem[type] and
    // fills the placeholders of desWeapon[type]; for type 3 with attack 100, {0} gets 100 × 0.495
    // = 49.5.
    switch (type) {
      case 0: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.defense*paramFollowItem[type],equipBasic.addHp*paramFollowItem[type]);break;
      case 1: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.attack*paramFollowItem[type],equipBasic.defense*paramFollowItem[type]);break;
      case 2: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.addHp*paramFollowItem[type],equipBasic.attack*paramFollowItem[type]);break;
      case 3: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.attack*paramFollowItem[type]);break;
      case 4: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.attack*paramFollowItem[type]);break;
      case 5: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.attack*paramFollowItem[type]);break;
      case 6: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.attack*paramFollowItem[type]);break;
      case 7: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.defense*paramFollowItem[type]);break;
      case 8: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.attack*paramFollowItem[type]);break;
      case 9: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.attack*paramFollowItem[type],equipBasic.attack*paramFollowItem[type]);break;
      case 10: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.attack*paramFollowItem[type],equipBasic.armorpenetration*paramFollowItem[type]);break;
      case 11: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.addHp*paramFollowItem[type],equipBasic.attack*paramFollowItem[type]);break;
      case 12: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.attack*paramFollowItem[type],equipBasic.armorpenetration*paramFollowItem[type],equipBasic.defense*paramFollowItem[type]);break;
      case 13: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.addHp*paramFollowItem[type],equipBasic.avoid*paramFollowItem[type]);break;
      case 14: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.addHp*paramFollowItem[type]);break;
      case 15: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.defense*paramFollowItem[type]);break;
      case 16: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.attack*paramFollowItem[type],equipBasic.critrate*paramFollowItem[type]);break;
      case 17: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.avoid*paramFollowItem[type]);break;
      case 18: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.attack*paramFollowItem[type],equipBasic.armorpenetration*paramFollowItem[type]);break;
      case 19: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.attack*paramFollowItem[type]);break;
      case 20: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.addHp*paramFollowItem[type]);break;
      case 21: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.armorpenetration*paramFollowItem[type]);break;
      case 22: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.defense*paramFollowItem[type]);break;
      case 23: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.critrate*paramFollowItem[type]);break;
      case 24: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.defense*paramFollowItem[type]);break;
      case 25: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.attack*paramFollowItem[type],equipBasic.attack*paramFollowItem[type]);break;
      case 26: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.armorpenetration*paramFollowItem[type]);break;
      case 27: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.armorpenetration*paramFollowItem[type]);break;
      case 28: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.attack*paramFollowItem[type]);break;
      case 29: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.armorpenetration*paramFollowItem[type]);break;
      case 30: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.addHp*paramFollowItem[type]);break;
      case 31: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.armorpenetration*paramFollowItem[type]);break;
      case 32: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.critrate*paramFollowItem[type]);break;
      case 33: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.defense*paramFollowItem[type]);break;
      case 34: textMeshDesItemInfo.text = string.Format(GameManager.desWeapon[type],equipBasic.armorpenetration*paramFollowItem[type]);break;
    }
    // Commit runs even when type matches no case, so the text mesh then keeps its previous
    // description.
    textMeshDesItemInfo.Commit();
  }
  public void AfterCloseUpgrade(ItemController it){
    // Refreshes the picked tile with the item passed in, then reopens the info view on the same
    // slot so stars, background and description show that item.
    _ItemPicked.GetComponent<InfoItemController>().SetData(it);
    ShowInfoItem(it, indexPos,_ItemPicked);
  }
}
