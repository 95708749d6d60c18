/*
 * Holds game-wide static state and content tables: scene and object names, the song, singer,
 * intro, group and debut-year lists, and helpers that load clips and sprites from Resources by
 * numeric id. Other classes index these arrays directly, so entries that belong together must stay
 * at the same positions.
 */
using UnityEngine;

public class MyCommon {

	/// <summary>
	/// Current level number; UICommon.ClickNextLevel increments it and loads the scene named "LV"
	/// followed by the new value.
	/// </summary>
	public static int playingGame = 0;
	public static bool _CreatedGlobalOBJ = false;
	public static string _AdObjectName = "Adnetworks";
	/// <summary>
	/// MyAd looks up the promotion object with GameObject.Find using this name, so it must match
	/// the scene object's name.
	/// </summary>
	public static string _PromoObjectName = "MyPromotion";
	public static string _LDBPrefix = "Leaderboard";
	public static string _DailyMissionName = "DailyMission";
	public static string _CollectionProgressKey = "CollectionProgress";
	/// <summary>
	/// Paired by index with _AllSingers; both hold 78 entries, so entry 6 of one matches entry 6 of
	/// the other.
	/// </summary>
	public static string[] _AllSongs = new string[] {"Mirotic","Love in the Ice","Because I'm Stupid","Sorry Sorry","Mr. Simple","Abracadabra","Fantastic Baby",
		"Haru Haru","Blue","Nobody","Tell Me","Step","Severely","Bad Woman","Gee","I Got A Boy","The Boys","We Were In Love","Lucifer","Ring Ding Dong","Even If I Die I Can't Send You Away",
		"Again and Again","Hands Up","Man Man Ha Ni","I Am The Best","Can't Nobody","Fire","Hot Issue","I My Me Mine","On Rainy Days","Fiction","Hot Summer","It's War","Love Is Move",
		"Lovey Dovey","Number Nine ","Cry Cry","I'm A Loner","I'm Sorry","Hello Bubble","The Chaser","Hush","Give It To Me","Mr. Chu","Her","Very Good","One Shot","I'll Be Your Man",
		"Bar Bar Bar","Growl","Overdose","Baby, Don't Cry","Error","1, 2, 3, 4","10 Minutes","Who You","Gangnam Style","Heaven","Hello","The Red Shoes","Trap","U Go Girl","Ways To Avoid The Sun",
		"My Name","One Man","As we live","The House You Live In","L.O.V.E","Run Devil Run","Twinkle","Day By Day","Bounce","Trouble Maker","Please Don't","NoNoNo",
		"Will Show You","Fate","Shake That Brass"};
	public static string[] _AllSingers = new string[]{"DBSK","DBSK","SS501","Super Junior","Super Junior","Brown Eyed Girls","Big Bang","Big Bang","Big Bang",
		"Wonder Girls","Wonder Girls","KARA","FT Island","FT Island","Girls' Generation","Girls' Generation","Girls' Generation","Davichi ft. TAra","SHINee","SHINee","2AM","2PM","2PM","U-Kiss",
		"2NE1","2NE1","2NE1","4Minute","4Minute","BEAST","BEAST","f(x)","MBLAQ","Secret","T-ARA","T-ARA","T-ARA","CNBlue","CNBlue","Girl's Day","Infinite","Miss A","SISTAR",
		"APink","Block B","Block B","B.A.P","BTOB","Crayon Pop","EXO","EXO","EXO","VIXX","Lee Hi","Lee Hyori","GDragon","PSY","Ailee","Huh Gak","IU","Henry","Lee Hyori","Rain",
		"BoA","Kim Jong Kook","SG Wannabe","JYP","Brown Eyed Girls","Girls' Generation","TaeTiSeo","T-ARA","Cho Yong Pil","Trouble Maker","K.Will","APink","Ailee","Lee Sun Hee","Amber ft. Taeyeon"};
	/// <summary>
	/// Positions in this list are the ids used for group sprites and for debut years, so reordering
	/// it breaks both.
	/// </summary>
	public static string[] _AllGroup = new string[]{"DBSK","SS501","Super Junior","Brown Eyed Girls","Big Bang","Wonder Girls",
		"Kara","FT Island","Girls' Generation","Davichi","Shinee","2AM","2PM","U-Kiss","2NE1","4Minute","After School","Beast",
		"f(x)","MBLAQ","Secret","T-ara","CNBlue","Girl's Day","Infinite","Miss A","Sistar","Teen Top","APink",
		"Block B","Stellar","AOA","B.A.P","BTOB","Crayon Pop","EXID","EXO","VIXX","BTS"};
	/// <summary>
	/// Builds a path such as "Songs/m12" for id 12. Resources.Load returns null when no asset
	/// exists there, and the as cast also gives null if the asset is not an AudioClip.
	/// </summary>
	public static AudioClip ASongFromResource(int theID){
		string theLink = "Songs/m" + theID;
		return Resources.Load (theLink) as AudioClip;
	}
	public static AudioClip AnIntroFromResource(int theID){
		string theLink = "Intro/i" + theID;
		return Resources.Load (theLink) as AudioClip;
	}
	/// <summary>
	/// For id 5 this loads "Group/gr5"; GameSunbae passes indices into _AllGroup, so the sprite
	/// files must be numbered in that list's order.
	/// </summary>
	public static Sprite AGroupFromResource(int gid){
		string theLink = "Group/gr" + gid;
		return Resources.Load<Sprite> (theLink);
	}
	/// <summary>
	/// Each entry is written as the title, a spaced hyphen, then the performer.
	/// </summary>
	public static string[] _AlLIntro = new string[]{"Trouble Maker - Trouble Maker","Because I'm Stupid - SS501","Baby, Don't Cry - EXO",
		"The House You Live In - JYP","10 Minutes - Lee Hyori","Abracadabra - Brown Eyed Girls","Acha - Super Junior","Again and Again - 2PM","Bad Woman - FT Island","Bar Bar Bar - Crayon Pop",
		"Blue - Big Bang","Bonamana - Super Junior","Chained Up - VIXX","Day By Day - TARA","Face - NU'EST","Fantastic Baby - Big Bang","Fiction - BEAST",
		"Fire - 2NE1","Gangnam Style - PSY","Gee - SNSD","Growl - EXO","Haru Haru - Big Bang","Hot Issue - 4Minute","I Am The Best - 2NE1",
		"I Don't Need A Man - MissA","Kill Bill - Brown Eyed Girls","Love Is Move - Secret","Lovey Dovey - TARA","Mr. Chu - Apink","Mr. Simple - Super Junior",
		"Nobody - Wonder Girls","Number Nine - TARA","On Rainy Days - BEAST","One Man - Kim Jong Kook","Paparazzi - SNSD","Replay - SHINee","Run Devil Run - SNSD",
		"Severely - FT Island","Shake That Brass - Amber ft. Taeyeon","Sorry Sorry - Super Junior","Tell Me - Wonder Girls","Ticket - Nine Muses","Touch - Miss A",
		"Trap - Henry","Up And Down - Exid","Very Good - Block B","We Were In Love - Davichi ft. TAra"};
	/// <summary>
	/// Debut years paired by index with _AllGroup; both are 39 long and in ascending order, and
	/// GameSunbae compares two of these to decide the correct answer.
	/// </summary>
	public static int[] _AllDebut = new int[]{2003,2005,2005,2006,2006,2007,2007,2007,2007,2008,2008,2008,2008,2008,2009,2009,2009,2009,2009,2009,2009,2009,2010,2010,2010,2010,2010,2010,
	2011,2011,2011,2012,2012,2012,2012,2012,2012,2012,2013};
}
