/*
 * Fills serifManager.Serif with the dialogue and examine text for the scene that is loaded, keyed
 * by short Japanese labels. Start works out a stage number from the scene name. It writes the
 * entries shared by all stages, then calls SerifSetter, which writes the set for that one stage.
 * Because the stage set is written second, a stage can change a shared line by assigning the same
 * key again. The class only writes into Serif and never reads from it.
 */
using UnityEngine;

/// <summary>
/// Only Unity's Start callback drives this component. Every other method is private and runs once
/// per scene load, in the order Start calls them.
/// </summary>
public class SerifDictionary : MonoBehaviour {

	/// <summary>
	/// This is a public MonoBehaviour field, so Unity can fill it from the Inspector. Every write
	/// in this class goes through it. If it is left empty, CommonSerif fails on its first
	/// assignment and no text is set.
	/// </summary>
	public SerifManager serifManager;
	/// <summary>
	/// Start sets this stage number from the scene name. SerifSetter uses it only to choose one
	/// stage method.
	/// </summary>
	private int nowStage;

	/// <summary>
	/// The text exists only after this Start has run. Another component that reads Serif in its own
	/// Start may run before or after this one, unless the script execution order is fixed.
	/// </summary>
	void Start(){
		// Skips the first two characters of the scene name and parses the rest as an int. For
		// example, a name whose characters from index 2 on are "12" gives stage 12. A name shorter
		// than two characters makes Substring throw, and a remainder that is not all digits makes
		// int.Parse throw. In both cases neither method below runs.
		nowStage = int.Parse(Application.loadedLevelName.Substring (2));
		// The shared lines must be written first, so that the stage method can replace any of
		// them.
		CommonSerif ();
		// Runs second so that stage-specific values end up under keys the shared set also uses.
		SerifSetter ();
	}

	/// <summary>
	/// Maps nowStage to exactly one stage method, from 1 to 25. Any other value matches no branch
	/// and adds nothing, which leaves only the shared entries from CommonSerif.
	/// </summary>
	private void SerifSetter(){
		if (nowStage == 1) {
			St1Serif ();
		} else if (nowStage == 2) {
			St2Serif ();
		} else if (nowStage == 3) {
			St3Serif ();
		} else if (nowStage == 4) {
			St4Serif ();
		} else if (nowStage == 5) {
			St5Serif ();
		} else if (nowStage == 6) {
			St6Serif ();
		} else if (nowStage == 7) {
			St7Serif ();
		} else if (nowStage == 8) {
			St8Serif ();
		} else if (nowStage == 9) {
			St9Serif ();
		} else if (nowStage == 10) {
			St10Serif ();
		} else if (nowStage == 11) {
			St11Serif ();
		} else if (nowStage == 12) {
			St12Serif ();
		} else if (nowStage == 13) {
			St13Serif ();
		} else if (nowStage == 14) {
			St14Serif ();
		} else if (nowStage == 15) {
			St15Serif ();
		} else if (nowStage == 16) {
			St16Serif ();
		} else if (nowStage == 17) {
			St17Serif ();
		} else if (nowStage == 18) {
			St18Serif ();
		} else if (nowStage == 19) {
			St19Serif ();
		} else if (nowStage == 20) {
			St20Serif ();
		} else if (nowStage == 21) {
			St21Serif ();
		} else if (nowStage == 22) {
			St22Serif ();
		} else if (nowStage == 23) {
			St23Serif ();
		} else if (nowStage == 24) {
			St24Serif ();
		} else if (nowStage == 25) {
			St25Serif ();
		}
	}

	/// <summary>
	/// Sets the labels for objects and characters that can appear in many stages. Because it runs
	/// before the stage method, these values act as defaults that a stage can replace.
	/// </summary>
	private void CommonSerif(){
		serifManager.Serif ["次はどこ？"] = "次はどこかしら？";
		serifManager.Serif ["古い時計"] = "古い時計だわ";
		serifManager.Serif ["壁棚"] = "壁棚ね";
		serifManager.Serif ["茶色棚"] = "何か無いかしら";
		serifManager.Serif ["ロウソク"] = "ロウソクね";
		serifManager.Serif ["箱"] = "箱があるわ";
		serifManager.Serif ["本"] = "本があるわ";
		serifManager.Serif ["郵便箱"] = "郵便箱ね";
		serifManager.Serif ["花畑"] = "お花畑だわ";
		serifManager.Serif ["蜘蛛の巣"] = "蜘蛛の巣があるわ";
		serifManager.Serif ["鳥の巣"] = "鳥の巣箱があるわ";
		serifManager.Serif ["木の穴"] = "大きい穴ね。中は暗いわ";
		serifManager.Serif ["模様が見える"] = "模様が見えるわね";
		serifManager.Serif ["緑の箱"] = "何の箱かしら";
		serifManager.Serif ["天秤"] = "天秤だわ";
		serifManager.Serif ["水道"] = "水道があるわね";
		serifManager.Serif ["ケーキ箱"] = "ケーキの箱ね";
		serifManager.Serif ["ティーポット"] = "ティーポットだわ";
		serifManager.Serif ["下の引出し"] = "変な所に引出しがあるわね";
		serifManager.Serif ["24個カップ"] = "たくさんのカップね";
		serifManager.Serif ["看板"] = "看板があるわ";
		serifManager.Serif ["薔薇園"] = "この薔薇、ペンキで塗られているわ";
		serifManager.Serif ["トランプ兵"] = "兵隊さんだわ";
		serifManager.Serif ["ステンドグラス"] = "きれいなステンドグラスね";
		// The \n inside the literal splits this line into two lines of text wherever it is shown.
		serifManager.Serif ["グラス下扉"] = "扉があるわ\nでも今は行く必要はなさそうね";
		serifManager.Serif ["女王"] = "色を盗んだ白ウサギは死刑だ！！";
		serifManager.Serif ["歪み棚"] = "棚が歪んでいるわ";
		serifManager.Serif ["歪み扉"] = "扉が歪んでいるわ";
		serifManager.Serif ["回路図"] = "時計の中かしら？";
		serifManager.Serif ["虹うさぎ"] = "うぐぐぐ・・・、痛い、痛いよぉ！";
		serifManager.Serif ["ドアノブSerif0"] = "これじゃあ開くこともできやしない";
		serifManager.Serif ["ドアノブSerif1"] = "助かったよアリス。\nありがとよ。";
		// The two literals joined with + form one value, and the \n ends the first line. The
		// numbered keys for each character, such as 芋虫Serif0 to 芋虫Serif2, hold separate
		// consecutive lines.
		serifManager.Serif ["芋虫Serif0"] = "タバコの煙みたいに白黒に\n" + "なってしまったわい";
		serifManager.Serif ["芋虫Serif1"] = "助かったわい。ありがとうよ。";
		serifManager.Serif ["芋虫Serif2"] = "お礼に私の宝物をあげよう。";
		serifManager.Serif ["猫Serif0"] = "さっき白ウサギのやつが走って\n" + "行ったと思ったら";
		serifManager.Serif ["猫Serif1"] = "このありさまだニャン。";
		serifManager.Serif ["猫Serif2"] = "まったく自慢の毛色も台無しだニャン。";
		serifManager.Serif ["猫Serif3"] = "助かったニャン。\n" + "感謝するニャン。";
		serifManager.Serif ["ダムディSerif0"] = "はやく、はやく！\n" + "ねぇ、まだ？";
		serifManager.Serif ["ダムディSerif1"] = "色を戻してくれてありがとな\n" + "白ウサギのやろ、許さないぞ";
		serifManager.Serif ["ダムディSerif2"] = "ダムディSerif2";
		serifManager.Serif ["三月兎Serif0"] = "最悪だ。これじゃあまるで\n" + "白ウサギみたいに色なしだよ";
		serifManager.Serif ["三月兎Serif1"] = "助かったぜ。ありがとさん。\n" + "しかし白ウサギのやつ・・、おぼえてろよ";
		serifManager.Serif ["三月兎Serif2"] = "三月兎Serif2";
		serifManager.Serif ["帽子屋Serif0"] = "色をなくしてみるのもまた一興。お嬢さんの\n" + "美しさもより一層きわ立って見えるね。";
		serifManager.Serif ["帽子屋Serif1"] = "やぁ、お嬢さん。\n" + "相変わらず美しいね。";
		serifManager.Serif ["帽子屋Serif2"] = "帽子屋Serif2";
		serifManager.Serif ["トランプ兵Serif0"] = "白ウサギめ、自分に色がないからといって、\n" + "我々にこんなイタズラをするとは！";
		serifManager.Serif ["トランプ兵Serif1"] = "助かったよ。ありがとう";
	}

	/// <summary>
	/// Stage 1 adds an opening conversation as 開始Serif0 to 開始Serif7 and a closing pair as クリアSerif0
	/// and クリアSerif1, along with labels for its key puzzle.
	/// </summary>
	private void St1Serif(){
		serifManager.Serif ["開始Serif0"] = "ここはどこかしら？";
		serifManager.Serif ["開始Serif1"] = "おーい、助けてくれー！";
		serifManager.Serif ["開始Serif2"] = "まぁドアがしゃべっているわ！";
		serifManager.Serif ["開始Serif3"] = "私はアリス、あなたどうなさったの？";
		serifManager.Serif ["開始Serif4"] = "体が白黒になっちゃって、動けないんだよ。";
		serifManager.Serif ["開始Serif5"] = "白うさぎのやつが部屋中の色を\n" + "奪って隠しちゃったんだ。";
		serifManager.Serif ["開始Serif6"] = "悪いがアリス、色の隠し場所を探し出して、私とこの部屋の色を取り戻してくれないか？";
		serifManager.Serif ["開始Serif7"] = "まぁそれは大変！\n" + "色を取り戻せばいいのね！";
		// Stage 1 and stage 24 are the only stages that set クリアSerif keys. Only one stage method
		// runs per scene, so the two sets never mix.
		serifManager.Serif ["クリアSerif0"] = "中に閉じ込められていた虹を\n" + "外に出してあげると、色が戻るみたいね？";
		serifManager.Serif ["クリアSerif1"] = "他の場所も探してみましょう";
		serifManager.Serif ["光る本"] = "本が光ってるわ・・・！";
		serifManager.Serif ["落ちてない鍵"] = "高くて取れないわ。\n" + "揺らして落とせないかしら";
		serifManager.Serif ["鍵Get"] = "何かの鍵ね";
		// The key 鍵 is also set by stages 22 and 23 with different text. Only the running stage's
		// value is present in a given scene.
		serifManager.Serif ["鍵"] = "何の鍵かしら？";
	}

	/// <summary>
	/// Stage 2 adds only three keys and sets no 開始Serif lines. Any 開始Serif key looked up in this
	/// stage has no entry from this class.
	/// </summary>
	private void St2Serif(){
		serifManager.Serif ["Getの意味とは"] = "どういう意味かしら？";
		serifManager.Serif ["光る壁戸棚"] = "壁棚が光っているわ！";
		serifManager.Serif ["色が戻った"] = "色が戻ったわ！";
	}

	/// <summary>
	/// Stage 3 reuses the key 開始Serif0 with its own text. This works because the stage 1 values are
	/// never written in the same scene.
	/// </summary>
	private void St3Serif(){
		serifManager.Serif ["開始Serif0"] = "こちら側の色は全て戻ったみたいね";
		serifManager.Serif ["開始Serif1"] = "次は反対側かしら";
		serifManager.Serif ["光る時計"] = "時計が光ってるわ！";
		serifManager.Serif ["長針Get"] = "長い針を見つけたわ";
		serifManager.Serif ["短針Get"] = "短い針を見つけたわ";
		serifManager.Serif ["ItemUp長針"] = "長い針ね";
		serifManager.Serif ["ItemUp短針"] = "短い針ね";
		serifManager.Serif ["色が戻った"] = "色が戻ったわ！";
	}

	/// <summary>
	/// Stage 4 sets only 開始Serif0 for its opening, so 開始Serif1 is not written here.
	/// </summary>
	private void St4Serif(){
		serifManager.Serif ["開始Serif0"] = "お部屋の色は戻ったけれど、\n" + "まだ白黒のままの物もあるわ";
		serifManager.Serif ["光るロウソク"] = "ロウソクが光ってるわ！";
		serifManager.Serif ["何の模様"] = "何かの模様・・・かしら？";
		serifManager.Serif ["引出しが開いた"] = "引出しが開いたわ！";
		serifManager.Serif ["Itemマッチ"] = "マッチだわ";
		serifManager.Serif ["色が戻った"] = "色が戻ったわ！";
	}

	/// <summary>
	/// Stage 5 has the same layout as the stages before it: opening lines, a label for the glowing
	/// object, puzzle hints, and the 色が戻った message.
	/// </summary>
	private void St5Serif(){
		serifManager.Serif ["開始Serif0"] = "ドアノブさんの色が\n" + "まだ戻っていないわね";
		serifManager.Serif ["開始Serif1"] = "調べてみましょう";
		serifManager.Serif ["光る箱"] = "箱が光ってるわ！";
		serifManager.Serif ["何か出てる"] = "壁から何か出てるわ";
		serifManager.Serif ["ボタン？"] = "何かのボタンかしら？";
		serifManager.Serif ["箱が開いた"] = "箱が開いたわ！";
		serifManager.Serif ["色が戻った"] = "色が戻ったわ！";
	}

	/// <summary>
	/// Stage 6 adds four mushroom labels that differ only in pattern, plus a 間違えた line shown for a
	/// wrong choice.
	/// </summary>
	private void St6Serif(){
		serifManager.Serif ["開始Serif0"] = "白黒の森だわ！";
		serifManager.Serif ["開始Serif1"] = "大変！\n" + "ここも色が盗まれちゃったみたいね";
		serifManager.Serif ["光る箱"] = "箱が光ってるわ！";
		serifManager.Serif ["間違えた"] = "違うみたいね・・・";
		serifManager.Serif ["箱が開いた"] = "箱が開いたわ！";
		serifManager.Serif ["色が戻った"] = "ドアの色が戻ったわ！";
		serifManager.Serif ["三角きのこ"] = "三角模様のきのこね";
		serifManager.Serif ["丸きのこ"] = "丸い模様のきのこね";
		serifManager.Serif ["ラインきのこ"] = "しま模様のきのこね";
		serifManager.Serif ["ジグザグきのこ"] = "ジグザグ模様のきのこね";
		serifManager.Serif ["色が戻った"] = "森に色が戻ったわ！";
	}

	/// <summary>
	/// Stage 7 adds labels for a dark hole that needs a light source and for the pattern revealed
	/// once it is lit.
	/// </summary>
	private void St7Serif(){
		serifManager.Serif ["開始Serif0"] = "スタートセリフ(仮)0";
		serifManager.Serif ["開始Serif1"] = "スタートセリフ(仮)1";
		serifManager.Serif ["下に何か見える"] = "土の下に何か見えるわね";
		serifManager.Serif ["光る穴"] = "ここから光が出てるわ！";
		serifManager.Serif ["明かりに使える"] = "これなら暗いところを照らせそうね";
		serifManager.Serif ["暗くて見えない"] = "暗いわね・・・。中が見えないわ\n" + "何か照らすものは無いかしら";
		// This key is already set in CommonSerif as "模様が見えるわね". Writing it here after the shared
		// set makes stage 7 show "何かの模様が見えるわね・・・" instead.
		serifManager.Serif ["模様が見える"] = "何かの模様が見えるわね・・・";
		serifManager.Serif ["正解"] = "正解のようね！！";
		serifManager.Serif ["色が戻った"] = "蜘蛛の巣と猫さんの色が戻ったわ！";
	}

	/// <summary>
	/// Stage 8 adds conversation lines for the cat, a memo and bottle label, and the message for
	/// the spider returning the rainbow.
	/// </summary>
	private void St8Serif(){
		serifManager.Serif ["開始Serif0"] = "スタートセリフ(仮)0";
		serifManager.Serif ["開始Serif1"] = "スタートセリフ(仮)1";
		// This replaces the shared 猫Serif0 line from CommonSerif for stage 8 only. The shared
		// 猫Serif1 to 猫Serif3 keep their common values.
		serifManager.Serif ["猫Serif0"] = "猫Serif(仮)0";
		serifManager.Serif ["猫会話0"] = "猫会話(仮)0";
		serifManager.Serif ["猫会話1"] = "猫会話(仮)1";
		serifManager.Serif ["猫から貰う"] = "これをあげるニャン";
		serifManager.Serif ["なんのメモ？"] = "何のメモかしら？";
		serifManager.Serif ["答えは何？"] = "なにかしら？";
		serifManager.Serif ["ビン"] = "ビンだわ";
		serifManager.Serif ["光る蜘蛛の巣"] = "蜘蛛の巣が虹色に光っているわ！";
		serifManager.Serif ["正解"] = "正解のようね！！";
		serifManager.Serif ["蜘蛛帰る"] = "クモさんが糸の中の虹を出してくれたわ！";
		serifManager.Serif ["色が戻った"] = "森のこちら側も色が戻ったわ！";
	}

	/// <summary>
	/// Stage 9 adds a flower-counting hint and the glowing mailbox label. It reuses the memo and
	/// answer prompts from stage 8.
	/// </summary>
	private void St9Serif(){
		serifManager.Serif ["開始Serif0"] = "スタートセリフ(仮)0";
		serifManager.Serif ["開始Serif1"] = "スタートセリフ(仮)1";
		serifManager.Serif ["なんのメモ？"] = "何のメモかしら？";
		serifManager.Serif ["答えは何？"] = "なにかしら？";
		serifManager.Serif ["花数え"] = "たくさんのお花が咲いてるわね\n数えてみましょう";
		serifManager.Serif ["光る郵便箱"] = "郵便箱が光っているわ！";
		serifManager.Serif ["正解"] = "正解のようね！！";
		serifManager.Serif ["色が戻った"] = "色が戻ったわ！";
	}

	/// <summary>
	/// Stage 10 is the smallest answer stage: an answer prompt, the glowing bird's nest, 正解, and
	/// the return message.
	/// </summary>
	private void St10Serif(){
		serifManager.Serif ["開始Serif0"] = "スタートセリフ(仮)0";
		serifManager.Serif ["開始Serif1"] = "スタートセリフ(仮)1";
		serifManager.Serif ["答えは何？"] = "なにかしら？";
		serifManager.Serif ["光る鳥の巣"] = "鳥の巣が光っているわ！";
		serifManager.Serif ["正解"] = "正解のようね！！";
		serifManager.Serif ["色が戻った"] = "色が戻ったわ！";
	}

	/// <summary>
	/// Stage 11 opens with a seven-line tea-party exchange. It has two labels for the glowing
	/// drawer, one for before its handle is fitted and one for after.
	/// </summary>
	private void St11Serif(){
		serifManager.Serif ["開始Serif0"] = "ここはお茶会の途中だったのかしら？";
		// The opening keys of this stage carry lines from several speakers. The key only gives
		// their order, and which character speaks each line is decided outside this class.
		serifManager.Serif ["開始Serif1"] = "ええ。そちらのお嬢さん、\n" + "私たちとお茶でもいかがです？";
		serifManager.Serif ["開始Serif2"] = "女王様からいただいた\n" + "最高級なお茶だからね。";
		serifManager.Serif ["開始Serif3"] = "めったに飲めないものなんだぞ";
		serifManager.Serif ["開始Serif4"] = "色が盗まれて、味もにおいも無いけどね！！";
		serifManager.Serif ["開始Serif5"] = "飲みたくたって飲めやしない！";
		serifManager.Serif ["開始Serif6"] = "お誘いありがとう、皆がお茶会を\n" + "続けられるように色を探してみるわ";
		serifManager.Serif ["パイプ"] = "パイプね。何かに使えないかしら";
		serifManager.Serif ["光る引出し取手無"] = "引出しが光っているわ！\n" + "・・・でも取手が無くて開けられないわ";
		serifManager.Serif ["光る引出し取手有"] = "引出しが開けられるようになったわ！";
		serifManager.Serif ["ピッタリ"] = "ピッタリはまったわ！！";
		serifManager.Serif ["色が戻った"] = "色が戻ったわ！";
	}

	/// <summary>
	/// Stage 12 reuses the パイプ label from stage 11 with identical text, so the pipe reads the same
	/// in both scenes.
	/// </summary>
	private void St12Serif(){
		serifManager.Serif ["開始Serif0"] = "スタートセリフ(仮)0";
		serifManager.Serif ["開始Serif1"] = "スタートセリフ(仮)1";
		serifManager.Serif ["パイプ"] = "パイプね。何かに使えないかしら";
		serifManager.Serif ["ヒント皿"] = "どういう意味かしら？";
		serifManager.Serif ["向きがバラバラ"] = "それにしても、カップの向きがバラバラね";
		serifManager.Serif ["光るティーポット"] = "ティーポットが光っているわ！";
		serifManager.Serif ["正解"] = "正解のようね！！";
		serifManager.Serif ["色が戻った"] = "色が戻ったわ！";
	}

	/// <summary>
	/// Stage 13 adds labels for two jars and for the balance's three outcomes: too heavy, too light
	/// and balanced.
	/// </summary>
	private void St13Serif(){
		serifManager.Serif ["開始Serif0"] = "スタートセリフ(仮)0";
		serifManager.Serif ["開始Serif1"] = "スタートセリフ(仮)1";
		serifManager.Serif ["コップ400Get"] = "小さな瓶ね\n" + "「4」と書かれているわ";
		serifManager.Serif ["コップ700Get"] = "大きな瓶ね\n" + "「7」と書かれているわ";
		// 重すぎ and 軽すぎ give separate feedback for an overfull and an underfull balance. バランスがとれた is
		// the line for a match.
		serifManager.Serif ["重すぎ"] = "吊り合わないわ・・・\n" + "量が多いみたいね";
		serifManager.Serif ["軽すぎ"] = "吊り合わないわ・・・\n" + "量が少ないみたいね";
		serifManager.Serif ["光る天秤"] = "天秤が光っているわ！";
		serifManager.Serif ["バランスがとれた"] = "吊り合ったみたいね";
		serifManager.Serif ["色が戻った"] = "色が戻ったわ！";
	}

	/// <summary>
	/// Stage 14 adds the hat maker's four-line handover, labels for the hourglass and the feather,
	/// and a memo.
	/// </summary>
	private void St14Serif(){
		serifManager.Serif ["開始Serif0"] = "スタートセリフ(仮)0";
		serifManager.Serif ["開始Serif1"] = "スタートセリフ(仮)1";
		serifManager.Serif ["帽子屋会話0"] = "お嬢さんがこんなにも頑張って\n" + "くれているのだ";
		serifManager.Serif ["帽子屋会話1"] = "私も力にならねばなりますまい";
		serifManager.Serif ["帽子屋会話2"] = "お嬢さん、これと・・・";
		serifManager.Serif ["帽子屋会話3"] = "これを持って行きなさい\n" + "きっと役にたつだろう";
		serifManager.Serif ["光る砂時計"] = "砂時計が光っているわ！";
		serifManager.Serif ["小さな穴がある"] = "小さな穴が開いているわね\n" + "何か付けられるのかしら";
		serifManager.Serif ["羽が刺さってる"] = "羽が差し込まれているわね";
		serifManager.Serif ["羽"] = "羽ペンね。何かに使えるかしら？";
		serifManager.Serif ["メモ"] = "何かのメモかしら？";
		serifManager.Serif ["正解"] = "正解のようね！！";
		serifManager.Serif ["不正解"] = "違うみたいね・・・";
		serifManager.Serif ["色が戻った"] = "色が戻ったわ！";
	}

	/// <summary>
	/// Stage 15 adds the dormouse's five-line exchange, which goes from Zzz at the start to Zzz at
	/// the end, plus labels for the glass ball and the tea puzzle.
	/// </summary>
	private void St15Serif(){
		serifManager.Serif ["開始Serif0"] = "スタートセリフ(仮)0";
		serifManager.Serif ["開始Serif1"] = "スタートセリフ(仮)1";
		serifManager.Serif ["眠り鼠会話0"] = "Zzz・・・・・・";
		serifManager.Serif ["眠り鼠会話1"] = "・・・・・ジュ〜〜・・・？";
		serifManager.Serif ["眠り鼠会話2"] = "・・あんさんが色を取り戻して\n" + "くれたんジュ？・・";
		serifManager.Serif ["眠り鼠会話3"] = "ならこいばやるジュ・・・";
		serifManager.Serif ["眠り鼠会話4"] = "あとは頑張ってくれジュ、\n" + "おいらは寝る・・ジュ・・・Zzz";
		serifManager.Serif ["光るケーキ箱"] = "ケーキの箱が光っているわ！";
		serifManager.Serif ["ガラス玉"] = "何か書かれているガラス玉ね";
		serifManager.Serif ["数字が見えた"] = "数字が見えたわ！";
		serifManager.Serif ["薔薇茶"] = "きれいな色のお茶ね";
		serifManager.Serif ["正解"] = "正解のようね！！";
		serifManager.Serif ["不正解"] = "違うみたいね・・・";
		serifManager.Serif ["色が戻った"] = "色が戻ったわ！";
	}

	/// <summary>
	/// Stage 16 opens with a nine-line scene in the rose garden. Some of its lines are in
	/// parentheses, which marks them as the speaker's unspoken thoughts.
	/// </summary>
	private void St16Serif(){
		serifManager.Serif ["開始Serif0"] = "困った困った";
		serifManager.Serif ["開始Serif1"] = "大丈夫？\n" + "色が盗まれてしまったのよね？";
		serifManager.Serif ["開始Serif2"] = "そうなんだ、女王様の命でせっかく白バラを綺麗な赤に塗っていたところだったのに、";
		serifManager.Serif ["開始Serif3"] = "これじゃあ煤けたバラだよ。";
		serifManager.Serif ["開始Serif4"] = "早くどうにかしないと\n" + "女王様に死刑にされちゃうよー";
		serifManager.Serif ["開始Serif5"] = "（こんな時まで\n" + "そんな心配してるなんて・・・)";
		serifManager.Serif ["開始Serif6"] = "(それにわざわざ塗らなくたって、\n" + "そのままの白バラで素敵だと思うけれど）";
		serifManager.Serif ["開始Serif7"] = "分かったわ、私が代わりに\n" + "盗まれた色を探すわ！";
		serifManager.Serif ["開始Serif8"] = "ありがとう！これで助かるよー！」";
		serifManager.Serif ["光る薔薇園"] = "薔薇が光っているわ！";
		serifManager.Serif ["ペンキGet"] = "ペンキだわ。何かに使えるかしら？";
		serifManager.Serif ["フタを外した"] = "ペンキのフタを外したわ";
		serifManager.Serif ["どういう意味？"] = "どういう意味かしら？";
		serifManager.Serif ["正解"] = "正解のようね！！";
		serifManager.Serif ["不正解"] = "違うみたいね・・・";
		serifManager.Serif ["色が戻った"] = "色が戻ったわ！";
	}

	/// <summary>
	/// Stage 17 has two stages for the mailbox roof: the roof taken off, then the broken board with
	/// holes. Each has a matching label for when it is placed on the signboard.
	/// </summary>
	private void St17Serif(){
		serifManager.Serif ["開始Serif0"] = "スタートセリフ(仮)0";
		serifManager.Serif ["開始Serif1"] = "スタートセリフ(仮)1";
		serifManager.Serif ["光るステンドグラス"] = "ステンドグラスが光っているわ！";
		serifManager.Serif ["ポストの屋根Get"] = "ポストの屋根が取れてしまったわ・・・\n" + "せっかくだし、何か使えないかしら？";
		serifManager.Serif ["穴あき板"] = "さらに壊れてしまったわ・・・・\n" + "ボロボロだけど、何かに使えないかしら？";
		serifManager.Serif ["看板に屋根有り"] = "ポストの屋根が置かれているわね";
		serifManager.Serif ["看板に穴あき板有り"] = "壊れたポストの屋根が置かれているわね";
		serifManager.Serif ["正解"] = "正解のようね！！";
		serifManager.Serif ["不正解"] = "違うみたいね・・・";
		serifManager.Serif ["色が戻った"] = "色が戻ったわ！";
	}

	/// <summary>
	/// Stage 18 sets only the opening pair, the crown label, and the correct, wrong and return
	/// lines.
	/// </summary>
	private void St18Serif(){
		serifManager.Serif ["開始Serif0"] = "スタートセリフ(仮)0";
		serifManager.Serif ["開始Serif1"] = "スタートセリフ(仮)1";
		serifManager.Serif ["光る王冠"] = "王冠が光っているわ！";
		serifManager.Serif ["正解"] = "正解のようね！！";
		serifManager.Serif ["不正解"] = "違うみたいね・・・";
		serifManager.Serif ["色が戻った"] = "色が戻ったわ！";
	}

	/// <summary>
	/// Stage 19 adds a glowing-box label and a memo line. The memo wording is the same as in stage
	/// 20.
	/// </summary>
	private void St19Serif(){
		serifManager.Serif ["開始Serif0"] = "スタートセリフ(仮)0";
		serifManager.Serif ["開始Serif1"] = "スタートセリフ(仮)1";
		serifManager.Serif ["光る箱"] = "箱が光っているわ！";
		serifManager.Serif ["メモ"] = "何かのメモのようね";
		serifManager.Serif ["正解"] = "正解のようね！！";
		serifManager.Serif ["色が戻った"] = "色が戻ったわ！";
	}

	/// <summary>
	/// Stage 20 adds two card-soldier hint lines that describe the painting order and the bow that
	/// solves the puzzle.
	/// </summary>
	private void St20Serif(){
		serifManager.Serif ["開始Serif0"] = "スタートセリフ(仮)0";
		serifManager.Serif ["開始Serif1"] = "スタートセリフ(仮)1";
		serifManager.Serif ["光る隠し庫"] = "光っているわ！";
		serifManager.Serif ["メモ"] = "何かのメモのようね";
		serifManager.Serif ["トランプ兵ヒント0"] = "大きい物から先に塗るか";
		serifManager.Serif ["トランプ兵ヒント1"] = "お辞儀して全て重なったら正解だ";
		serifManager.Serif ["正解"] = "正解のようね！！";
		serifManager.Serif ["色が戻った"] = "色が戻ったわ！";
	}

	/// <summary>
	/// Stage 21 sets the opening with the queen, the card soldier's handover, four gem colours, and
	/// item labels for the knife, step stool, apple, flower and pot.
	/// </summary>
	private void St21Serif(){
		serifManager.Serif ["開始Serif0"] = "白ウサギはステンドグラスの\n" + "扉の中に逃げ込んだ";
		serifManager.Serif ["開始Serif1"] = "さぁ早く引きづり出して来い！";
		serifManager.Serif ["開始Serif2"] = "(怒るのは無理もないけれど、\n" + "乱暴な人ね。)";
		serifManager.Serif ["開始Serif3"] = "(白ウサギさんは私が元の世界に\n" + "戻る方法を知ってるかもしれないし・・）";
		serifManager.Serif ["開始Serif4"] = "分かりました。白ウサギさんの\n" + "後を追ってみます";
		serifManager.Serif ["トランプ兵0"] = "やあ、あんたか。\n" + "さっきは世話になったな。";
		serifManager.Serif ["トランプ兵1"] = "そうだ、こいつを渡しておこう";
		serifManager.Serif ["トランプ兵2"] = "もしまた色を奪われたら動けなくなるし、\n" + "その時は頼むよ";
		serifManager.Serif ["光る扉"] = "扉から不気味な光が出ているわ";
		serifManager.Serif ["青い宝石"] = "青い宝石だわ。";
		serifManager.Serif ["紫色宝石"] = "紫色の宝石だわ。";
		serifManager.Serif ["赤色宝石"] = "赤色の宝石だわ。";
		serifManager.Serif ["黄色宝石"] = "黄色の宝石だわ。";
		serifManager.Serif ["ナイフ"] = "ナイフだわ。どこかで使えそうね";
		serifManager.Serif ["踏み台"] = "踏み台だわ。どこかで使えそうね";
		serifManager.Serif ["高くて取れない"] = "高くて取れそうにないわ\n" + "踏み台があればいいんだけど・・・";
		serifManager.Serif ["りんご"] = "美味しそうなりんごね。\n" + "切って食べたいわ";
		serifManager.Serif ["ヒント花"] = "きれいな花ね";
		serifManager.Serif ["ポット"] = "変わったティーポットね\n" + "どこかで見たことがある花柄だわ";
		serifManager.Serif ["正解"] = "正解のようね！！";
		serifManager.Serif ["扉が開いた"] = "扉が開いたわ！！";
		// In this stage the 色が戻った key holds an uneasy remark rather than a colour-restored line.
		// Any code that reads the key gets this text for stage 21.
		serifManager.Serif ["色が戻った"] = "何かしら今の光・・・\n" + "とてもいやな感じ・・・";
	}

	/// <summary>
	/// Stage 22 sets the rabbit scene as its opening, the March hare's three-line gift, and labels
	/// for the door with no knob, its screws and the coin.
	/// </summary>
	private void St22Serif(){
		serifManager.Serif ["開始Serif0"] = "まぁ！なんてところなの！\n" + "色がめちゃくちゃになっているわ。";
		serifManager.Serif ["開始Serif1"] = "白ウサギさんはどこかしら\n" + "・・・";
		serifManager.Serif ["開始Serif2"] = "うぐぐぐ・・・、痛い、\n" + "頭が割れる様に痛いよ！";
		serifManager.Serif ["開始Serif3"] = "大変！\n" + "体が虹色になってしまっているわ！";
		serifManager.Serif ["開始Serif4"] = "国中の色を盗んだバチが\n" + "当たったのかしら？";
		serifManager.Serif ["開始Serif5"] = "早くどうにかしてあげたいけれど、\n" + "どうしたらいいのかしら？";
		serifManager.Serif ["三月兎会話0"] = "アリスじゃないか。\n" + "色を取り戻してくれてありがとよ。";
		serifManager.Serif ["三月兎会話1"] = "そう言えば、お礼をまだしてなかったな";
		serifManager.Serif ["三月兎会話2"] = "こいつをあげよう\n";
		serifManager.Serif ["光る扉"] = "扉から不気味な光が出ているわ";
		serifManager.Serif ["光る棚"] = "棚から不気味な光が出ているわ";
		serifManager.Serif ["トアノブが無い扉"] = "この扉、ドアノブが付いていないわね";
		serifManager.Serif ["ネジ有り"] = "ネジで止められてるわね・・・";
		serifManager.Serif ["数字の意味"] = "なんの数字かしら？";
		serifManager.Serif ["鍵"] = "どこの鍵かしら？";
		serifManager.Serif ["コイン"] = "うさぎさんのマークが入ったコインね\n" + "どこかで使えるかしら？";
		serifManager.Serif ["正解"] = "正解のようね！！";
		serifManager.Serif ["扉が開いた"] = "棚の扉が開いたわ！！";
		// The literal is split across two source lines with +. It is still one value, and the \n
		// places the break between the two sentences.
		serifManager.Serif ["色が戻った"] = "棚の色は元に戻ったけど・・・\n" +
			"また嫌な光が出てきたわね・・・";
	}

	/// <summary>
	/// Stage 23 adds the napkin exchange with ダムディ and labels for the doorknob, the napkin, the
	/// number clue and the key.
	/// </summary>
	private void St23Serif(){
		serifManager.Serif ["開始Serif0"] = "スタートセリフ(仮)0";
		serifManager.Serif ["開始Serif1"] = "スタートセリフ(仮)1";
		serifManager.Serif ["ダムディ会話0"] = "このナプキンあげるよ";
		serifManager.Serif ["ダムディ会話1"] = "僕が使ったものだけどね";
		serifManager.Serif ["ダムディ会話2"] = "新しいナプキンまだー？";
		serifManager.Serif ["光る扉"] = "扉から不気味な光が出ているわ";
		serifManager.Serif ["光るドア"] = "ドアから不気味な光が出ているわ";
		serifManager.Serif ["ドアノブ"] = "なにかに使えるかしら・・・？";
		serifManager.Serif ["ナプキン"] = "ナプキンだわ\n" + "これで汚れを拭き取れるわね";
		serifManager.Serif ["数字の意味"] = "なんの数字かしら？";
		serifManager.Serif ["鍵"] = "どこの鍵かしら？";
		serifManager.Serif ["ピッタリ"] = "ピッタリはまったわ！！";
		serifManager.Serif ["正解"] = "正解のようね！！";
		serifManager.Serif ["扉が開いた"] = "棚の扉が開いたわ！！";
		serifManager.Serif ["色が戻った"] = "ここも・・・。\n" +
			"一体何が起こっているのかしら";
	}

	/// <summary>
	/// Stage 24 sets a closing run as クリアSerif0 to クリアSerif7, which ends with the player finding no
	/// exit, plus labels for the candle and the shadow puzzle.
	/// </summary>
	private void St24Serif(){
		serifManager.Serif ["開始Serif0"] = "うさぎさん、とても苦しそう・・・";
		serifManager.Serif ["開始Serif1"] = "どうすれば助けられるかしら・・・";
		serifManager.Serif ["クリアSerif0"] = "うさぎさん、大丈夫！？";
		serifManager.Serif ["クリアSerif1"] = "ありがとう、お嬢さん・・\n" + "おかげで元に戻れたよ";
		serifManager.Serif ["クリアSerif2"] = "どうして色を盗ったりしたの？";
		serifManager.Serif ["クリアSerif3"] = "・・・・それは・・・・・";
		serifManager.Serif ["クリアSerif4"] = "いえ、それよりも先にここから出ましょう。";
		serifManager.Serif ["クリアSerif5"] = "・・・うん・・・。";
		serifManager.Serif ["クリアSerif6"] = "・・・・えっ？";
		serifManager.Serif ["クリアSerif7"] = "出口がないわ！！！";
		serifManager.Serif ["光る扉"] = "扉から不気味な光が出ているわ";
		serifManager.Serif ["光るドア"] = "ドアから不気味な光が出ているわ";
		serifManager.Serif ["アイテムロウソク"] = "ろうそくだわ。\n" + "照らすことの他にも使えないかしら？";
		serifManager.Serif ["影を作るには？"] = "どうすれば私の影ができるかしら・・・";
		serifManager.Serif ["ヒント"] = "どういう意味かしら？";
		serifManager.Serif ["正解"] = "正解のようね！！";
		serifManager.Serif ["扉が開いた"] = "棚の扉が開いたわ！！";
		serifManager.Serif ["色が戻った"] = "クリアセリフ(仮)";
	}

	/// <summary>
	/// Stage 25 sets the opening for the locked-in scene and the glowing clock. Its 正解 line
	/// announces the exit rather than repeating the usual correct-answer text.
	/// </summary>
	private void St25Serif(){
		serifManager.Serif ["開始Serif0"] = "どうしましょう・・・。\n" +
			"閉じ込められてしまったわ・・・";
		serifManager.Serif ["開始Serif1"] = "お嬢さん、あの時計をみて！！";
		serifManager.Serif ["開始Serif2"] = "すごく不気味な光がでているよ！";
		serifManager.Serif ["開始Serif3"] = "怪しいわね\n" + "調べてみましょう";
		serifManager.Serif ["光る扉"] = "扉から不気味な光が出ているわ";
		serifManager.Serif ["光る時計"] = "ここからすごく\n" +
			"不気味な光が出ているわ";
		serifManager.Serif ["光ってるよ"] = "お嬢さん、がんばって！！";
		serifManager.Serif ["ヒント"] = "どういう意味かしら？";
		// This replaces the 正解 wording that earlier stages use, but only for stage 25, because no
		// other stage method runs in this scene.
		serifManager.Serif ["正解"] = "やったわ！！\n" + "出口だわ！！";
		serifManager.Serif ["扉が開いた"] = "棚の扉が開いたわ！！";
	}
}
