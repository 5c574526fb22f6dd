/*
 * Runs one stage of a room-escape game: it turns taps on named scene objects into dialogue lines,
 * toggles and puzzle steps, and takes the player from an opening conversation to a clear
 * animation. Start finds six manager objects by name and saves the starting angles of the clock
 * hands, then a coroutine moves to the start room and begins the opening dialogue. Action,
 * ItemUpAction and UIAction are the entry points, and "WordsAdbance" advances whichever
 * conversation flag is set. Items tie the puzzles together: the moon-rabbit conversation hands
 * over a coin that removes four nails, setting the clock hands reveals a key, and the key opens
 * the door that starts the clear animation.
 */
using UnityEngine;
using System.Collections;

public class GameManager_St22 : MonoBehaviour {

  private FlagManager flagManager;
  private BtnManager btnManager;
  private SerifManager serifManager;
  private ItemManager itemManager;
  private UIManager uiManager;
  private StageManager stageManager;

  /// <summary>
  /// Passed as the target room to btnManager.TapMoveRoom once the stage starts.
  /// </summary>
  public int startRoomNo; //開始の部屋No

  /// <summary>
  /// Awake switches on each inactive object in this array, so objects left disabled in the scene
  /// are active when play begins.
  /// </summary>
  public GameObject[] inActivs; //表示ゲームオブジェクト群
  public GameObject particl;
  public GameObject[] curtain; //カーテン
  public tk2dSprite wallCloset; //壁棚
  public tk2dSprite blownShelf; //欠けた足の棚
  public tk2dSprite[] postCover; //郵便棚の蓋
  public GameObject greenOpenBox; //緑の開いた箱
  public tk2dSprite box; //箱

  public GameObject openTableCross; //下の血溜まり
  public GameObject underPipe; //机下のパイプ

  /// <summary>
  /// Hand arrays for the clock puzzle; GetPrimaryAngle reads indices 0 to 2 of each, and the rotate
  /// methods loop over seccondPin.Length for all three arrays, so each needs at least that many
  /// elements.
  /// </summary>
  public GameObject[] shortPin;
  public GameObject[] longPin;
  public GameObject[] seccondPin ;

  public tk2dSprite clockCover; //古い時計の蓋
  public GameObject key;

  public GameObject warpShelfGlassCover; //扉の釘があるガラス
  public GameObject bgwarpShelfGlassCover;
  public tk2dSprite warpShelfDoor; //扉
  public tk2dSprite bgwarpShelfDoor;
  public GameObject step; //小部屋
  public GameObject clearAnimation;//クリアアニメ
  public tk2dSprite bgDoor1; //奥の部屋を隠していた扉

  /// <summary>
  /// True while the opening dialogue is running, so that UIAction sends "WordsAdbance" to
  /// SetStartSerif.
  /// </summary>
  private bool startSerifFlag;
  private int startSerifCount;

  /// <summary>
  /// Euler angles saved in Start; each rotation is rebuilt from these plus an offset, so repeated
  /// presses do not add up rounding error.
  /// </summary>
  private Vector3[] primaryShortPinAngle = new Vector3[3];
  private Vector3[] primaryLongPinAngle = new Vector3[3];
  private Vector3[] primarySeccondPinAngle = new Vector3[3];
  /// <summary>
  /// Press counts per hand, each kept in 0 to 11: index 0 is the second hand, 1 the long hand, 2
  /// the short hand, in the same order as answer.
  /// </summary>
  private int[] touchedBtnCount = new int[3];
  private int[] answer = {6,4,5};
  private int matchCount;

  /// <summary>
  /// Set once all four nails are gone; it changes the line WarpShelfTopSerif shows.
  /// </summary>
  private bool removeNailFlag;
  private int removeCount;

  private bool clearFlag;

  private bool curtainSwitch;
  private bool wallClosetSwitch;
  private bool openTableCrossSwitch;

  /// <summary>
  /// Set when the moon rabbit hands over the coin; later taps on the rabbit then show a fixed line
  /// instead of the conversation.
  /// </summary>
  private bool getCoinFlag;
  private bool moonSerifFlag;
  private int moonSerifCount;


  /// <summary>
  /// Runs before Start, so the objects are already active when Start and the first frame run.
  /// </summary>
  void Awake () {

    GameObject obj;
    for (int  i = 0; i < inActivs.Length ; i++) {

      obj = inActivs[i];

      if (!obj.activeSelf) {
        obj.SetActive(true);
      }

    }
  }

  void Start()
  {
    // GameObject.Find returns null when no object has that name, and the GetComponent call would
    // then throw, so each of these six objects must exist under exactly these names.
    flagManager = GameObject.Find("FlagManager").GetComponent<FlagManager>();
    btnManager = GameObject.Find("BtnManager").GetComponent<BtnManager>();
    serifManager = GameObject.Find("SerifManager").GetComponent<SerifManager>();
    itemManager = GameObject.Find ("ItemManager").GetComponent<ItemManager>();
    uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
    stageManager = GameObject.Find("StageManager").GetComponent<StageManager>();

    // Must run before any hand is rotated, since the rotations are offsets from the angles saved
    // here.
    GetPrimaryAngle();

    // Started by name, so it can also be stopped by name with StopCoroutine.
    StartCoroutine("StageStart");

  }

  void GetPrimaryAngle(){
    for (int i = 0; i < primaryShortPinAngle.Length; i++) {

      primaryShortPinAngle[i] = shortPin[i].transform.eulerAngles;
      primaryLongPinAngle[i] = longPin[i].transform.eulerAngles;
      primarySeccondPinAngle[i] = seccondPin[i].transform.eulerAngles;
    }
  }

  /// <summary>
  /// Waits 0.1 s, moves to the start room, waits 1 s more, then shows the first opening line.
  /// </summary>
  IEnumerator StageStart(){

    yield return new WaitForSeconds( 0.1f );
    StartRoomSet();
    yield return new WaitForSeconds( 1f );
    SetStartSerif();

  }


  void StartRoomSet()
  {
    btnManager.TapMoveRoom(0, startRoomNo);
  }

  #region 開始Serif
  /// <summary>
  /// Each call shows the line "開始Serif" plus the count and then raises the count; call 0 opens the
  /// panel and the advance button, and later calls come from UIAction. At count 5 it shows the last
  /// line, hides the advance button, clears the flag and returns before the increment, so the count
  /// stays at 5. Counts 1 and 4 only change the text.
  /// </summary>
  void SetStartSerif(){

    btnManager.DisableDefece();
    serifManager.SetText(serifManager.Serif["開始Serif" + startSerifCount.ToString()]);

    switch (startSerifCount) {

      case 0:
        serifManager.EnableSerif("solo","left",string.Empty,string.Empty);
        serifManager.EnabledAdbanceBtn();
        startSerifFlag = true;
        break;

      case 2:
        serifManager.RightCharaSpeak("whiteRabbit","rabbit_02");
        break;

      case 3:
        serifManager.LeftCharaSpeak();
        break;

      case 5:
        serifManager.DisabledAdbanceBtn();
        startSerifFlag = false;
        return;
    }

    startSerifCount++;

  }

  #endregion

  #region ステージクリア
  /// <summary>
  /// Reached from UIAction when the words panel is closed after EndedClearAnime has set clearFlag;
  /// it shows the clear button and hides the words panel and every button in btn.
  /// </summary>
  public void StageClear(){

    btnManager.EnableClearBtn();

    if(btnManager.words.activeSelf){
      btnManager.words.SetActive(false);
    }
    for(int i = 0; i < btnManager.btn.Length; i++){
      if(btnManager.btn[i].activeSelf){
        btnManager.btn[i].SetActive(false);
      }
    }
  }
  #endregion

  #region　タッチ判定
  /// <summary>
  /// Checks names in order and runs only the first match; the Contains tests for "Charactor_",
  /// "Curtain" and "Gimmic_UpTrumpArmy" catch any name holding that text, so a name reaches the
  /// "Nail" or "ClockPinBtn" branches only if no earlier test matched.
  /// </summary>
  public void Action(Transform _hit)
  {
    string hitName = _hit.name;

    if(_hit.name.Contains("Charactor_"))
      SetCharactorsSerif(_hit);
    else if(_hit.name == "Gimmic_UpClock")
      ClockUpSerif();
    else if(_hit.name == "Gimmic_UpBook")
      BookUpSerif();
    else if(_hit.name == "Gimmic_UpWallCloset")
      WallClosetSerif();
    else if(_hit.name == "Gimmic_UpBlownShelf")
      BrownShelfSerif();
    else if(_hit.name == "Gimmic_UpCandle")
      CandleSerif();
    else if(_hit.name == "Gimmic_UpBox")
      BoxSerif();
    else if(_hit.name.Contains("Curtain"))
      CurtainSwitch();
    else if(_hit.name == "BigWallCloset")
      WallClosetSwitch();
    else if(_hit.name == "Gimmic_UpPost")
      PostSerif();
    else if(_hit.name == "Gimmic_UpFlower")
      FlowerSerif();
    else if(_hit.name == "Gimmic_UpWeb")
      WebSerif();
    else if(_hit.name == "Gimmic_UpGreenBox")
      GreenBoxSerif();
    else if(_hit.name == "Gimmic_UpHouse")
      HouseSerif();
    else if(_hit.name == "Gimmic_UpTree")
      TreeSerif();
    else if(_hit.name == "Gimmic_UpBalance")
      BalanceSerif();
    else if(_hit.name == "Gimmic_UpWaterWorks")
      WaterWorksSerif();
    else if(_hit.name == "Gimmic_UpCakeBox")
      CakeBoxSerif();
    else if(_hit.name == "Gimmic_UpTeaPot")
      TeaPotBoxSerif();
    else if(_hit.name == "Gimmic_UpUnderBox")
      UnderBoxSerif();
    else if(_hit.name == "Gimmic_UpLeft24Cups")
      ManyCupsSerif();
    else if(_hit.name == "Gimmic_UpRight24Cups")
      ManyCupsSerif();
    else if(_hit.name == "TableCross")
      OpenTableCross();
    else if(_hit.name == "Gimmic_UpSignBoard")
      SingBoardSerif();
    else if(_hit.name == "Gimmic_UpRoseGarden")
      RoseGardenSerif();
      else if(_hit.name.Contains("Gimmic_UpTrumpArmy"))
      TrumpArmySerif();
    else if(_hit.name == "Gimmic_UpStaindGlassBtns")
      StaindGlassSerif();
    else if(_hit.name == "Gimmic_UpStaindDoor")
      StaindGlassDoorSerif();
    else if(_hit.name == "Gimmic_UpQueen")
      QueenSerif();
    else if(_hit.name == "Gimmic_UpWarpShelfTop")
      WarpShelfTopSerif();
    else if(_hit.name == "Gimmic_UpWarpShelfBottom")
      WarpShelfBottomSerif();
    else if(_hit.name == "Gimmic_UpWarpDoor")
      WarpDoorSerif();
    else if(_hit.name == "Gimmic_UpEvilClockBelly")
      DiagramSerif();

    else if(_hit.name.Contains("Nail"))
      RemoveNail(_hit);
    else if(_hit.name.Contains("ClockPinBtn"))
      GetTouchedBtnSpecies(_hit);

    else if(_hit.name == "Item0")
      GetKey();
    else if (_hit.name == "OpenDoor") {
      // No key check here; the coroutine checks for the key itself, so tapping the door without it
      // does nothing.
      StartCoroutine("OpenDoor");

    }

  }

  public void ItemUpAction(string _name){

    if(_name == "up_kagi_gray"){
      KeySerif();
    }else if(_name == "coin"){
      CoinSerif();
    }

  }

  /// <summary>
  /// startSerifFlag is tested before moonSerifFlag, so if both were set the opening dialogue would
  /// advance first; clearFlag only acts on "WordsClose".
  /// </summary>
  public void UIAction(string _uiAction){
    if(_uiAction == "WordsAdbance" && startSerifFlag){
      SetStartSerif();
    }else if(_uiAction == "WordsAdbance" && moonSerifFlag){
       MoonSerifSelecter();
    }else if(_uiAction == "WordsClose" && clearFlag){
       StageClear();
    }

  }

  void GetKey(){
    btnManager.GimmicItemAction("up_kagi_gray");
    serifManager.SetText(serifManager.Serif["鍵"]);
  }

  /// <summary>
  /// Tests "Seccond" before "Long" and "Short", plays the sound on every press, and checks the
  /// answer after each press even if no hand moved.
  /// </summary>
  void GetTouchedBtnSpecies(Transform _hit){

    AudioController.Play("TenkeySound");

    if(_hit.name.Contains("Seccond")){
      RotateSeccondPin();
    }else if(_hit.name.Contains("Long")){
      RotateLongPin();
    }else if(_hit.name.Contains("Short")){
      RotateShortPin();
    }

    AnswerChecker();
  }

  /// <summary>
  /// Press n sets the hand's z angle to its saved angle minus 30 times n, and the count wraps from
  /// 12 to 0 after a full turn. Example: a saved z of 90 after 3 presses gives 90 minus 90, which
  /// is 0.
  /// </summary>
  void RotateSeccondPin(){

    touchedBtnCount[0] += 1;

    if(touchedBtnCount[0] == 12){
      touchedBtnCount[0] = 0;
    }

    for(int i = 0; i < seccondPin.Length; i++){

      seccondPin[i].transform.localRotation = Quaternion.Euler(0,0,primarySeccondPinAngle[i].z - (30 * touchedBtnCount[0]));
    }

  }

  /// <summary>
  /// Same 30-degree step scheme as the second hand, using count index 1.
  /// </summary>
  void RotateLongPin(){

    touchedBtnCount[1] += 1;

    if(touchedBtnCount[1] == 12){
      touchedBtnCount[1] = 0;
    }

    for(int i = 0; i < seccondPin.Length; i++){

      longPin[i].transform.localRotation = Quaternion.Euler(0,0,primaryLongPinAngle[i].z - (30 * touchedBtnCount[1]));
    }

  }

  /// <summary>
  /// Same scheme, using count index 2.
  /// </summary>
  void RotateShortPin(){

    touchedBtnCount[2] += 1;

    if(touchedBtnCount[2] == 12){
      touchedBtnCount[2] = 0;
    }

    for(int i = 0; i < seccondPin.Length; i++){

      shortPin[i].transform.localRotation = Quaternion.Euler(0,0,primaryShortPinAngle[i].z - (30 * touchedBtnCount[2]));
    }

  }


  /// <summary>
  /// Counts the hands whose press count equals answer and opens the clock cover only when all three
  /// match; otherwise it resets the tally. Example: counts {6,4,5} turn the second hand 180, the
  /// long hand 120 and the short hand 150 degrees from their saved angles, giving a tally of 3.
  /// </summary>
  void AnswerChecker(){

    for(int i = 0; i < touchedBtnCount.Length; i++){
      if(touchedBtnCount[i] == answer[i]){
        matchCount += 1;
      }
    }

    if(matchCount == 3){
      AudioController.Play("Match");
      StartCoroutine("OpenClockCover");

    }else{
      matchCount = 0;
    }

  }

  /// <summary>
  /// Shows "正解", closes the close-up view after 0.5 s, and 1.2 s later swaps the cover sprite and
  /// shows the key object, with input blocked by EnableDefence until DisableDefece at the end.
  /// </summary>
  IEnumerator OpenClockCover(){
    btnManager.EnableDefence();
    serifManager.SetText(serifManager.Serif["正解"]);
    yield return new WaitForSeconds(0.5f);
    btnManager.GimmicClose();
    yield return new WaitForSeconds(1.2f);
    clockCover.SetSprite("up_tokei_kaba_02");
    key.SetActive(true);
    btnManager.DisableDefece();
  }

  /// <summary>
  /// A nail is removed only while the coin is the item in use; once four are gone, both glass
  /// covers are hidden, the coin's item view is turned off and removeNailFlag is set.
  /// </summary>
  void RemoveNail(Transform _hit){
    if(itemManager.UseItemCheck("coin", true)){
    MyException.SetActive(_hit, false);
    AudioController.Play("CuttingSound");
    removeCount += 1;
    }

    if(removeCount == 4){
      warpShelfGlassCover.SetActive(false);
      bgwarpShelfGlassCover.SetActive(false);
      itemManager.UseItemViewDisable("coin");
      serifManager.SetText(serifManager.Serif["数字の意味"]);
      removeNailFlag = true;
    }
  }

  /// <summary>
  /// Runs only if the gray key is the item in use: it blocks input and the item box, retires the
  /// key, shows both open-door sprites and starts the clear animation 1.2 s later.
  /// </summary>
  IEnumerator OpenDoor(){

    //いま持ってるアイテムが鍵ならば
    if(itemManager.UseItemCheck("up_kagi_gray", true)){
      btnManager.EnableDefence();
      itemManager.EnableItemBoxProtect();
      itemManager.UseItemViewDisable("up_kagi_gray");
      warpShelfDoor.SetSprite("up_yugami_tana_02");
      bgwarpShelfDoor.SetSprite("obj_yugami_tana_tobira_02");
      AudioController.Play("openDoor");
      serifManager.SetText(serifManager.Serif["扉が開いた"]);
      yield return new WaitForSeconds(1.2f);
      StartClearAnime();
    }

  }

  /// <summary>
  /// Hides btn[2], plays the "ClearAnimationLight" clip, closes any open close-up view and hides
  /// the words panel and btn[0] and btn[1] before starting the sprite change.
  /// </summary>
  void StartClearAnime(){
    btnManager.EnableDefence();
    itemManager.EnableItemBoxProtect();
    btnManager.btn[2].SetActive(false);
    clearAnimation.animation.Play("ClearAnimationLight");
    if(btnManager.gimmicUpFlg){
      btnManager.GimmicClose2();
    }
    if(btnManager.words.activeSelf){
      btnManager.words.SetActive(false);
    }
    for(int i = 0; i <2; i++){
      if(btnManager.btn[i].activeSelf){
        btnManager.btn[i].SetActive(false);
      }
    }

    StartCoroutine("ChangeSpirte");

  }

  /// <summary>
  /// After 1.5 s it shows the small room's renderer and swaps the back door sprite, then hides
  /// btn[0] and btn[1] again so that any shown during the wait is turned off.
  /// </summary>
  IEnumerator ChangeSpirte(){

    yield return new WaitForSeconds(1.5f);
    step.renderer.enabled = true;
    bgDoor1.SetSprite("obj_yugami_tana_02");
    for(int i = 0; i < 2; i++){
      if(btnManager.btn[i].activeSelf){
        btnManager.btn[i].SetActive(false);
      }
    }
  }

  /// <summary>
  /// Public so the end of the clear animation can be reported from outside; it unblocks input,
  /// shows the final line and sets clearFlag, so the next "WordsClose" runs StageClear.
  /// </summary>
  public void EndedClearAnime(){
    btnManager.DisableDefece();
    serifManager.EnableSerif("solo","left",string.Empty,string.Empty);
    serifManager.SetText(serifManager.Serif["色が戻った"]);
    clearFlag = true;
  }

  #endregion

  #region カーテンスイッチ
  /// <summary>
  /// curtainSwitch starts false, so the first tap hides curtain[0] and shows curtain[1]; each later
  /// tap swaps them back.
  /// </summary>
  void CurtainSwitch(){
    if(curtainSwitch){
      MyException.Enable( curtain[0] );
      MyException.Disable( curtain[1] );
      curtainSwitch = false;
    }else{
      MyException.Disable( curtain[0] );
      MyException.Enable( curtain[1] );
      curtainSwitch = true;
    }
  }
  /// <summary>
  /// The first tap sets the "_01" sprite, and the next sets "_02".
  /// </summary>
  void WallClosetSwitch(){
    if(wallClosetSwitch){
      wallCloset.SetSprite("up_kabe_todana_02");
      wallClosetSwitch = false;
    }else{
      wallCloset.SetSprite("up_kabe_todana_01");
      wallClosetSwitch = true;
    }
  }
  /// <summary>
  /// The first tap hides both the blood pool and the pipe under the table, and the next shows them
  /// again.
  /// </summary>
  void OpenTableCross(){
    if(openTableCrossSwitch){
      MyException.Enable( openTableCross );
      MyException.Enable( underPipe );
      openTableCrossSwitch = false;
    }else{
      MyException.Disable( openTableCross );
      MyException.Disable( underPipe );
      openTableCrossSwitch = true;
    }
  }
  #endregion

  #region Serif
  void SetCharactorsSerif(Transform _hit){
    // Drops the first 10 characters, which is the length of "Charactor_", so
    // "Charactor_MoonRabbit" gives "MoonRabbit"; this assumes the prefix is at the start of the
    // name.
    string _charactorName = _hit.name.Substring(10);

    print("charactorName ======= " + _charactorName);

    if(_charactorName == "MoonRabbit"){
      MoonSerifSelecter();
    }
    else if(_charactorName.Contains("WhiteRabbit"))
      WhiteRabbitSerif();
  }
  /// <summary>
  /// Also called from UIAction while moonSerifFlag is set, which is how the conversation advances.
  /// </summary>
  void MoonSerifSelecter(){
    if(getCoinFlag){
      MoonSerif();
    }else{
      MoonConversation();
    }

  }

  void MoonSerif(){
    serifManager.EnableSerif("pear","left","moon",string.Empty);
    serifManager.RightCharaSpeak("moon", string.Empty);
    serifManager.SetText(serifManager.Serif["三月兎Serif1"]);
  }

  /// <summary>
  /// Shows "三月兎会話" plus the count and then raises it; step 0 opens the two-character panel, step 1
  /// only changes the text, and step 2 gives item 1 and the coin and ends the conversation. After
  /// step 2 getCoinFlag keeps this method from running again.
  /// </summary>
  void MoonConversation(){
    serifManager.SetText(serifManager.Serif["三月兎会話"+ moonSerifCount.ToString()]);

      switch (moonSerifCount) {

        case 0:
          serifManager.EnableSerif("pear", "left", "moon",string.Empty);
          serifManager.RightCharaSpeak("moon", string.Empty);
          serifManager.EnabledAdbanceBtn();
          moonSerifFlag = true;
          break;

        case 2:
          itemManager.ItemGet(1);
          btnManager.GimmicItemAction("coin");
          serifManager.DisabledAdbanceBtn();
          getCoinFlag = true;
          moonSerifFlag = false;
          break;

      }
      moonSerifCount ++;
  }

  void WhiteRabbitSerif(){
    serifManager.EnableSerif("pear","right","rabbit_02","whiteRabbit");
    serifManager.SetText(serifManager.Serif["虹うさぎ"]);
  }

  public void GetReturnGimmicActionName(string _name){
  }

  /// <summary>
  /// Like the other close-up helpers below, it opens the close-up dialogue and shows the line
  /// stored under one fixed key.
  /// </summary>
  void ClockUpSerif(){
    serifManager.EnableUpSerif();
    serifManager.SetText(serifManager.Serif["古い時計"]);
  }

  void BookUpSerif(){
    serifManager.EnableUpSerif();
    serifManager.SetText(serifManager.Serif["本"]);
  }

  void WallClosetSerif(){
    serifManager.EnableUpSerif();
    serifManager.SetText(serifManager.Serif["壁棚"]);
  }

  void BrownShelfSerif(){
    serifManager.EnableUpSerif();
    serifManager.SetText(serifManager.Serif["茶色棚"]);
  }

  void CandleSerif(){
    serifManager.EnableUpSerif();
    serifManager.SetText(serifManager.Serif["ロウソク"]);
  }

  void BoxSerif(){
    serifManager.EnableUpSerif();
    serifManager.SetText(serifManager.Serif["箱"]);
  }

  void PostSerif(){
    serifManager.EnableUpSerif();
    serifManager.SetText(serifManager.Serif["郵便箱"]);
  }

  void FlowerSerif(){
    serifManager.EnableUpSerif();
    serifManager.SetText(serifManager.Serif["花畑"]);
  }

  void WebSerif(){
    serifManager.EnableUpSerif();
    serifManager.SetText(serifManager.Serif["蜘蛛の巣"]);
  }

  void HouseSerif(){
    serifManager.EnableUpSerif();
    serifManager.SetText(serifManager.Serif["鳥の巣"]);
  }

  void TreeSerif(){
    serifManager.EnableUpSerif();
    serifManager.SetText(serifManager.Serif["模様が見える"]);
  }

  void GreenBoxSerif(){
    serifManager.EnableUpSerif();
    serifManager.SetText(serifManager.Serif["緑の箱"]);
  }

  void BalanceSerif(){
    serifManager.EnableUpSerif();
    serifManager.SetText(serifManager.Serif["天秤"]);
  }

  void WaterWorksSerif(){
    serifManager.EnableUpSerif();
    serifManager.SetText(serifManager.Serif["水道"]);
  }
  void CakeBoxSerif(){
    serifManager.EnableUpSerif();
    serifManager.SetText(serifManager.Serif["ケーキ箱"]);
  }

  void TeaPotBoxSerif(){
    serifManager.EnableUpSerif();
    serifManager.SetText(serifManager.Serif["ティーポット"]);
  }
  void UnderBoxSerif(){
    serifManager.EnableUpSerif();
    serifManager.SetText(serifManager.Serif["下の引出し"]);
  }

  void ManyCupsSerif(){
    serifManager.EnableUpSerif();
    serifManager.SetText(serifManager.Serif["24個カップ"]);
  }

  void PipeSerif(){
    serifManager.EnableUpSerif();
    serifManager.SetText(serifManager.Serif["パイプ"]);
  }

  void SingBoardSerif(){
    serifManager.EnableUpSerif();
    serifManager.SetText(serifManager.Serif["看板"]);
  }

  void RoseGardenSerif(){
    serifManager.EnableUpSerif();
    serifManager.SetText(serifManager.Serif["薔薇園"]);
  }

  void TrumpArmySerif(){
    serifManager.EnableUpSerif();
    serifManager.SetText(serifManager.Serif["トランプ兵"]);
  }

  void StaindGlassSerif(){
    serifManager.EnableUpSerif();
    serifManager.SetText(serifManager.Serif["ステンドグラス"]);
  }

  void StaindGlassDoorSerif(){
    serifManager.EnableUpSerif();
    serifManager.SetText(serifManager.Serif["光る扉"]);
  }

  /// <summary>
  /// Uses the two-character panel with the queen on the right, not the close-up dialogue.
  /// </summary>
  void QueenSerif(){
    serifManager.EnableSerif("pear","right","queen","qween");
    serifManager.SetText(serifManager.Serif["女王"]);
  }

  void KeySerif(){
    serifManager.EnableUpSerif();
    serifManager.SetText(serifManager.Serif["鍵"]);
  }

  void CoinSerif(){
    serifManager.EnableUpSerif();
    serifManager.SetText(serifManager.Serif["コイン"]);
  }

  /// <summary>
  /// Shows "数字の意味" once all four nails are removed, and "ネジ有り" before that.
  /// </summary>
  void WarpShelfTopSerif(){
    serifManager.EnableUpSerif();
    if(removeNailFlag){
      serifManager.SetText(serifManager.Serif["数字の意味"]);
    }else{
      serifManager.SetText(serifManager.Serif["ネジ有り"]);
    }
  }

  void WarpShelfBottomSerif(){
    serifManager.EnableUpSerif();
    serifManager.SetText(serifManager.Serif["光る棚"]);
  }

  void ShelfNumberSerif(){
    serifManager.EnableUpSerif();
    serifManager.SetText(serifManager.Serif["数字の意味"]);
  }

  void WarpDoorSerif(){
    serifManager.EnableUpSerif();
    serifManager.SetText(serifManager.Serif["トアノブが無い扉"]);
  }

  void DiagramSerif(){
    serifManager.EnableUpSerif();
    serifManager.SetText(serifManager.Serif["回路図"]);
  }

  #endregion

}
