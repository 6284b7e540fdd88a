/*
 * Holds the game's Japanese text as public static fields and builds the prompts that embed
 * numbers. Arrays hold the story, hint and tutorial lines, while FloorMessage and RecipeMessage
 * key their lines by floor number. GetFloorMessage and GetRecipeMessage look those lines up. Every
 * number put into a prompt passes through ConvertToJapaneseFormat, which turns ASCII digits into
 * full-width ones to match the full-width text around them. Line breaks are written as explicit \n
 * inside each entry, so editing a message means placing them again by hand.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MessageData {

	public static string NOT_PREVIOUS_FLOOR = "今は戻るわけに行かない";

	//オープニングのメッセージ
	public static string[] OpenTopMessage = {
		"魔王により世界は混沌と闇に包まれた。\n国王は隊長パーマーと９９人の王宮戦士\nを、魔王のダンジョンへと向かわせた！",
		"王宮戦士を失った国王は、城に残る唯一\nの若者の見習いコックを無理やり戦士に\n転職させ、ダンジョンへと向かわせた！"
	};
	public static string[] OpenCenterMessage = {
		"しかし、誰一人として城に戻る者はいな\nかった…。"
	};

	//エンディングのメッセージ
	public static string[] EndingTopMessage = {
		"魔王を封印した壷を国王に差し出すと、\n念願通り戦士からコックへの再転職が許\nされた。そして料理の腕を磨いた後…"
	};
	public static string[] EndingCenterMessage = {
		"なんとあのダンジョンのすぐ脇に一軒の\n飲食店をオープンさせた。その味は瞬く\n間に評判となり、繁盛店となった。",
		"しかし、料理に使われている食材がどこ\nで何を仕入れているのかは誰も知らず、\n皆、不思議そうに思っていた。",
		"ただ一人その謎を知っている者がいる。\nどこで調達し何を使っているのかを。\nそれは冒険をした君だけの秘密なのだ！",
		"最後までプレイして頂きありがとうござ\nいました。今後の続編制作の参考の為に\nよろしければレビューをお願いします。"
	};

	//階段を降りる時のメッセージ
	public static string[] ChangeFloorMessage = {
		"通路の目の前に立ちふさがった魔物や宝\n箱は、一筆書き移動でどかせばその先に\n進むことができる。",
		"死ぬと所持していたルビーの半分を失う\nが、次の冒険で墓を見つければ、失った\nルビーの半分を回収することができる。",
		"死ぬと所持していたルビーの半分を失う\nが、次の冒険で墓を見つければ、失った\nルビーの半分を回収することができる。",
		"エレメントでできているボスは食べるこ\nとはできない。ただし魔物のレシピを隠\nし持っている。",
		"スケルトンは見た目のとおり食えない奴\nだ！ただし経験値稼ぎにはなるだろう。",
		"マモノバコは宝箱に擬態している。\nこちらが攻撃を仕掛けるまでは見分けが\nつかない厄介な奴だ！",
		"魔方陣が描かれたマナの板に魔物を引き\n込んで倒すと、成功率１００％で料理が\nできあがる。",
		"床トゲのトラップに立ち止まるとダメー\nジを受けるが、上を通過するだけではダ\nメージを受けない。",
		"魔物の巣窟に出くわしたら、慌てず一筆\n書きで一掃しよう！\nトラップに誘い込むのも有効的だ！",
		"緑色のゲージの満腹度が２０％未満の場\n合は、空腹のあまり料理を拾うだけで食\nべてしまうのだ。",
		"部屋で縦横無尽に一筆書き移動が使える\nのは５回まで。それ以上は１回につき１\nマスしか移動できない。",
		"ボスはエレメント毎に弱点のトラップが\nある。トゲ床は石と土、炎は氷と木、矢\nは石と氷と闇のボスに有効だ。",
		"矢のトラップは射程範囲に入っていても\n敵や宝箱を盾にすればダメージを受けず\nにすむ。",
		"そんな装備で大丈夫か？\n新たな装備品は、新しいエレメントの区\n域まで到達するとアンロックされる。",
		"死んでしまっても装備品は失わない。\nただしレベルは１に戻り、ルビーは半分\nを失い、袋の中身は空になる。",
		"ダンジョン料理：スラマン\nスライムを蒸しただけの、誰にでも簡単\nに作れるダンジョン料理の定番。",
		"ダンジョン料理：ヤキキノコ\n四等分したバケキノコのカサを串焼きに\nした、味も香りも愉しめる一品。",
		"ダンジョン料理：ヤキモリ\nオオコウモリの肉とネギを焼いただけの\nビールによく合うダンジョン料理。",
		"ダンジョン料理：レッドスコーピオン\nオオサソリをカラごと塩茹でした、豪快\nダンジョン料理。",
		"ダンジョン料理：マモノヤキ\nマモノバコに醤油を垂らして、宝箱ごと\n網焼きにした豪快な一品。",
		"ダンジョン料理：マーマンヤキ\nマーマンを豪快に焼いた男のダンジョン\n料理。骨についた肉が一番旨い。",
		"ダンジョン料理：オークソテー\n厚切りのオーク肉をバターと塩コショウ\nで炒めた、ボリューム満点の一品。",
		"ダンジョン料理：ヤキキメラ\n焼いたキメラの肉汁がもやしに染み込む\n北の地方のダンジョン郷土料理。",
		"ダンジョン料理：ミノバーグ\nひき肉にしたミノタウロスを、小判型に\nして焼いた、子供にも大人気の料理。",
		"ダンジョン料理：ドラサシ\n仕留めたドラゴンの血抜きをして、すぐ\nに捌いた刺身。現地でしか味わえない。",
		"ダンジョン料理：ヤキリンゴ\nベビィトレントに付いているリンゴを、\nシナモンで焼いたダンジョンスイーツ。",
		"ダンジョン料理：オオメダマヤキ\nサイクロプスの目玉を焼いたダンジョン\nのタンパク源。ダンジョンの朝はこれ！"
	};

	//チュートリアルのメッセージ
	public static string[] TutorialMessage = {
		"また愚かな人間がこのダンジョンにやっ\nて来たのね。ついこの前に１００人の命\nが奪われたばかりだというのに…",
		"ちょ！まって！私は魔物じゃないわよ！\nあなたたち人間の味方の妖精よ！\n早くその物騒なものをしまいなさい！",
		"いい？地下６０階の魔王の所までに辿り\n着くには、その袋に収まりきれないほど\nの大量の食料が必要なのよ！",
		"ダンジョンで死んだ戦士の亡霊１００体\nに聞きました！のアンケート結果では、\n死因第一位はなんと餓死だったのよ！",
		"あなた戦闘は素人だけど料理経験者ね？\nだって剣は包丁の握り方だし、盾はお鍋\nの持ち方だから。だったら話は早いわ…",
		"その剣で魔物を叩き切って、盾をお鍋代\nわりにして料理した魔物を食べる！\nそれがこのダンジョンの攻略法なのよ！",
		"見た目はよくない魔物でも食べてみると\n意外と美味しかったりするものなのよ。\nほら、タコやウナギだってそうでしょ？",
		"さっそくだけど、そこにいるスライムを\n料理してやりなさい！べ、別にうまい事\nを言った訳じゃないんだからね！",
		"このダンジョンの魔物は移動しないの。\nだけどこちらが攻撃を仕掛けると反撃し\nてくるわ。さあ、あなたのターンよ！",
		"お見事だわ！でもそのなまくら剣じゃあ\n料理の成功率は低そうね･･･\n次のスライムは頭を使って倒しましょ！",
		"指でなぞって私についてきて！\nあなたがいる場所に指を当てて一筆書き\nをするイメージよ。",
		"敵はあなたが突撃した方向に１マス移動\nするの。よくある法則よね！一部屋につ\nき５回までは自由に一筆移動できるわ。",
		"そして今の動きで炎のトラップが発動し\n敵にダメージを与えたわ。更にスライム\nが移動したのは魔方陣マナの板の上…",
		"マナの板の上で敵を倒すと、料理が必ず\n成功するのよ。さあ！スライムを料理し\nてあげなさい！(キリッ",
		"ほらね、料理が完成したでしょ！\nダンジョンの定番料理ミネラルたっぷり\nのスラマンね！タップで回収してみて。",
		"そうそう、言い忘れていたけどトラップ\nは動くものに対して敵味方関係なく発動\nするから気を付けてね！",
		"空腹時は料理を拾った瞬間に食べちゃう\nんだけど、それ以外はこの袋に入るの。\n袋をタップして料理を食べてみましょ！",
		"料理を食べると体力と満腹ゲージが回復\nするのよ。ピンクの体力ゲージが０にな\nると死んじゃうから気をつけてね。",
		"緑の満腹ゲージは行動する度に減るけど\n３ターン毎に体力を回復してくれるの。\nでも０になると体力が減リだすのよ。",
		"このボタンを押せば、その場で１５ター\nン分の満腹ゲージの減少と体力ゲージの\n回復ができるので便利よ。",
		"さて、次の部屋に向かいましょ！\n部屋の出入口をタップすると部屋の移動\nができるわ。",
		"あら、どうやらここはモンスターハウス\nだったみたい…\n敵の特徴を知るために、攻撃してみて！",
		"今みたいに、攻撃した時に隣接している\n全ての魔物が反撃してくるのよ。\nここは一筆移動ね。私に付いてきて！",
		"一筆移動で同じ魔物を縦か横に３つ以上\n並べると不思議な力で一撃で倒せるの！\nまあ、これもよくあるシステムよね！",
		"宝箱はタップして開けてみて。\n宝箱を開ける時も、敵が隣接していると\n攻撃をうけるから気をつけるのよ。",
		"やったぁ！ルビーゲットね！\nルビーを貯めると、剣や盾それから私の\n洋服を買うことができるのよ！",
		"剣は攻撃力と料理の成功率が上がって、\n盾は防御力とレア料理の出現率が上がっ\nて、洋服は体力の回復値が上がるのよ。",
		"料理は魔物ごとに３種類あるのよ。普通\nの料理なら今のあなたでも作れるけど、\nレア以上の料理はレシピが必要ね！",
		"スライムのレア料理、子供にも大人気の\nオムスライのレシピを渡しておくわね！\n他はボス級の魔物が隠し持っているわ。",
		"･･･とまあ説明はこんな感じね！\nなんだかあなたなら魔王を倒せそうな気\nがするわ！さあ、行きましょ！"
	};

	//宝箱
	public static string[] PresentMessage = {
		"宝箱にはパスワードがかかっています。",
		"パスワードが間違っています。"
	};

    //フロア毎のメッセージ
    public static Dictionary<int, List<string>> FloorMessage = new Dictionary<int, List<string>>()
    {
		{2,new List<string>{"同じ魔物でも、下のフロアに行けば行く\nほどレベルが高くなるから注意してね。"}},
		{4,new List<string>{	"右の扉はエレベーターよ。３フロア毎に\nあるようね。新たに到達したフロアから\n地上に戻ると報酬ルビーが貰えるわ。",
								"そして次回からはエレベーターでそのフ\nロアまで移動がきるの。下のフロアに降\nりる時だけルビーが必要になるけどね。"}},
		{10,new List<string>{"ここからは氷のエレメントの領域よ。"}},
		{19,new List<string>{"ここからは木のエレメントの領域よ。"}},
		{28,new List<string>{"ここからは土のエレメントの領域よ。"}},
		{37,new List<string>{"ここからは闇のエレメントの領域よ。"}},
		{46,new List<string>{"ここからは炎のエレメントの領域よ。"}},
		{55,new List<string>{"ついにここまでやってきたわね。\nここは最後の領域。魔王はすぐそこよ！"}},
    };

	/// <summary>
	/// GetFloorMessage returns this line for every floor divisible by 3, in a new one-item list on
	/// each call. None of the FloorMessage keys is a multiple of 3, so that check hides no entry.
	/// </summary>
	public static string BossFloorMessage = "このフロアにはボスの気配を感じるわ。\nカギのかかった最後の部屋には、準備を\n整えてから挑むのよ！";

    //魔物占い
    public static Dictionary<int, string> RecipeMessage = new Dictionary<int, string>()
	{
		//普通占い
		{3,"キノコスープのレシピを入手！\nバケキノコの芳醇な香りと味わいが決め\n手の、体も心も温まる一品。"},
		{6,"コウモリナベのレシピを入手！\nオオコウモリの腹の中に、薬草や毒消し\n草を詰め込んだダンジョンの薬膳料理。"},
		{9,"スラフォンデュのレシピを入手！\nスライムを粘り気が出るまで手間ひまか\nけて煮詰めた女子力高い逸品。"},
		{12,"サソリコロッケのレシピを入手！\nオオサソリの肉にホワイトソースをから\nめて揚げたクリーミーな魔物料理。"},
		{15,"キノコアヒージョのレシピを入手！\nバケキノコのカサをニンニクたっぷりの\nオリーブオイルで煮たダンジョン料理。"},
		{18,"ペキンバッドのレシピを入手！\nオオコウモリの皮がパリパリになるまで\n焼きあげた高級ダンジョン料理。"},
		{21,"マモノサカムシのレシピを入手！\nマモノバコの肉厚な貝柱を、たっぷりの\n白ワインで蒸した絶品料理。"},
		{24,"サソリチリのレシピを入手！\nカラを取ったオオサソリをチリソースで\n炒めたエスニックダンジョン料理。"},
		{27,"マーマンニのレシピを入手！\nマーマンの切り身を醤油とミリンでじっ\nくり煮込んだおふくろの味。"},
		{30,"マモノニのレシピを入手！\n干したマモノバコの貝柱を、砂糖醤油で\nじっくりコトコト煮詰めた高級料理。"},
		{33,"オクカツのレシピを入手！\nオークのロースを、自家製パン粉でから\nっと揚げたサクサクジューシーな一品。"},
		{36,"マーマンニギリのレシピを入手！\nマーマンの刺身と酢飯を握った、粋でい\nなせな江戸前ダンジョン料理。"},
		//レア占い
		{39,"キメチョップのレシピを入手！\nキメラの骨付き肉を焼いた豪快料理。\n赤ワインのソースが決め手。"},
		{42,"オークカクニのレシピを入手！\n厚切りのオークばら肉を、しょうがと調\n味料で煮込んだ珍味。"},
		{45,"ミノナベのレシピを入手！\nミノタウロスの新鮮なホルモンだけを煮\n込んだダンジョンの郷土料理。"},
		{48,"キメラリブのレシピを入手！\nキメラの骨付きばら肉を、バーベキュー\nソースで焼いた豪快料理。"},
		{51,"ドラカバヤキのレシピを入手！\nさばいたドラゴンを秘伝のタレで焼いた\n歴史のあるダンジョン料理。"},
		//超レア占い
		{54,"ミノステーキのレシピを入手！\nミノタウロスの希少部位であるヒレ肉を\nミディアムレアで焼きあげた逸品。"},
		{57,"ドラヒレニのレシピを入手！\nドラゴンの希少部位であるヒレを使った\n高級ダンジョン料理。"},
	};

	//魔王の遺言
	public static List<string> Floor57Message = new List<string>{
		"い、今思い出した…。\n私は王宮戦士の隊長パーマー。空腹での\n死闘の末、悪魔に魂を売ってしまった。",
		"そこの若者よ。もし地上に戻ることがあ\nれば城の見習いコックに伝えて欲しい。\nお前の料理がもう一度食べたかったと…",
		"…ぐふっ！"
	};

	public static string UseDiamon(int diamon){
        return "ルビー不足分をダイヤで購入しますか？";
    }

	public static string UseRubyBuyItem(){
		return "ルビーで購入しますか？";
	}

	/// <summary>
	/// ruby is only compared with zero. The default or an explicit 0 gives the plain move prompt,
	/// and any other value, negative included, gives the prompt about spending rubies. The amount
	/// never appears in the text.
	/// </summary>
	public static string UseElevatorByRuby(int ruby = 0){
		if(ruby == 0){
			return "移動しますか？";
		}
		return "ルビーを消費して移動しますか？";
	}

	public static string UseDiamonBuyItem(){
		return "ダイヤで購入しますか？";
	}

	/// <summary>
	/// Builds the revival prompt for a player holding ruby rubies. It shows how many are lost and
	/// the diamond price from GameDataParamater.ChangeRubyToDiamonForRebirth, both in full-width
	/// digits.
	/// </summary>
	public static string RebirthMessage(int ruby){
		int diamon = GameDataParamater.ChangeRubyToDiamonForRebirth(ruby);
		string diamonString = diamon.ToString();
		// Dividing by 2.0f keeps the fraction, so Ceil rounds odd amounts up: ruby 7 gives 3.5,
		// shown as ４, where integer division would give 3. Ceil yields a whole float, which
		// ToString prints without a decimal point for counts like this, so the converter gets
		// digit-only text.
		string lostRubyMessage = Mathf.Ceil(ruby/2.0f).ToString();
		string collectRubyMessage = Mathf.Ceil(ruby/4.0f).ToString();
		string rebirthMessage = "ルビー" + ConvertToJapaneseFormat(lostRubyMessage) + "個を失いました。\n墓に辿り着けば半分は回収できます。"
			+ "\nダイヤ" + ConvertToJapaneseFormat(diamonString) + "個で復活しますか？ ";
		return rebirthMessage;
	}

	public static string DiamonNotEnought(int diamon){
		return "ダイヤが足りません。購入しますか？";
	}

	/// <summary>
	/// Fills a char array of the same length, mapping each ASCII digit to its full-width form, so
	/// "120" becomes "１２０" and an empty string stays empty. Only the ten digits have cases, so any
	/// other character leaves its slot at the default '\0'; callers pass digit-only text.
	/// </summary>
	public static string ConvertToJapaneseFormat(string message){
		char[] messageChar = new char[message.Length];
		for(int i = 0; i < message.Length; i++){
			switch(message[i]){
				case '0':
					messageChar[i] = '０';
					break;
				case '1':
					messageChar[i] = '１';
					break;
				case '2':
					messageChar[i] = '２';
					break;
				case '3':
					messageChar[i] = '３';
					break;
				case '4':
					messageChar[i] = '４';
					break;
				case '5':
					messageChar[i] = '５';
					break;
				case '6':
					messageChar[i] = '６';
					break;
				case '7':
					messageChar[i] = '７';
					break;
				case '8':
					messageChar[i] = '８';
					break;
				case '9':
					messageChar[i] = '９';
					break;
			}
		}
		return new string(messageChar);
	}

	/// <summary>
	/// Embeds both recovery amounts in full-width digits, so hp 30 and stomach 20 give
	/// "体力３０と満腹度２０回復".
	/// </summary>
	public static string GetNormalAndRareFoodMessage(int hp,int stomach){
		return "体力" + ConvertToJapaneseFormat(hp.ToString()) +
			"と満腹度" + ConvertToJapaneseFormat(stomach.ToString()) + "回復";
	}

	/// <summary>
	/// Builds the same text as the normal and rare version, then adds a suffix announcing doubled
	/// attack.
	/// </summary>
	public static string GetSuperRareFoodMessage(int hp,int stomach){
		return "体力" + ConvertToJapaneseFormat(hp.ToString()) +
			"と満腹度" + ConvertToJapaneseFormat(stomach.ToString()) + "回復＋攻撃力２倍";
	}

	public static string GetStoneItemMessage(){
		return "攻撃力と料理成功率がアップ";
	}

	public static string GetScourerItemMessage(){
		return "防御力とレア料理出現率がアップ";
	}

	public static string GetSwingItemMessage(){
		return "一筆書き回数が増える";
	}

	public static string ReceiveRubyFromStartApp(){
		return "ルビーを獲得しました！";
	}

	/// <summary>
	/// Floors divisible by 3 always get the boss warning, and this is checked before FloorMessage.
	/// Floor 9 (and floor 0) gives the boss list, floor 10 its single FloorMessage entry, and floor
	/// 5 null. Callers must handle the null. On a FloorMessage hit they get the dictionary's own
	/// list object, so changing it changes the stored messages.
	/// </summary>
	public static List<string> GetFloorMessage(int floorID){
		if(floorID % 3 == 0){
			return new List<string>(){BossFloorMessage};
		}
		if(FloorMessage.ContainsKey(floorID)){
			return FloorMessage[floorID];
		}else{
			return null;
		}
	}

	/// <summary>
	/// RecipeMessage keys are the multiples of 3 from 3 to 57. Any other floor gives String.Empty
	/// rather than null, unlike GetFloorMessage. Floor 3 returns the first recipe and floor 4 an
	/// empty string.
	/// </summary>
	public static string GetRecipeMessage(int floorId){
		if(RecipeMessage.ContainsKey(floorId)){
			return RecipeMessage[floorId];
		}else{
			return String.Empty;
		}
	}

	public static string ExitMessage(){
		return "報酬ルビーを受け取る？";
	}

	/// <summary>
	/// The floor number is written in full-width digits, so floor 12 appears as "地下１２階". The text
	/// ends with GameDataParamater.SMART_URL on the line after "URL:".
	/// </summary>
	public static string GetPostTwitterMessage(int floor){
		return "ダンジョンディナーで地下" + ConvertToJapaneseFormat(floor.ToString()) + "階を探索中！\nURL:\n" + GameDataParamater.SMART_URL;
	}

	public static string GetPostTwitterWindowMessage(){
		return "ダンジョンディナーを世に広めますか？";
	}

	public static string TWITTER_ERROR = "エラーが発生し、失敗しました。";

	public static string GetReviewWindowMessage(){
		return "よろしければレビューをお願いしま\nす。";
	}
}
