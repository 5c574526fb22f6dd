/*
 * Keeps a four-slot item inventory. Picked-up scene items are copied into UseItem1 to UseItem4 and
 * scaled to fit their boxes, and each box is pressed through a three-step on, use, cancel cycle.
 * Slot data lives in parallel arrays indexed 0 to 3 (sprite name, object, sprite, box sprite,
 * ItemPush, ItemUpPush), and an empty SpriteName marks a free slot. ItemGet and ItemGet2 fill
 * slots using ItemEmpty as the next index, UseItem drives the flags and calls BtnManager and the
 * GameManager, and UseItemViewDisable and BtnClose2Push reset slots. Start creates every array, so
 * it must run before any other member.
 */
using UnityEngine;
using System.Collections;

public class ItemManager : MonoBehaviour
{
    GameObject gameManager;
    BtnManager btnManager;
    FlagManager flagManager;

    /* アイテムのスプライト名 */
    public string[] SpriteName;

    /* アイテムのオブジェクト */
    public GameObject[] UseItemObj;

    /* アイテムのスプライトのコンポーネント */
    public tk2dSprite[] UseItemSprite;

    /* アイテムボックスのスプライトのコンポーネント */
    public tk2dSprite[] UseItemBoxSprite;

    /* アイテム格納が可能な個数 */
    private int ItemMax = 4;

    /* インベントリの配列の添字 */
    public int ItemEmpty;

    /* 最後に拾ったアイテムを入れた添字（光らせるボックス） */
    private int ItemGetIndex;

    /* アイテムがON状態かどうか */
    public bool[] ItemPush;

    /* アイテムがOFF状態かどうか */
    public bool[] ItemUpPush;


	void Start () 
    {
        // オブジェクトを探す
        gameManager = GameObject.Find("GameManager");
        btnManager = GameObject.Find("BtnManager").GetComponent<BtnManager>();
        flagManager = GameObject.Find("FlagManager").GetComponent<FlagManager>();

        // アイテムのスプライト名を格納する配列の初期化
        SpriteName = new string[ItemMax];

        // アイテムのオブジェクトを格納する配列の初期化
        UseItemObj = new GameObject[ItemMax];

        // アイテムのスプライトコンポーネトを格納する配列の初期化
        UseItemSprite = new tk2dSprite[ItemMax];

        // アイテムボックスのスプライトコンポーネントを格納する配列の初期化
        UseItemBoxSprite = new tk2dSprite[ItemMax];

        // アイテムがONかどうかをチェックするやつ
        ItemPush = new bool[ItemMax];

        // アイテムがOFFかどうかをチェックするやつ
        ItemUpPush = new bool[ItemMax];

        // Start関数で各オブジェクトを探す
        for (int idx = 0; idx < UseItemObj.Length; idx++)
        {
            // Scene objects must be named UseItem1 to UseItem4 and UseItemBox1 to UseItemBox4. The
            // names are one-based while the arrays are zero-based.
            UseItemObj[idx] = GameObject.Find("UseItem" + (idx + 1));
            UseItemBoxSprite[idx] = GameObject.Find("UseItemBox" + (idx + 1)).GetComponent<tk2dSprite>();
            UseItemSprite[idx] = UseItemObj[idx].GetComponent<tk2dSprite>();
            ItemPush[idx] = false;
            ItemUpPush[idx] = false;
            // An empty name is the marker every other method uses for a free slot.
            SpriteName[idx] = string.Empty;
        }
	}

    /* アイテムボタンを押した後閉じるボタンを押した後の関数 */
    /* ここをちゃんと処理しないとちゃんと反応してくれない */
    public void BtnClose2Push(string _itemUpName)
    {
        // If no slot holds _itemUpName, index stays 0 and slot 0 is the one reset. With duplicate
        // names, the first match wins.
        int index = 0;
        for (int LoopCount = 0; LoopCount < SpriteName.Length; ++LoopCount)
        {
            if (SpriteName[LoopCount] == _itemUpName)
            {
                index = LoopCount;
                break;
            }
        }
        /* アイテムボックスを消灯に */
        UseItemBoxSprite[index].SetSprite("item_box_off");

        /* ONで失敗 OFFで成功 */
        ItemPush[index] = false;
        ItemUpPush[index] = false;
    }

    /* アイテムボタンを押す */
    /* 引数はアイテムの添字に１を足した物 */
    public void UseItem(int UseItemNum)
    {
        // UseItemNum is one-based, so 1 to 4 are valid. At most three boxes may be ON: once three
        // are on, a press on a box that is not already on is ignored. For example, with boxes 1, 2
        // and 3 on, a press on box 4 does nothing. Slots whose sprite renderer is off ignore
        // presses entirely.
        if (ItemBoxTrueCount() >= 3 && !ItemPush[UseItemNum - 1])
        {
            return;
        }
        // アイテムが使用可能かチェックして
        if (UseItemSprite[UseItemNum - 1].renderer.enabled)
        {
            // 初めて押したかどうか
            if (!ItemPush[UseItemNum - 1])
            {
                // アイテムボックスをＯＮ状態のスプライトにして
                UseItemBoxSprite[UseItemNum - 1].SetSprite("item_box_on");

                // 押したのでＯＮ状態にして
                ItemPush[UseItemNum - 1] = true;
            }
            else
            {
                // 次に呼ばれる関数までの間に処理をしないアイテムだけここのif文に入れる
                if (!ItemUpPush[UseItemNum - 1])
                {
                    /* ここの間の処理はアイテムを押した時に下図する処理を記入 */
                    btnManager.GimmicItemAction(SpriteName[UseItemNum - 1]);
                    // Second press: runs the gimmick action for this item, marks the slot as used,
                    // and sends ItemUpAction with the item name to the GameManager. The next press
                    // takes the cancel branch.
                    ItemUpPush[UseItemNum - 1] = true;
                    gameManager.SendMessage("ItemUpAction",SpriteName[UseItemNum - 1]);
                }
                else
                {
                    // ここ間の処理はアイテムをキャンセルする処理を記入
                    /* アイテムボックスを消灯に */
                    UseItemBoxSprite[UseItemNum - 1].SetSprite("item_box_off");

                    /* ONで失敗 OFFで成功 */
                    ItemPush[UseItemNum - 1] = false;
                    ItemUpPush[UseItemNum - 1] = false;
                    // Third press: the slot returns to its idle flags and box sprite, and
                    // BtnManager closes the gimmick.
                    btnManager.GimmicItemClose();
                }
            }
        }
    }

    /* アイテムが使用されたかどうかをチェック */
    /* 引数はアイテム名（デフォルトは何も設定せず） */
    /* ２つ目の引数はボタンの使えないフラグを立てるかどうか デフォルトはON */
    public bool UseItemCheck(string _name = "", bool _nowDisable = true)
    {
        // 引数がなかった場合
        if (_name == string.Empty)
        {
            // A call with no name logs a message and reports false instead of matching an empty
            // slot.
            Debug.Log("アイテム名が設定されてないよ！！！");
            return false;
        }

        // 指定したアイテムが使用されていたらTrue、なかったらFalse
        if (ItemPush[0] && SpriteName[0] == _name ||
            ItemPush[1] && SpriteName[1] == _name ||
            ItemPush[2] && SpriteName[2] == _name ||
            ItemPush[3] && SpriteName[3] == _name)
        {
            // True only when some slot is in the ON state and holds the given name; an item that
            // is held but not pressed gives false.
            return true;
        }

        return false;
    }

    /* アイテムボタンを押した後ボタンを一定時間やめさせる */
    public void EnableItemBoxProtect()
    {
        for (int idx = 0; idx < UseItemObj.Length; idx++)
        {
            // Turning the colliders off blocks presses on all four boxes until
            // DisableItemBoxProtect turns them back on.
            UseItemObj[idx].collider.enabled = false;
        }
    }

    /* アイテムボタンを押した後ボタンを押せるようにする */
    public void DisableItemBoxProtect()
    {
        for (int idx = 0; idx < UseItemObj.Length; idx++)
        {
            UseItemObj[idx].collider.enabled = true;
        }
    }

    /* 指定したアイテムが消灯させる */
    /* 引数はアイテム名 */
    public void UseItemViewDisable(string UseItemName)
    {
        bool FoundEmpty = false;

        // Every slot holding the name is cleared, not just the first. Each one has its renderer,
        // scale, box sprite and flags reset.
        for (int idx = 0; idx < UseItemSprite.Length; idx++)
        {
            // 指定したアイテムを探して見つけたらアイテムを消灯
            if (UseItemName == SpriteName[idx])
            {
                /* スプライト名を初期化 */
                SpriteName[idx] = string.Empty;

                /* スプライトを消灯にする */
                UseItemSprite[idx].gameObject.renderer.enabled = false;

                /* サイズの初期化 */
                UseItemSprite[idx].scale = Vector3.one;

                /* ボックスのスプライトを通販時の状態に */
                UseItemBoxSprite[idx].SetSprite("item_box_off");

                /* フラグを初期化 */
                ItemPush[idx] = false;
                ItemUpPush[idx] = false;
            }

            // ItemEmpty becomes the first slot whose renderer is off after this pass, and a slot
            // cleared in the same iteration counts. If every slot is still shown, ItemEmpty keeps
            // its old value.
            if (!UseItemSprite[idx].renderer.enabled && FoundEmpty == false)
            {
                FoundEmpty = true;
                ItemEmpty = idx;
            }
        }
    }

    /* 現在使われているアイテムボタンの個数を返す関数 */
    int ItemBoxTrueCount()
    {
        // Counts boxes in the ON state; UseItem relies on this for its three-box limit.
        int tCount = 0;
        for (int idx = 0; idx < ItemPush.Length; idx++)
        {
            if (ItemPush[idx])
            {
                tCount++;
            }
        }
        return tCount;
    }

    /* アイテムを拾う */
    /* 引数はアイテムボックスの添字 */
    public void ItemGet(int _messageArgment)
    {
        // A slot counts as full when its name is not empty. With all four full, the pickup is
        // ignored and the scene item is left as it is.
        int trueCount = 0;
        for (int idx = 0; idx < SpriteName.Length; idx++)
        {
            if (SpriteName[idx] != string.Empty)
            {
                trueCount++;
            }
        }

        if (trueCount == ItemMax)
        {
            return;
        }

        /* 拾ったアイテムのオブジェクトを取得 */
        tk2dSprite tSprite = GameObject.Find("Item" + _messageArgment).GetComponent<tk2dSprite>();

        // The scene object is found by the name Item plus the argument. It is passed to
        // MyException.Disable before its sprite definition name is read.
        MyException.Disable(tSprite.gameObject);

        // アイテムの名前を取得
        string tSpriteName = tSprite.GetCurrentSpriteDef().name;

        /* アイテムがONか && OFFで再びｘを押していた場合 */
        if (!UseItemSprite[ItemEmpty].renderer.enabled && ItemEmpty < UseItemSprite.Length)
        {
            // 拾ったアイテムのスプライトを代入して
            UseItemSprite[ItemEmpty].spriteId = tSprite.spriteId;

            // アイテムの名前を　スプライトの名前の配列に入れて
            SpriteName[ItemEmpty] = tSpriteName;

            // それを描画して
            UseItemSprite[ItemEmpty].gameObject.renderer.enabled = true;

            // アイテムサイズを初期化して
            UseItemSprite[ItemEmpty].scale = Vector3.one;

            // アイテムサイズを最大の長さ以下にする
            Vector3 tScale = UseItemSprite[ItemEmpty].GetUntrimmedBounds().size;

            // The scale was reset to one first, so these bounds are the sprite's own size. The
            // longer side is then scaled to 86 units: bounds of 120 by 60 give 86/120 ≈ 0.717 and
            // a drawn size of about 86 by 43.
            float tMax = Mathf.Max(tScale.x, tScale.y);

            // MAXが120くらいだから86にしたらだいたい64くらいになる
            float tProp = 86.0f / tMax;

            UseItemSprite[ItemEmpty].scale = new Vector3(tProp, tProp, 1);

            UseItemBoxSprite[ItemEmpty].SetSprite("item_box_off");
        }
        else
        {
            // When ItemEmpty points at a slot that is already shown, the first slot with an empty
            // name is used instead, and the item is scaled to 80 rather than 86.
            if (ItemEmpty < UseItemSprite.Length)
            {
                // アイテムを入れる場所をチェックするフラグ
                bool IsFull = true;

                for (int idx = 0; idx < SpriteName.Length; idx++)
                {
                    if (SpriteName[idx] == string.Empty)
                    {
                        ItemEmpty = idx;
                        IsFull = false;
                        break;
                    }
                }

                // 要はアイテムが満タンならここで終了（バグりやすいとこ）
                if (IsFull)
                {
                    return;
                }

                Debug.Log("ItemGet");

                // アイテムを入れる場所が見つかったので拾ったアイテムのスプライトを代入して
                UseItemSprite[ItemEmpty].spriteId = tSprite.spriteId;

                // アイテムの名前を　スプライトの名前の配列に入れて
                SpriteName[ItemEmpty] = tSpriteName;

                // それを描画して
                UseItemSprite[ItemEmpty].gameObject.renderer.enabled = true;

                // アイテムサイズを初期化して
                UseItemSprite[ItemEmpty].scale = Vector3.one;

                // アイテムサイズを最大の長さ以下にする
                Vector3 tScale = UseItemSprite[ItemEmpty].GetUntrimmedBounds().size;

                float tMax = Mathf.Max(tScale.x, tScale.y);

                // For example, bounds of 100 by 40 give 0.8 and a drawn size of 80 by 32.
                float tProp = 80 / tMax; // <= 80に

                UseItemSprite[ItemEmpty].scale = new Vector3(tProp, tProp, 1);

                UseItemBoxSprite[ItemEmpty].SetSprite("item_box_off");
            }
        }

        /* ラスト処理（次のアイテムが入る場所をチェックして終わり） */
        ItemEmpty = 0;
        // ItemEmpty is reset to the number of slots now showing an item, so slots 0 and 1 shown
        // gives 2. The next pickup tries that index first.
        for (int idx = 0; idx < UseItemSprite.Length; idx++)
        {
            if (UseItemSprite[idx].renderer.enabled)
            {
                ItemEmpty++;
            }
        }
    }

    /* アイテムを拾う2（ギミックの中に使用するためのアイテム１と同じく拾う処理） */
    /* 引数はアイテムボックスの添字 */
    public void ItemGet2(int MessageArgment)
    {
        // Runs the same pickup as ItemGet but also flashes the box that was filled.
        int TrueCount = 0;
        for (int LoopCount = 0; LoopCount < SpriteName.Length; ++LoopCount)
        {
            if (SpriteName[LoopCount] != string.Empty)
            {
                TrueCount++;
            }
        }

        if (TrueCount == ItemMax)
        {
            return;
        }
        tk2dSprite ItemSprite = GameObject.Find("Item" + MessageArgment).GetComponent<tk2dSprite>();
        MyException.Disable(ItemSprite.gameObject);
        string tSpriteName = ItemSprite.GetCurrentSpriteDef().name;

        // The coroutine runs only up to its first wait here, so it reads ItemGetIndex after this
        // method has set it below.
        StartCoroutine("ItemGetEffect");

        if (UseItemSprite[ItemEmpty].renderer.enabled == false && ItemEmpty < UseItemSprite.Length)
        {
            UseItemSprite[ItemEmpty].spriteId = ItemSprite.spriteId;
            SpriteName[ItemEmpty] = tSpriteName;
            UseItemSprite[ItemEmpty].gameObject.renderer.enabled = true;
            UseItemSprite[ItemEmpty].scale = Vector3.one;
            Vector3 ItemScale = UseItemSprite[ItemEmpty].GetUntrimmedBounds().size;
            float MAX = Mathf.Max(ItemScale.x, ItemScale.y);
            float Prop = 86 / MAX;
            UseItemSprite[ItemEmpty].scale = new Vector3(Prop, Prop, 1);

            UseItemBoxSprite[ItemEmpty].SetSprite("item_box_off");
        }
        else
        {
            if (ItemEmpty < UseItemSprite.Length)
            {
                bool IsFull = true;
                for (int idx = 0; idx < SpriteName.Length; idx++)
                {
                    if (SpriteName[idx] == string.Empty)
                    {
                        ItemEmpty = idx;
                        IsFull = false;
                        break;
                    }
                }
                if (IsFull)
                {
                    return;
                }

                Debug.Log("ItemGet");
              
                UseItemSprite[ItemEmpty].spriteId = ItemSprite.spriteId;
                SpriteName[ItemEmpty] = tSpriteName;
                UseItemSprite[ItemEmpty].gameObject.renderer.enabled = true;
                UseItemSprite[ItemEmpty].scale = Vector3.one;
                Vector3 ItemScale = UseItemSprite[ItemEmpty].GetUntrimmedBounds().size;
                float MAX = Mathf.Max(ItemScale.x, ItemScale.y);
                float Prop = 80 / MAX;
                UseItemSprite[ItemEmpty].scale = new Vector3(Prop, Prop, 1);

                UseItemBoxSprite[ItemEmpty].SetSprite("item_box_off");
            }
        }
        // Saved before ItemEmpty is recomputed, so ItemGetEffect flashes the slot that was just
        // filled.
        ItemGetIndex = ItemEmpty;
        ItemEmpty = 0;
        for (int idx = 0; idx < UseItemSprite.Length; ++idx)
        {
            if (UseItemSprite[idx].renderer.enabled == true)
            {
                ItemEmpty++;
            }
        }
    }

    /* アイテムボックスを光らせる */
    IEnumerator ItemGetEffect()
    {
        // The box shows item_box_on at 105% scale for 0.3 s, then returns to the off sprite at
        // normal scale.
        yield return new WaitForSeconds(0.1f);
        UseItemBoxSprite[ItemGetIndex].SetSprite("item_box_on");

        UseItemBoxSprite[ItemGetIndex].transform.localScale = new Vector3(1.05f, 1.05f, 1);
        yield return new WaitForSeconds(0.3f);
        UseItemBoxSprite[ItemGetIndex].SetSprite("item_box_off");

        UseItemBoxSprite[ItemGetIndex].transform.localScale = new Vector3(1.00f, 1.00f, 1);
    }
}
