/*
 * Runs one stage of a room-based puzzle game. It finds the shared managers by name, moves into the
 * start room, and routes taps on scene objects, examined items and dialog buttons to short text
 * lines or puzzle steps. A four-step direction code accepts input only after the feather is
 * placed, and a wrong step resets every lamp. A counter-driven talk with the hat character hands
 * out two items. Solving the code runs timed coroutines that lock input, play the clear animation,
 * move to room 4, swap sprites and arm StageClear.
 */
using UnityEngine;
using System.Collections;

public class GameManager_St14 : MonoBehaviour {

    private FlagManager flagManager;
    private BtnManager btnManager;
    private SerifManager serifManager;
    private ItemManager itemManager;
    private UIManager uiManager;
    private StageManager stageManager;

    /// <summary>
    /// Destination room passed to TapMoveRoom at stage start, with 0 as the source room.
    /// </summary>
    public int startRoomNo;

    //スタート時非アクティブにしておきたい物
    public GameObject[] inActivs;

    //パーティクル
    public GameObject particl;

    //カーテン
    public GameObject[] curtain;

    //壁棚
    public tk2dSprite wallCloset;

    //茶色棚
    public tk2dSprite blownShelf;
    
    //小箱
    public tk2dSprite[] postCover;
    public GameObject greenOpenBox;
    public tk2dSprite box;

    //テーブル
    public GameObject openTableCross;
    public GameObject underPipe;

    //小箱４
    public GameObject rotateCover;
    public GameObject feather;
    public GameObject miniFeather;
    public GameObject bgFeather;
    public tk2dSprite[] lamp;
    /// <summary>
    /// Colliders of the direction buttons; all are switched off once the code is solved, so no
    /// further presses reach RotateCover.
    /// </summary>
    public GameObject[] btnCollider;

    //白い花
    public tk2dSprite[] changeSpriteObjects;    

    /// <summary>
    /// Sprite names applied by index to changeSpriteObjects after the clear, so it needs at least
    /// as many entries as that array.
    /// </summary>
    public string[] spriteName;

    public GameObject clearAnimation;


    private bool startSerifFlag;
    private int startSerifCount;

    //カーテンを開閉する
    private bool curtainSwitch = true;
    /// <summary>
    /// Starts false, so the first tap on the big wall closet shows sprite up_kabe_todana_01 and
    /// each later tap alternates.
    /// </summary>
    private bool wallClosetSwitch;

    private bool setFeatherFlag;
    
    /// <summary>
    /// Both counters rise together on each correct step and reset together in UnMatch, so they
    /// always hold the same value; touchCount doubles as the index into answer, playerAnswer and
    /// lamp.
    /// </summary>
    private int touchCount,matchCount;

    private bool clearFlag;

    //判定を格納するための配列
    private string[] playerAnswer = new string[4];
    /// <summary>
    /// Expected order of presses; a step passes only when the pressed button's suffix equals the
    /// entry at the current index.
    /// </summary>
    private string[] answer = new string[] {"N","E","W","S"};

    /// <summary>
    /// Starts false, so the first tap on the table cloth hides it together with the pipe beneath
    /// it.
    /// </summary>
    private bool openTableCrossSwitch;

    //帽子屋が持つペンを受け取るまでは特定のセリフを出す。
    private int hatManSerifCount;
    private bool hatManSerifFlag;
    /// <summary>
    /// Set once the hat-man exchange finishes; from then on tapping the character plays one fixed
    /// line instead of the conversation.
    /// </summary>
    private bool penGetFlag;

    /// <summary>
    /// Forces every object listed in inActivs active during Awake, whatever state it was saved in.
    /// </summary>
    void Awake() {
        for (int i = 0; i < inActivs.Length; i++) {
            if (!inActivs[i].activeSelf) {
                inActivs[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Each manager is looked up by exact object name; if any of the six is missing, GetComponent
    /// is called on null and throws.
    /// </summary>
    void Start () {
        flagManager = GameObject.Find("FlagManager").GetComponent<FlagManager>();
        btnManager = GameObject.Find("BtnManager").GetComponent<BtnManager>();
        serifManager = GameObject.Find("SerifManager").GetComponent<SerifManager>();
        itemManager = GameObject.Find("ItemManager").GetComponent<ItemManager>();
        uiManager = GameObject.Find("UIManager").GetComponent<UIManager>();
        stageManager = GameObject.Find("StageManager").GetComponent<StageManager>();

        StartCoroutine("StageStart");
    }

    /// <summary>
    /// Waits 0.1 s before moving into the start room and a further 1 s before the opening line, so
    /// the text appears about 1.1 s after Start.
    /// </summary>
    IEnumerator StageStart() {
        yield return new WaitForSeconds(0.1f);
        StartRoomSet();
        yield return new WaitForSeconds(1f);
        SetStartSerif();
    }

    private void StartRoomSet() {
        btnManager.TapMoveRoom(0, startRoomNo);        
    }

    /// <summary>
    /// Lifts the input block and opens a one-speaker dialog on the left with the opening line;
    /// UIAction calls it again on each advance while startSerifFlag is set.
    /// </summary>
    private void SetStartSerif() {
        btnManager.DisableDefece();
        serifManager.EnableSerif("solo", "left", string.Empty, string.Empty);
        serifManager.SetText(serifManager.Serif["次はどこ？"]);
    }

    /// <summary>
    /// Reached through UIAction once clearFlag is set: it shows the clear button, hides the dialog
    /// and turns off every entry in btnManager.btn.
    /// </summary>
    public void StageClear() { 
        //何もせず矢印だけ出せばいい。それ以外は消す。
        btnManager.EnableClearBtn();
        if (btnManager.words.activeSelf) {
            btnManager.words.SetActive(false);
        }

        for (int i = 0; i < btnManager.btn.Length;i++) {
            if (btnManager.btn[i].activeSelf) { 
                btnManager.btn[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Dispatches a tapped object by name. The Charactor_ check comes first, so any name containing
    /// it goes to SetCharactorsSerif even if it would match a later branch; exact names precede the
    /// Curtain substring test, and unmatched names are ignored.
    /// </summary>
    public void Action(Transform _hit) {      
        string str = _hit.name;
        
        if (_hit.name.Contains("Charactor_")) {
            SetCharactorsSerif(_hit);
        }else if (_hit.name == "Gimmic_UpClock") {
            ClockUpSerif();
            return;
        } else if (_hit.name == "Gimmic_UpBook") {
            BookUpSerif();
            return;
        } else if (_hit.name == "Gimmic_UpWallCloset") {
            WallClosetSerif();
            return;
        } else if (_hit.name == "Gimmic_UpBlownShelf") {
            BrownShelfSerif();
            return;
        } else if (_hit.name == "Gimmic_UpCandle") {
            CandleSerif();
            return;
        } else if (_hit.name == "Gimmic_UpBox") {
            BoxSerif();
            return;
        }
        
        else if (_hit.name.Contains("Curtain")) {
            CurtainSwitch();
            return;
        }else if (_hit.name == "BigWallCloset") {
            WallClosetSwitch();
        } else if (_hit.name == "Gimmic_UpPost") {
            PostSerif();
            return;
        } else if (_hit.name == "Gimmic_UpFlower") {
            FlowerSerif();
            return;
        } else if (_hit.name == "Gimmic_UpWeb") {
            WebSerif();
            return;
        } else if (_hit.name == "Gimmic_UpGreenBox") {
            GreenBoxSerif();
            return;
        } else if (_hit.name == "Gimmic_UpHouse") {
            HouseSerif();
            return;
        }
        else if (_hit.name == "Gimmic_UpTree") {
            TreeSerif();
            return;
        } else if (_hit.name == "Gimmic_UpBalance"){
            BalanceSerif();
            return;
        } else if (_hit.name == "Gimmic_UpWaterWorks") {
            WaterWorksSerif();
            return;
        } else if (_hit.name == "Gimmic_UpCakeBox") {
            CakeBoxSerif();
            return;
        } else if (_hit.name == "Gimmic_UpTeaPot") {
            TeaPotBoxSerif();
            return;
        } else if (_hit.name == "Gimmic_UpUnderBox") {
            UnderBoxSerif();
            return;
        }
        else if (_hit.name == "Gimmic_UpLeft24Cups") {
            // Left and right cup sets share one line.
            ManyCupsSerif();
            return;
        }else if (_hit.name == "Gimmic_UpRight24Cups") {
            ManyCupsSerif();
            return;
        }

        else if (_hit.name == "TableCross") {
            OpenTableCross();
            return;
        } else if (_hit.name == "Gimmic_UpHourGlass") {
            HourGlassSerif();
            return;
        } else if (_hit.name == "Gimmic_UpTopCover") {
            TopCoverSerif();
            return;
        }
        else if (_hit.name == "SetFeater") {
            SetFeather(_hit);
            return;
        }else if (_hit.name.Contains("BtnCollider")) {
            RotateCover(_hit);
        }
    }

    /// <summary>
    /// Called with the name of an item being examined; only the feather and the news memo have
    /// lines.
    /// </summary>
    public void ItemUpAction(string _name) {
        if (_name == "up_feather") { 
            FeatherSerif();
        }else if (_name == "up_memo_news") {
            MemoSerif();
        }
    }

    /// <summary>
    /// An advance press goes to the opening line while startSerifFlag is set, otherwise to the
    /// hat-man talk while it runs; a close press only counts after the clear sequence has set
    /// clearFlag.
    /// </summary>
    public void UIAction(string _uiAction) {

        if ((_uiAction == "WordsAdbance") && (startSerifFlag)) {
            SetStartSerif();
        }else if ((_uiAction == "WordsAdbance") && (hatManSerifFlag)) { 
           HatManConversationserif();
        }
        else if ((_uiAction == "WordsClose") && (clearFlag)) {
            StageClear(); 
        }
    }

    /// <summary>
    /// Acts only when ItemManager accepts up_feather as the item in use; it then hides the item's
    /// view, deactivates the tapped slot, unlocks the direction buttons through setFeatherFlag and
    /// shows the three feather renderers.
    /// </summary>
    private void SetFeather(Transform _hit) {
        if ( itemManager.UseItemCheck("up_feather", true)) {
            itemManager.UseItemViewDisable("up_feather");
            MyException.SetActive(_hit, false);
            setFeatherFlag = true;
            feather.renderer.enabled = true;
            bgFeather.renderer.enabled = true;
            miniFeather.renderer.enabled = true;
        }
    }

    /// <summary>
    /// Ignores presses until the feather is set. Substring(11) strips the 11-letter BtnCollider
    /// prefix, so BtnColliderE yields E, which turns the cover to 180 degrees before the step is
    /// recorded and checked.
    /// </summary>
    private void RotateCover(Transform _hit) { 
        if (setFeatherFlag) { 
            AudioController.Play("ShelfSound");
            string direction = _hit.name.Substring(11);

            switch (direction) { 
                case "N":  
                    rotateCover.transform.localRotation = Quaternion.Euler(0, 0, -90f);
                    break;
                case "S":
                    rotateCover.transform.localRotation = Quaternion.Euler(0, 0, 90f);
                    break;
                case "W":
                    rotateCover.transform.localRotation = Quaternion.Euler(0, 0, 0);
                    break;
                case "E":
                    rotateCover.transform.localRotation = Quaternion.Euler(0, 0, 180f);
                    break;
            }

            // The press is stored at the current step index, which AnswerChecker compares against
            // answer.
            playerAnswer[touchCount] = direction;
            AnswerChecker();
        }
    }

    /// <summary>
    /// Example: pressing N then E lights lamps 0 and 1 and leaves touchCount at 2; pressing S next
    /// fails against answer[2], which is W, and UnMatch clears all four lamps and both counters.
    /// After N, E, W, S matchCount reaches 4 and Match runs.
    /// </summary>
    private void AnswerChecker() {      
        if (answer[touchCount] == playerAnswer[touchCount]) {
            lamp[touchCount].SetSprite("up_suna_lamp_02");
            touchCount++; matchCount++;
        }else {
            UnMatch();
            AudioController.Play("UnMatch");
            // Returns so a failed step never reaches the match check.
            return;
        }

        if (matchCount == 4) {
            AudioController.Play("Match");
            Match();
        }
    }

    /// <summary>
    /// Disables the buttons first so no further presses arrive while the cover-opening coroutine
    /// waits.
    /// </summary>
    private void Match() {
        AllBtnColliderDisable();
        StartCoroutine("OpenCover");
    }

    /// <summary>
    /// Resets every slot and every lamp, not only those already filled, then shows the wrong-answer
    /// line.
    /// </summary>
    private void UnMatch() {
        for (int i = 0; i < playerAnswer.Length; i++) {
            playerAnswer[i] = string.Empty ;
            lamp[i].SetSprite("up_suna_lamp_01");
        }
        serifManager.SetText(serifManager.Serif["不正解"]);      
        touchCount = 0;
        matchCount = 0;
    }

    private void AllBtnColliderDisable() {
        for (int i = 0; i < btnCollider.Length; i++) {
            btnCollider[i].collider.enabled = false ;
        }
    }

    /// <summary>
    /// Blocks input, waits 0.5 s, hides the rotating cover and shows the correct-answer line, then
    /// waits 1.2 s before the clear animation, about 1.7 s in all.
    /// </summary>
    private IEnumerator OpenCover() {
        btnManager.EnableDefence();
        yield return new WaitForSeconds(0.5f);
        rotateCover.SetActive(false);
        serifManager.SetText(serifManager.Serif["正解"]);
        AudioController.Play("ShelfSound");
        yield return new WaitForSeconds(1.2f);
        StartClearAnime();
    }

    /// <summary>
    /// Locks buttons and the item box, hides the third button, starts the ClearAnimationLight clip,
    /// closes an open close-up view and the dialog, and hides the first two buttons before the
    /// sprite-swap coroutine.
    /// </summary>
    private void StartClearAnime() {
        btnManager.EnableDefence();
        itemManager.EnableItemBoxProtect();

        btnManager.btn[2].SetActive(false);

        clearAnimation.animation.Play("ClearAnimationLight");

        if (btnManager.gimmicUpFlg) {
            btnManager.GimmicClose2();
        }

        if (btnManager.words.activeSelf) {
            btnManager.words.SetActive(false);
        }

        for (int i = 0; i < 2;i++) {
            if (btnManager.btn[i].activeSelf) {
                btnManager.btn[i].SetActive(false);
            }
        }

        StartCoroutine("ChangeSpirte");
    }

    /// <summary>
    /// After 1.5 s moves from the current room to room 4, hides the first two buttons again after
    /// that move, then assigns each changeSpriteObjects entry the sprite name at the same index.
    /// </summary>
    private IEnumerator ChangeSpirte() {
        yield return new WaitForSeconds(1.5f);
        btnManager.TapMoveRoom(btnManager.stateNo, 4);

        for (int i = 0; i < 2; i++) {
            if (btnManager.btn[i].activeSelf) {
                btnManager.btn[i].SetActive(false);
            }
        }

        for (int i = 0; i < changeSpriteObjects.Length; i++ ) {
            changeSpriteObjects[i].SetSprite(spriteName[i]);
        }
    }

    /// <summary>
    /// Not called inside this class; it reopens input, shows the closing line and sets clearFlag so
    /// the next WordsClose reaches StageClear.
    /// </summary>
    public void EndedClearAnime() {
        btnManager.DisableDefece();

        serifManager.EnableSerif("solo", "left", string.Empty, string.Empty);
        serifManager.SetText(serifManager.Serif["色が戻った"]);
        clearFlag = true;
    }

    /// <summary>
    /// Starts true, so the first tap enables curtain[0] and disables curtain[1]; each later tap
    /// swaps them back.
    /// </summary>
    private void CurtainSwitch() {
        if (curtainSwitch) {
            MyException.Enable(curtain[0]);
            MyException.Disable(curtain[1]);
            curtainSwitch = false;
        }
        else {
            MyException.Disable(curtain[0]);
            MyException.Enable(curtain[1]);
            curtainSwitch = true;
        }
    }

    private void WallClosetSwitch() {
        if (wallClosetSwitch) { 
            wallCloset.SetSprite("up_kabe_todana_02");
            wallClosetSwitch = false;
        }else {
            wallCloset.SetSprite("up_kabe_todana_01");
            wallClosetSwitch = true;
        }
    }

    private void OpenTableCross() {
        if (openTableCrossSwitch) {
            MyException.Enable(openTableCross);
            MyException.Enable(underPipe);
            openTableCrossSwitch = false;
        } else {
            MyException.Disable(openTableCross);
            MyException.Disable(underPipe);
            openTableCrossSwitch = true;
        }
    }
    
    //キャラクターのセリフを格納
    private void SetCharactorsSerif(Transform _hit) {
        // Substring(10) removes the 10-letter Charactor_ prefix, so Charactor_HatMan yields
        // HatMan; other characters get no line.
        string _name = _hit.name.Substring(10);
        if (_name == "HatMan") {
            HatManSerifSelecter();
        }
    }

    private void HatManSerifSelecter() {
        if (penGetFlag) {
            HatManSerif();
        }else {
            HatManConversationserif();
        }
    }

    /// <summary>
    /// Two-speaker line shown once the items have been handed over.
    /// </summary>
    private void HatManSerif() {
        serifManager.EnableSerif("pear", "left", "hatman_gray", string.Empty);
        serifManager.RightCharaSpeak("hat", string.Empty);
        serifManager.SetText(serifManager.Serif["帽子屋Serif0"]);
    }

    /// <summary>
    /// The text key is a fixed prefix plus the counter, so steps 0 to 3 read keys ending in 0 to 3.
    /// Step 0 locks the item box, opens the two-speaker dialog and advance button, and sets
    /// hatManSerifFlag so advances return here; step 2 gives item 0 and shows up_memo_news; step 3
    /// gives item 1, shows up_feather, redisplays its line, unlocks the item box and ends the talk.
    /// </summary>
    private void HatManConversationserif() {
        serifManager.SetText(serifManager.Serif["帽子屋会話" + hatManSerifCount.ToString()]);
        if (hatManSerifCount == 0) {
            itemManager.EnableItemBoxProtect();
            serifManager.EnableSerif("pear", "right", "hatman_gray", string.Empty);
            serifManager.EnabledAdbanceBtn();
            hatManSerifFlag = true;
        } else if (hatManSerifCount == 2) {
            itemManager.ItemGet(0);
            btnManager.GimmicItemAction("up_memo_news");
        } else if (hatManSerifCount == 3) {
            itemManager.ItemGet(1);
            btnManager.GimmicItemAction("up_feather");
            serifManager.EnableSerif("pear", "right", "hatman_gray", string.Empty);
            serifManager.SetText(serifManager.Serif["帽子屋会話" + hatManSerifCount.ToString()]);
            itemManager.DisableItemBoxProtect();
            penGetFlag = true;
            hatManSerifFlag = false;
            serifManager.DisabledAdbanceBtn();
        }
        // Advances after every step, so it ends at 4 and is not read again once penGetFlag is set.
        hatManSerifCount++;
    }

    /// <summary>
    /// Entry point for reopening a close-up by name; only UpHourGlass is handled.
    /// </summary>
    public void GetReturnGimmicActionName(string _name) {
        if (_name == "UpHourGlass") { 
            HourGlassSerif();
        }
    }

    private void ClockUpSerif() { 
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["古い時計"]);
    }

    private void BookUpSerif() {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["本"]);
    }

    private void WallClosetSerif() { 
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["壁棚"]);
    }

    private void BrownShelfSerif() { 
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["茶色棚"]);
    }

    private void CandleSerif() {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["ロウソク"]);
    }

    private void BoxSerif() {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["箱"]);
    }

    private void PostSerif() { 
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["郵便箱"]);
    }

    private void FlowerSerif() {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["花畑"]);
    }

    private void WebSerif() {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["蜘蛛の巣"]);    
    }
    
    private void HouseSerif() { 
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["鳥の巣"]);
    }

    private void TreeSerif() { 
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["模様が見える"]);
    }

    private void GreenBoxSerif() { 
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["緑の箱"]);
    }

    private void BalanceSerif() { 
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["天秤"]);
    }

    private void WaterWorksSerif() {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["水道"]);
    }
    
    private void CakeBoxSerif() { 
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["ケーキ箱"]);
    }

    private void TeaPotBoxSerif() {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["ティーポット"]);
    }

    private void UnderBoxSerif() {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["下の引出し"]);
    }

    private void ManyCupsSerif() { 
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["24個カップ"]);
    }

    private void PipeSerif() {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["パイプ"]);  
    }

    private void FeatherSerif() { 
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["羽"]);
    }

    private void MemoSerif() {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["メモ"]);
    }

    private void HourGlassSerif() {
        serifManager.EnableUpSerif();
        serifManager.SetText(serifManager.Serif["光る砂時計"]);
    }

    /// <summary>
    /// The line changes once the feather has been placed in SetFeather.
    /// </summary>
    private void TopCoverSerif() {
        serifManager.EnableUpSerif();
        if (setFeatherFlag) { 
            serifManager.SetText(serifManager.Serif["羽が刺さってる"]);
        }else{
            serifManager.SetText(serifManager.Serif["小さな穴がある"]);
        }   
    }
}
