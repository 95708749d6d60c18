/*
 * Runs a timed fifteen-question K-pop quiz show: an animated title card introduces each question,
 * and currentRound / 2 picks one of eight question types built from MyCommon's song, singer, group
 * and intro libraries or from the inline quiz tables. Control passes Start → CallANewShow →
 * ShowNextQuestionIntro → CallTheNextPlay → a Make… coroutine that fills a panel and sets
 * canPickAnswer. A UI handler then clears the flag and, in most cases, passes the outcome to
 * ShowAnswerResult, which either advances the round or shows the fail screen. Shuffled decks and
 * their counters survive between shows. Finishing every round saves the lowest elapsed
 * milliseconds as the best score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

using UnityEngine.UI;
using EasyMobile;

public class GameShow : MonoBehaviour {
	
	/// <summary>
	/// The four top-level screens, switched with SetActive; the play area stays hidden while the
	/// intro card animates.
	/// </summary>
	public GameObject _SIntro;
	public GameObject _SPlayArea;
	public GameObject _SFail;
	public GameObject _SComplete;

	/// <summary>
	/// Zero-based index of the question in progress; currentRound / 2 picks the type, so rounds 0-1
	/// are quiz, 2-3 group photo, 4-5 singer voice, 6-7 song title, 8-9 debut year, 10-11 intro,
	/// 12-13 reverse and 14 cocktail.
	/// </summary>
	private int currentRound;
	/// <summary>
	/// Reaching this count ends the show; with 15 rounds, the eighth type (index 7) gets only one
	/// round.
	/// </summary>
	private int totalRound = 15;

	/// <summary>
	/// Time.time captured when round 0 begins; both the clock display and the saved score measure
	/// from it.
	/// </summary>
	private float plTimeStart;
	private bool countingTime;
	/// <summary>
	/// Gate checked by every answer handler: set once a question's panel is ready and cleared when
	/// an answer is taken, so taps during tweens and waits are ignored.
	/// </summary>
	private bool canPickAnswer;

	public Text dspTime;
	public Text cplScore;
	public Text cplBest;

	/// <summary>
	/// Index 0 plays on a correct answer and index 1 on a wrong one.
	/// </summary>
	public AudioClip[] sfx;
	public Color[] _CLR;// 0 normal | 1 true | 2 wrong | 3 none | 4 selecting | 5 pick green | 6 pick red

	/// <summary>
	/// Used both as the local save key for the best time and as the leaderboard ID.
	/// </summary>
	private string ldbID = "LeaderboardShow";

	/// <summary>
	/// libSong and libSinger share an index: the same song index names the track, its singer, and
	/// loads the clip.
	/// </summary>
	private string[] libSong;
	private string[] libSinger;
	private string[] libGroup;
	private string[] libIntro;

	/// <summary>
	/// Stays null when no object named MyCommon._AdObjectName exists; CallShowAds checks for that.
	/// </summary>
	AdsNetwork _ADS;

	/// <summary>
	/// Question panels by index: 0 quiz, 1 group photo, 2 song/voice and reverse, 3 debut year, 4
	/// intro, 5 cocktail.
	/// </summary>
	public GameObject[] _GContainers;
	/// <summary>
	/// Three extra sources for the cocktail round, created on its first run and then reused.
	/// </summary>
	private AudioSource[] mPlayers;

	// other containers
	private int[] cockCorrectPicks;
	/// <summary>
	/// Count of selected cocktail options, held between 0 and 3 by UserPickCockOption.
	/// </summary>
	private int cockUPickCount;
	private bool[] cockPicked;
	public Image[] cockBack;
	public Image[] cockLines;
	public Text[] cockName;
	/// <summary>
	/// Song IDs in slot order after shuffling; slot i shows libSong[cockOpIDs[i]].
	/// </summary>
	private List<int> cockOpIDs;

	/// <summary>
	/// ShowCockStatus shows at most one of these three cocktail panels.
	/// </summary>
	public GameObject _CockPlaying;
	public GameObject _CockSubmit;
	public GameObject _CockChecking;

	public Image[] sbPhoto;
	public Image[] sbBacks;
	/// <summary>
	/// 0 if the first group debuted earlier, 1 if in the same year, 2 if later; compared with the
	/// pressed button index.
	/// </summary>
	private int sbCorrectChoice;

	/// <summary>
	/// Position in a shuffled permutation of intro indices; the permutation is rebuilt each time
	/// the counter wraps to 0.
	/// </summary>
	private int introCount;
	private int[] introRDA;
	private string introCorrectChoice = string.Empty;

	/// <summary>
	/// Shared by the voice, song, reverse and cocktail questions; only MakeSongVoiceQuestion
	/// rebuilds songRDA, so the reverse and cocktail rounds use the deck built in earlier rounds.
	/// </summary>
	private int songCount;
	private int[] songRDA;
	/// <summary>
	/// Correct label written by MyUtils.OptionsForAQuestion; answers are matched against the
	/// pressed button's text.
	/// </summary>
	private string songCorrectChoice = string.Empty;

	public Text[] introAnswers;
	public Image[] introBack;

	public Text[] songAnswers;
	public Image[] songBack;

	/// <summary>
	/// _RVReverse is shown while the clip plays backwards, _RVNormal once the answer is revealed.
	/// </summary>
	public GameObject _RVNormal;
	public GameObject _RVReverse;


	/// <summary>
	/// The debut-year question also reads this deck, two entries per round.
	/// </summary>
	private int bandCount;
	private int[] bandRDA;
	private string bandCorrectName = string.Empty;

	public Image bandPhoto;
	public Text[] bandAnswers;
	public Image[] bandBack;

	/// <summary>
	/// Index into quizRDA, a shuffled order of the 34 quiz rows.
	/// </summary>
	private int quizCount;
	private int[] quizRDA;

	public Text qtQues;
	public Text[] qtAnswers;
	public Image[] qtBack;

	public Text iCount;
	public Text iDescription;
	public RectTransform iCenterLine;
	public RectTransform iTopTxt;
	public RectTransform iBottomTxt;

	/// <summary>
	/// Intro card subtitles, indexed by currentRound / 2 in the same order as the branches in
	/// CallTheNextPlay.
	/// </summary>
	private string[] qDes = new string[8]{
		"knowledge quiz", "who are they", "someone's singing",
		"i know that song", "compare debut year", "just the intro",
		"this song play REVERSE", "find 3 playing songs"
	};
	/// <summary>
	/// quizQues, quizA0–quizA3 and quizCorrect are parallel: row n holds the question, its four
	/// options and the index of the right option.
	/// </summary>
	private string[] quizQues = new string[34] {
		"When was 'Gangnam Style' released?",
		"Which group debuted with the album 'Mama'?",
		"Which boyband is often credited to be 'the first Korean boyband'?",
		"Which group do these members belong to: Jonghyun, Key, Minho, Onew and Taemin?",
		"Who had the comeback hit, 'Chitty Chitty Bang Bang'?",
		"What does the name ZE:A mean?",
		"The girls group known for their hits 'Muzik' and 'Hot Issue'?",
		"Which Korean boyband contains a set of twins who were also child actors?",
		"What does the name DBSK mean?",
		"How many members does SS501 has?",
		"Who is the leader of Super Junior?",
		"In 2009, Brown Eyed Girls released this hit…",
		"Which group is the first Korean artist to enter Forbes' Celebrity 100 list of most influential musicians in the world?",
		"Which is  the first South Korean group to enter the Billboard Hot 100 chart?",
		"What does the name KARA mean?",
		"FT Island was formed by this company…",
		"Who is the first Asian girl group to achieve five music videos with over 100 million views on YouTube?",
		"What does the name DAVICHI mean?",
		"When did 2AM debut?",
		"2PM achieved their first number 1 single with this song…",
		"U-Kiss was formed by this company…",
		"Bi Rain is the mentor and major influence of this group",
		"Which member left Girl's Day in 2012?",
		"How many members did Infinite debut with?",
		"Which single by Sistar debuted at number one at Billboard Korea K-Pop Hot 100 singles chart?",
		"C.A.P, Chunji, Niel, Ricky and Changjo are members of this group",
		"Son Naeun is a member of this group",
		"Cho PD formed this group in 2011",
		"How many times Stellar change member before they disband?",
		"Yongguk is the leader of this group",
		"What does the name BTOB mean?",
		"Which order they left EXO?",
		"EXO merged 2 sub group EXO-K and EXO-M to a single group in this year",
		"BTS debuted in this year"
	};

	private string[] quizA0 = new string[34] {
		"2010",
		"BTS",
		"Big Bang",
		"Shinee",
		"BoA",
		"Oriental Rising Gods",
		"Kara",
		"Boyfriend",
		"Swag Boys Do Music",
		"3",
		"Heechul",
		"Abracadabra",
		"EXO",
		"Big Bang",
		"Love and Memory",
		"FNC Entertainment",
		"Wonder Girls",
		"Forever friendship",
		"2005",
		"Again & Again",
		"Mystic Entertainment",
		"VIXX",
		"Yura",
		"5",
		"Give It To Me",
		"Teen Top",
		"Stellar",
		"BTS",
		"1",
		"B.A.P",
		"Big Time Of Beat",
		"Tao, Luhan, Kris",
		"2012",
		"2012"
	};
	private string[] quizA1 = new string[34] {
		"2011",
		"Big Bang",
		"Shinhwa",
		"FT Island",
		"Lee Hyori",
		"Royal Brothers",
		"Brown Eyed Girls",
		"Teen Top",
		"Rising Gods of the East",
		"4",
		"Hangeng",
		"Come Closer",
		"Big Bang",
		"BTS",
		"Unique Girls",
		"SM Entertainment",
		"Girls Generation",
		"The face and the voice",
		"2006",
		"10 Points Out of 10 Points",
		"NH Media",
		"CNBlue",
		"Minah",
		"6",
		"So Cool",
		"VIXX",
		"APink",
		"B.A.P",
		"2",
		"Block B",
		"Born To Beat",
		"Kris, Tao, Luhan",
		"2013",
		"2013"
	};
	private string[] quizA2 = new string[34] {
		"2012",
		"G.O.D",
		"G.O.D",
		"Big Bang",
		"IU",
		"Children of Empire",
		"Wonder Girls",
		"B.A.P",
		"Best Of Generation",
		"5",
		"Yesung",
		"L.O.V.E",
		"BTS",
		"Wonder Girls",
		"Muses",
		"Mystic Entertainment",
		"2NE1",
		"Shining over everything",
		"2007",
		"Heartbeat",
		"SM Entertainment",
		"MBLAQ",
		"Hyeri",
		"7",
		"Shady Girl",
		"CNBlue",
		"AOA",
		"Block B",
		"3",
		"BTOB",
		"Break The Box",
		"Kris, Luhan, Tao",
		"2014",
		"2014"
	};
	private string[] quizA3 = new string[34] {
		"2013",
		"EXO",
		"HOT",
		"Teen Top",
		"Ailee",
		"Kids On The Block",
		"4Minute",
		"VIXX",
		"Everlasting Fame",
		"6",
		"Leeteuk",
		"Sixth Sense",
		"Super Junior",
		"Girls Generation",
		"Sweet Melody",
		"YG Entertainment",
		"Miss A",
		"The last song",
		"2008",
		"Hands Up",
		"YG Entertainment",
		"Block B",
		"Jihae",
		"8",
		"How Dare You",
		"MBLAQ",
		"Girl's Day",
		"BTOB",
		"4",
		"VIXX",
		"Best Teen On Block",
		"Luhan, Kris, Tao",
		"2015",
		"2015"
	};

	/// <summary>
	/// Each value (0–3) says which of quizA0..quizA3 is correct for that row; UserAnswerQuiz
	/// compares it with the button index.
	/// </summary>
	private int[] quizCorrect = new int[34] {
		2, 3, 3, 0,
		1, 2, 3, 0,
		1, 2, 3, 0,
		1, 2, 3, 0,
		1, 2, 3, 0,
		1, 2, 3, 2,
		1, 0, 1, 2,
		3, 0, 1, 2,
		2, 1
	};

	// Use this for initialization
	void Start () {
		libSong = MyCommon._AllSongs;
		libSinger = MyCommon._AllSingers;
		libGroup = MyCommon._AllGroup;
		libIntro = MyCommon._AlLIntro;

		// The ad holder is looked up by name, so the show runs without it.
		GameObject ADSholder = GameObject.Find(MyCommon._AdObjectName);
		if (ADSholder != null)
		{
			_ADS = ADSholder.GetComponent<AdsNetwork>();
		}

		CallANewShow();
	}

	/// <summary>
	/// Starts a show at round 0; decks and deck counters are left as they are, so a new show
	/// continues through the shuffled decks.
	/// </summary>
	public void CallANewShow(){
		AllStatsReset();
		StartCoroutine(ShowNextQuestionIntro());
	}

	private void CallTheNextPlay(){
		if (currentRound < totalRound) {
			foreach(GameObject go in _GContainers){
				go.SetActive(false);
			}
			// Integer division pairs rounds: e.g. round 9 → 9 / 2 = 4 → debut-year question.
			if((currentRound/2) == 0){
				StartCoroutine(MakeAQuiz());
			}else if((currentRound/2) == 1){
				StartCoroutine(MakeBandQuestion());
			}else if((currentRound/2) == 2){
				// Reached on both voice rounds, 4 and 5.
				MyUtils.UnlockCondiMeet();
				StartCoroutine(MakeSongVoiceQuestion(false));
			}else if((currentRound/2) == 3){
				StartCoroutine(MakeSongVoiceQuestion(true));
			}else if((currentRound/2) == 4){
				StartCoroutine(MakeSunbaeQuestion());
			}else if((currentRound/2) == 5){
				StartCoroutine(MakeIntroQuestion());
			}else if((currentRound/2) == 6){
				StartCoroutine(MakeReverseQuestion());
			}else if((currentRound/2) == 7){
				StartCoroutine(MakeCocktailQuestion());
			}
		} else {
			CallShowAds();

			_SPlayArea.SetActive (false);
			countingTime = false;
			// Copies the last value Update wrote, so the shown score matches the clock as it
			// stopped.
			cplScore.text = dspTime.text;

			// Elapsed milliseconds, floored: 95.4321 s becomes 95432. Lower is better.
			int saveBest = Mathf.FloorToInt((Time.time - plTimeStart) * 1000f);
					
			if(!PlayerPrefs.HasKey(ldbID)){
				saveTheBest(saveBest);
			}else{
				int oldRecord = MyUtils.GetSaveInt(ldbID);
				// Only a strictly faster time is stored; a tie keeps the old record.
				if(saveBest < oldRecord){
					saveTheBest(saveBest);
				}else{
					// Integer division drops the milliseconds: 95432 / 1000 = 95 → "01:35".
					cplBest.text = "best " + STTimeFromSeconds(oldRecord/1000);
				}
			}

			_SComplete.SetActive (true);
		}
	}

	/// <summary>
	/// Stores the time locally and reports it to the leaderboard with no callback.
	/// </summary>
	private void saveTheBest(int theBest){
		cplBest.text = "new best score";
		MyUtils.UpdateSaveInt(ldbID, theBest);
		GameServices.ReportScore(theBest, ldbID, null);
	}

	public void clickLeaderBoard(){
		GameServices.ShowLeaderboardUI(ldbID);
	}

	/// <summary>
	/// Replays the main source's current clip, except on reverse rounds, where the clip already
	/// loops backwards.
	/// </summary>
	public void ClickPlayMusic(){
		if ((currentRound / 2) != 6) {
			GetComponent<AudioSource>().Play ();
		}
	}


	#region Cocktail question
	/// <summary>
	/// The three correct songs play together; cockOpIDs holds them plus three decoys, shuffled, and
	/// the player must pick exactly the three playing ones.
	/// </summary>
	private IEnumerator MakeCocktailQuestion(){
		// create one time player
		if(mPlayers == null){
			mPlayers = new AudioSource[3];
			for(int i = 0; i < mPlayers.Length; i++){
				mPlayers[i] = _GContainers[5].AddComponent<AudioSource>();
				mPlayers[i].volume = 0.3f;
				mPlayers[i].spatialBlend = 0f;
				mPlayers[i].playOnAwake = false;
				mPlayers[i].loop = false;
			}
		}
		// check max library
		if(songCount + 3 >= libSong.Length){
			songCount = 0;
		}
		yield return new WaitForSeconds(0.3f);

		int[] crrIDs = new int[3];
		for(int i = 0; i < 3; i++){
			crrIDs[i] = songRDA[songCount]; 
			songCount++;
		}
		// Every library index not playing, shuffled so that the first three become the decoys.
		List<int> otIDs = new List<int>();
		for(int i = 0; i < libSong.Length; i++){
			if(!aCorrectSong(i, crrIDs)){
				otIDs.Add(i);
			}
		}
		otIDs = RandomizeGlobal.ShuffleListInt(otIDs);
		cockOpIDs = new List<int>();
		for(int i = 0; i < crrIDs.Length; i++){
			cockOpIDs.Add(crrIDs[i]);
			cockOpIDs.Add(otIDs[i]);
			mPlayers[i].clip = MyCommon.ASongFromResource(crrIDs[i]);
		}
		cockOpIDs = RandomizeGlobal.ShuffleListInt(cockOpIDs);
		// Stores slot positions, not song IDs: if the playing songs land in slots 1, 4 and 5,
		// cockCorrectPicks becomes {1, 4, 5}.
		cockCorrectPicks = new int[crrIDs.Length];
		int cpc = 0;
		for(int i = 0; i < cockBack.Length; i++){
			cockBack[i].color = _CLR[3];
			cockLines[i].color = _CLR[3];
			cockName[i].text = libSong[cockOpIDs[i]];
			for(int j = 0; j < crrIDs.Length; j++){
				if(cockOpIDs[i] == crrIDs[j]){
					cockCorrectPicks[cpc] = i;
					cpc++;
					MyUtils._DebugOnEditor("Correct Pick = " + i.ToString());
					break;
				}
			}
		}
		yield return new WaitForEndOfFrame();

		cockUPickCount = 0;
		ResetMyPicks();
		ShowCockStatus(0);

		_GContainers[5].SetActive(true);
		CallCockMusic(true);
		canPickAnswer = true;
	}
	/// <summary>
	/// A picked slot is unpicked and the submit panel hidden; an unpicked slot is picked only while
	/// fewer than three are chosen, and the third pick shows the submit panel.
	/// </summary>
	public void UserPickCockOption(int oID){
		if(canPickAnswer){
			if(cockPicked[oID]){
				cockBack[oID].color = _CLR[3];
				cockLines[oID].color = _CLR[3];
				cockUPickCount--;
				ShowCockStatus(0);
				cockPicked[oID] = false;
			}else if(cockUPickCount < 3){
				cockBack[oID].color = _CLR[4];
				cockLines[oID].color = _CLR[4];
				cockUPickCount++;
				cockPicked[oID] = true;
				if(cockUPickCount == 3){
					ShowCockStatus(1);
				}
			}
		}
	}
	public void UserSubmitCock(){
		// Stops the three players first, because the check reuses player 0 for previews.
		CallCockMusic(false);
		StartCoroutine(RunCheckCocktail());
	}
	/// <summary>
	/// Reveals slots in order: correct slots turn green and play a 2 s preview; other slots turn
	/// red, and a wrongly picked one plays the wrong sound and fails the round.
	/// </summary>
	private IEnumerator RunCheckCocktail(){
		canPickAnswer = false;
		ShowCockStatus(2);
		bool allCorrect = true;
		yield return new WaitForSeconds(0.5f);

		for(int i = 0; i < cockName.Length; i++){
			// aCorrectSong is reused with slot indices here, testing i against the correct slot
			// positions.
			bool crr = aCorrectSong(i, cockCorrectPicks);
			if(crr){
				cockBack[i].DOColor(_CLR[5], 1f);
				cockLines[i].DOColor(_CLR[5], 1f);
				mPlayers[0].clip = MyCommon.ASongFromResource(cockOpIDs[i]);
				mPlayers[0].Play();
				yield return new WaitForSeconds(2f);
				mPlayers[0].Stop();
			}else{
				cockBack[i].DOColor(_CLR[6], 1f);
				cockLines[i].DOColor(_CLR[6], 1f);
				if(cockPicked[i]){
					allCorrect = false;
					mPlayers[0].clip = sfx[1];
					mPlayers[0].Play();
				}
				yield return new WaitForSeconds(1f);
			}
		}
		// Success goes straight to CallTheNextPlay without an intro card; from round 14 that
		// reaches the completion branch.
		if(allCorrect){
			currentRound++;
			CallTheNextPlay();
		}else{
			// A null Image skips the colour-and-sound step, since the slots are already coloured.
			StartCoroutine(ShowAnswerResult(false, null));
		}
	}
	public void CallCockMusic(bool toPlay){
		foreach(AudioSource ads in mPlayers){
			if(toPlay){
				ads.Play();
			}else{
				ads.Stop();
			}
		}
	}
	private void ShowCockStatus(int pro){// 0 playing | 1 submit | 2 checking
		_CockChecking.SetActive(false);
		_CockPlaying.SetActive(false);
		_CockSubmit.SetActive(false);
		if(pro == 0){
			_CockPlaying.SetActive(true);
		}else if(pro == 1){
			_CockSubmit.SetActive(true);
		}else if(pro == 2){
			_CockChecking.SetActive(true);
		}
	}
	private void ResetMyPicks(){
		cockPicked = new bool[cockBack.Length];
		for(int i = 0; i < cockPicked.Length; i++){
			cockPicked[i] = false;
		}
	}
	/// <summary>
	/// Linear membership test: true if theID occurs in crCheck, false for an empty array.
	/// </summary>
	private bool aCorrectSong(int theID, int[] crCheck){
		bool itis = false;
		for(int i = 0; i < crCheck.Length; i++){
			if(theID == crCheck[i]){
				itis = true;
				break;
			}
		}
		return itis;
	}
	#endregion

	#region Which one is older question
	private IEnumerator MakeSunbaeQuestion(){
		// Two entries are read, so this resets when bandCount + 1 would run off the end (e.g. 19
		// of 20), reusing the order MakeBandQuestion shuffled.
		if(bandCount + 1 >= libGroup.Length){
			bandCount = 0;// use it from band question
		}
		yield return new WaitForSeconds(0.3f);
		sbPhoto[0].sprite = MyCommon.AGroupFromResource(bandRDA[bandCount]);
		sbPhoto[1].sprite = MyCommon.AGroupFromResource(bandRDA[bandCount+1]);
		int year1 = MyCommon._AllDebut[bandRDA[bandCount]];
		int year2 = MyCommon._AllDebut[bandRDA[bandCount+1]];
		// E.g. years 2012 and 2009: year1 > year2, so the correct button is 2.
		if(year1 < year2){
			sbCorrectChoice = 0;
		}else if(year1 == year2){
			sbCorrectChoice = 1;
		}else if(year1 > year2){
			sbCorrectChoice = 2;
		}
		for(int i = 0; i < sbBacks.Length; i++){
			sbBacks[i].color = _CLR[0];
		}
		_GContainers[3].SetActive(true);
		canPickAnswer = true;
	}
	public void UserAnswerSunbae(int id){
		if(canPickAnswer){
			canPickAnswer = false;
			bool itcorrect = false;
			if(id == sbCorrectChoice){
				itcorrect = true;
			}
			// Both groups shown are consumed.
			bandCount = bandCount + 2;
			StartCoroutine(ShowAnswerResult(itcorrect, sbBacks[id]));
		}
	}
	#endregion

	#region other feature
	private IEnumerator MakeIntroQuestion(){
		// check max library
		if(introCount >= libIntro.Length){
			introCount = 0;
		}
		// create nums
		if(introCount == 0){
			introRDA = RandomizeGlobal.CreatAnSimpleIntArray(libIntro.Length);
			introRDA = RandomizeGlobal.ShuffleInt(introRDA);
		}
		yield return new WaitForSeconds(0.3f);

		// The returned list supplies the button labels, and the out value supplies the correct
		// label.
		List<string> theOpList = MyUtils.OptionsForAQuestion(introRDA[introCount], libIntro, introAnswers.Length, out introCorrectChoice);
		for(int i = 0; i < introBack.Length; i++){
			introBack[i].color = _CLR[0];
			introAnswers[i].text = theOpList[i];
		}
		GetComponent<AudioSource>().clip = MyCommon.AnIntroFromResource(introRDA[introCount]);
		GetComponent<AudioSource>().Play();

		_GContainers[4].SetActive(true);
		canPickAnswer = true;
	}
	public void UserAnswerIntro(int id){
		if(canPickAnswer){
			canPickAnswer = false;
			bool itcorrect = false;
			// Matched by text, not position, because OptionsForAQuestion decides the option order.
			if(introCorrectChoice == introAnswers[id].text){
				itcorrect = true;
			}
			introCount++;
			StartCoroutine(ShowAnswerResult(itcorrect, introBack[id]));
		}
	}

	/// <summary>
	/// With aboutSong false, the options are singers from libSinger while the same song plays; with
	/// true, they are song titles.
	/// </summary>
	private IEnumerator MakeSongVoiceQuestion(bool aboutSong){
		// check max library
		if(songCount >= libSong.Length){
			songCount = 0;
		}
		// create nums
		if(songCount == 0){
			songRDA = RandomizeGlobal.CreatAnSimpleIntArray(libSong.Length);
			songRDA = RandomizeGlobal.ShuffleInt(songRDA);
		}
		// check type
		string[] theLib = libSong;// or singer
		if(!aboutSong){
			theLib = libSinger;
		}
		yield return new WaitForSeconds(0.3f);

		List<string> theOpList = MyUtils.OptionsForAQuestion(songRDA[songCount], theLib, songAnswers.Length, out songCorrectChoice);
		for(int i = 0; i < songBack.Length; i++){
			songBack[i].color = _CLR[0];
			songAnswers[i].text = theOpList[i];
		}
		GetComponent<AudioSource>().clip = MyCommon.ASongFromResource(songRDA[songCount]);
		GetComponent<AudioSource>().Play();

		_GContainers[2].SetActive(true);
		canPickAnswer = true;
	}
	public void UserAnswerSongVoice(int id){
		if(canPickAnswer){
			canPickAnswer = false;
			bool itcorrect = false;
			if(songCorrectChoice == songAnswers[id].text){
				itcorrect = true;
			}
			songCount++;
			// The reverse round shares this panel and handler, so it goes to its own reveal.
			if((currentRound/2) == 6){
				StartCoroutine(CheckReverseAnswer(itcorrect, id));
			}else{
				StartCoroutine(ShowAnswerResult(itcorrect, songBack[id]));
			}
		}
	}

	/// <summary>
	/// Like a title question, but the clip starts 9 s in and loops backwards through a negative
	/// pitch.
	/// </summary>
	private IEnumerator MakeReverseQuestion(){
		if(songCount >= libSong.Length){
			songCount = 0;
		}
		yield return new WaitForSeconds(0.3f);
		List<string> theOpList = MyUtils.OptionsForAQuestion(songRDA[songCount], libSong, songAnswers.Length, out songCorrectChoice);
		for(int i = 0; i < songBack.Length; i++){
			songBack[i].color = _CLR[0];
			songAnswers[i].text = theOpList[i];
		}
		GetComponent<AudioSource>().clip = MyCommon.ASongFromResource(songRDA[songCount]);
		GetComponent<AudioSource>().time = 9f;
		GetComponent<AudioSource>().pitch = -1f;
		GetComponent<AudioSource>().loop = true;
		GetComponent<AudioSource>().Play();

		_RVNormal.SetActive(false);
		_RVReverse.SetActive(true);
		_GContainers[2].SetActive(true);
		canPickAnswer = true;
	}
	private IEnumerator CheckReverseAnswer(bool itcorrect, int bOD){
		if(itcorrect){
			songBack[bOD].DOColor(_CLR[1], 1f);
		}else{
			songBack[bOD].DOColor(_CLR[2], 1f);
		}
		// Restores forward playback from the start so the answer is heard for 2 s; resetting pitch
		// and loop also keeps later clips on this source playing normally.
		GetComponent<AudioSource>().time = 0f;
		GetComponent<AudioSource>().pitch = 1f;
		GetComponent<AudioSource>().loop = false;
		GetComponent<AudioSource>().Play();
		_RVNormal.SetActive(true);
		_RVReverse.SetActive(false);
		yield return new WaitForSeconds(2f);
		GetComponent<AudioSource>().Stop();
		// Null background, because the tween above already coloured the chosen button.
		StartCoroutine(ShowAnswerResult(itcorrect, null));
	}
	#endregion

	#region any group question
	private IEnumerator MakeBandQuestion(){
		if(bandCount >= libGroup.Length){
			bandCount = 0;
		}
		if(bandCount == 0){
			bandRDA = RandomizeGlobal.CreatAnSimpleIntArray(libGroup.Length);
			bandRDA = RandomizeGlobal.ShuffleInt(bandRDA);
		}
		yield return new WaitForSeconds(0.3f);
		List<string> theOpList = MyUtils.OptionsForAQuestion(bandRDA[bandCount], libGroup, bandAnswers.Length, out bandCorrectName);
		for(int i = 0; i < bandBack.Length; i++){
			bandBack[i].color = _CLR[0];
			bandAnswers[i].text = theOpList[i];
		}
		bandPhoto.sprite = MyCommon.AGroupFromResource(bandRDA[bandCount]);

		_GContainers[1].SetActive(true);
		canPickAnswer = true;
	}
	public void UserAnswerBand(int id){
		if(canPickAnswer){
			canPickAnswer = false;
			bool itcorrect = false;
			if(bandCorrectName == bandAnswers[id].text){
				itcorrect = true;
			}
			bandCount++;
			StartCoroutine(ShowAnswerResult(itcorrect, bandBack[id]));
		}
	}
	#endregion

	#region quiz question
	/// <summary>
	/// Options appear in table order; only the row order is shuffled.
	/// </summary>
	private IEnumerator MakeAQuiz(){
		// check max library
		if(quizCount >= quizA0.Length){
			quizCount = 0;
		}
		// create nums
		if(quizCount == 0){
			quizRDA = RandomizeGlobal.CreatAnSimpleIntArray(quizA0.Length);
			quizRDA = RandomizeGlobal.ShuffleInt(quizRDA);
		}
		yield return new WaitForSeconds(0.3f);

		qtQues.text = quizQues[quizRDA[quizCount]];
		string[] qalib = new string[4]{
			quizA0[quizRDA[quizCount]], quizA1[quizRDA[quizCount]], quizA2[quizRDA[quizCount]], quizA3[quizRDA[quizCount]]
		};
		for(int i = 0; i < qtAnswers.Length; i++){
			qtAnswers[i].text = qalib[i];
			qtBack[i].color = _CLR[0];
		}
		_GContainers[0].SetActive(true);
		canPickAnswer = true;
	}
	public void UserAnswerQuiz(int id){
		if(canPickAnswer){
			canPickAnswer = false;
			bool itcorrect = false;
			// quizCount advances only after this comparison, which reads the current row.
			if(id == quizCorrect[quizRDA[quizCount]]){
				itcorrect = true;
			}
			quizCount++;
			StartCoroutine(ShowAnswerResult(itcorrect, qtBack[id]));
		}
	}
	#endregion

	//-- all feature after this
	private IEnumerator ShowAnswerResult(bool thatsCorrect, Image theBack){
		// With a button given, it is tinted over 1 s with a sound, and the next step waits for
		// that.
		if(theBack != null){
			if(thatsCorrect){
				theBack.DOColor(_CLR[1], 1f);
				LetsPlayASound(0);
			}else{
				theBack.DOColor(_CLR[2], 1f);
				LetsPlayASound(1);
			}
			yield return new WaitForSeconds(1f);
		}
		// A correct answer moves to the next intro card; a wrong one ends the run, with an ad only
		// from round 2 on.
		if(thatsCorrect){
			currentRound++;
			StartCoroutine(ShowNextQuestionIntro());
		}else{
			_SPlayArea.SetActive (false);
			countingTime = false;
			_SFail.SetActive (true);
			if(currentRound >= 2){
				CallShowAds();
			}
		}
	}
	private void LetsPlayASound(int sid){
		GetComponent<AudioSource>().clip = sfx[sid];
		GetComponent<AudioSource>().Play();
	}

	private IEnumerator ShowNextQuestionIntro(){
		_SPlayArea.SetActive (false);
		float iDura = 2f;
		// Widgets are reset before each tween, because the previous intro left them at their end
		// positions.
		iCenterLine.sizeDelta = new Vector2(0f, 2f);
		iTopTxt.anchoredPosition = new Vector2(0f, -30f);
		iBottomTxt.anchoredPosition = new Vector2(0f, 25f);
		iCount.text = "QUESTION " + (currentRound+1).ToString();
		iDescription.text = qDes[currentRound/2];
		_SIntro.SetActive (true);
		
		// The centre line grows from 0 to 480 wide over 2 s, while the texts slide in over 1 s.
		iCenterLine.DOSizeDelta(new Vector2 (480f, 2f), iDura);
		iTopTxt.DOAnchorPos(new Vector2 (0, 10), iDura / 2f);
		iBottomTxt.DOAnchorPos(new Vector2 (0, -15), iDura / 2f);
		yield return new WaitForSeconds (iDura);

		_SIntro.SetActive (false);
		_SPlayArea.SetActive (true);
		// The clock starts after the first intro card, so that card is not timed; later intro
		// cards are.
		if(currentRound == 0){
			plTimeStart = Time.time;
			countingTime = true;
		}
		CallTheNextPlay ();
	}

	/// <summary>
	/// Refreshes the clock text each frame while a run is timed.
	/// </summary>
	void Update () {
		if(countingTime)
			dspTime.text = STTimeFromSeconds(Time.time - plTimeStart);
	}
	/// <summary>
	/// Formats seconds as mm:ss: 125.4 rounds to 125 → 2 minutes, 5 seconds → "02:05". Minutes are
	/// not capped.
	/// </summary>
	private string STTimeFromSeconds(float dura){
		// Rounded to whole seconds first, so that 59.6 carries into the minutes and shows as 01:00.
		dura = Mathf.Floor(dura + 0.5f);
		float minutes = Mathf.Floor(dura / 60);
		float seconds = dura % 60;
		return (minutes.ToString("00") + ":" + seconds.ToString("00"));
	}

	/// <summary>
	/// Resets the round, the timer flag and the end screens only.
	/// </summary>
	private void AllStatsReset(){
		currentRound = 0;
		countingTime = false;
		_SFail.SetActive (false);
		_SComplete.SetActive (false);
	}

	private void CallShowAds(){
		// No ad is requested when Start did not find the ad component.
		if(_ADS != null){
			_ADS.callShowAd(0.4f);
		}
	}
}
