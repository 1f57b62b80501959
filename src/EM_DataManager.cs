/*
 * Keeps one persistent object that loads the chicken data tables from Resources, picks the game
 * language and restores saved progress into the static fields of EM_GameSystem at startup.
 * Progress is written through SecurityPlayerPrefs under "[E]" keys. A few plain PlayerPrefs keys
 * are written alongside and act as markers that Load checks before reading each group. Save and
 * ReStartSetSave fill both stores, Load reads them back, and the quit helpers and Update reach the
 * scene's EM_GameManager by its object name. LoadScene records a target scene on the instance and
 * switches to the loading scene.
 */
using UnityEngine;

public class EM_DataManager : MonoBehaviour {
	/// <summary>
	/// Set only by the first Awake to run; later copies destroy themselves, so Instance points at
	/// the object that survives scene loads. It stays null until that first Awake has run.
	/// </summary>
	static EM_DataManager _instance;  

	public static EM_DataManager Instance { get { return _instance; } }

    /// <summary>
    /// Holds the scene name last passed to LoadScene.
    /// </summary>
    public string nextSceneName;

    /// <summary>
    /// Asset tables filled in Awake by the singleton only; ReStartSetSave reads
    /// eM_ChickenLevelData.List through Instance to set the bonus egg price.
    /// </summary>
    public EM_ChickenData eM_ChickenData;
    public EM_ChickenFieldData eM_ChickenFieldData;
    public EM_ChickenNpcData eM_ChickenNpcData;
    public EM_ChickenEggRndData eM_ChickenEggRndData;
    public EM_ChickenSpkData eM_ChickenSpkData;
    public EM_ChickenLevelData eM_ChickenLevelData;

    /// <summary>
    /// Runs on every copy of this object. The first copy becomes the singleton, loads the tables
    /// and sets the language, and any later copy destroys itself. Both paths then reset
    /// EM_GameSystem to new-game values and call Load, which overwrites them with any saved
    /// progress.
    /// </summary>
    void Awake() {

        if (_instance == null){
			_instance = this;

            // Each asset is cast with as, so a missing asset or one of another type leaves the
            // field null instead of throwing here.
            eM_ChickenData = Resources.Load("Data/EM_ChickenData") as EM_ChickenData;
            eM_ChickenFieldData = Resources.Load("Data/EM_ChickenFieldData") as EM_ChickenFieldData;
            eM_ChickenNpcData = Resources.Load("Data/EM_ChickenNpcData") as EM_ChickenNpcData;
            eM_ChickenEggRndData = Resources.Load("Data/EM_ChickenEggRndData") as EM_ChickenEggRndData;
            eM_ChickenSpkData = Resources.Load("Data/EM_ChickenSpkData") as EM_ChickenSpkData;
            eM_ChickenLevelData = Resources.Load("Data/EM_ChickenLevelData") as EM_ChickenLevelData;

            Debug.Log(Application.systemLanguage.ToString());

            // Korean is used only on a Korean system; every other system language gets English.
            if (Application.systemLanguage.ToString() == "Korean")
            {
                EM_GameSystem.GameLanguage = EM_GameSystem.LANGUAGE.KOR;
            }
            else {
                EM_GameSystem.GameLanguage = EM_GameSystem.LANGUAGE.ENG;
            }

            // Keeps the singleton, and with it the Escape handling in Update, alive across scene
            // changes.
            DontDestroyOnLoad(this.gameObject);
		}
		else {
			// Unity defers Destroy, so the rest of this Awake, including the resets and Load
			// below, still runs for the duplicate.
			Destroy(this.gameObject);
		}

        // New-game defaults. Load replaces a group only when its marker key exists, so a first run
        // keeps these values. EggRndLevel must already hold at least two slots.
        EM_GameSystem.eggMoney = 1000f;
        EM_GameSystem.ChickenMaxCount = 10;
        EM_GameSystem.ChickenCurrentCount = 0;
        EM_GameSystem.eggMoneyFarmLevel = 1; 
        EM_GameSystem.FieldLevel = 0;
        EM_GameSystem.eggPerSecond = 0f; 
        EM_GameSystem.eggCurrentPrice = 100f;
        EM_GameSystem.chickenRndLevel = 0;
        EM_GameSystem.ShopCurrentPage = 0;
        EM_GameSystem.EggRndLevel[0] = 0;
        EM_GameSystem.EggRndLevel[1] = 0;
        EM_GameSystem.AdColonyEnable = false;
        EM_GameSystem.feedItemUseCount = 0;
        EM_GameSystem.goldEggCount = 0;
        Load();
    }

    private void Update() {
        
        // Escape opens the quit panel on the object named "EM_GameManager" instead of quitting
        // directly. A scene without that object ignores it.
        if (Input.GetKeyDown(KeyCode.Escape) && GameObject.Find("EM_GameManager") != null)
        {
            GameObject.Find("EM_GameManager").GetComponentInChildren<EM_GameManager>().GameQuitPanelOn();
        }
    }

    /// <summary>
    /// Asks the application to quit, writes all progress through Save, then flushes PlayerPrefs to
    /// disk.
    /// </summary>
    public static void GameQuit() {
        Application.Quit();

        Save();
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Clears stored data through SecurityPlayerPrefs.DeleteAll and flushes PlayerPrefs to disk.
    /// </summary>
    public static void GameQuit_2() {
        SecurityPlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }


    /// <summary>
    /// Requires an object named EM_GameManager with an EM_GameManager component on it or its
    /// children; GameObject.Find returns null otherwise and the call throws.
    /// </summary>
    public static void GameQuitCancle() {
        GameObject.Find("EM_GameManager").GetComponentInChildren<EM_GameManager>().eggMoneyQuitPanel.SetActive(false);
    }

    /// <summary>
    /// Starts a new farm one level higher. Money, fields, chickens, prices, items and counters are
    /// written back to start values, while goldEggCount, saveDayYear and the farm level carry over.
    /// It needs EM_GameManager in the scene and the level table loaded on Instance.
    /// </summary>
    public static void ReStartSetSave() {

        SecurityPlayerPrefs.SetFloat("[E]eggMoney", 1000f);
        SecurityPlayerPrefs.SetInt("[E]ChickenMaxCount", 10);
        SecurityPlayerPrefs.SetInt("[E]FieldLevel", 0);
        SecurityPlayerPrefs.SetInt("[E]goldEggCount", EM_GameSystem.goldEggCount);
        SecurityPlayerPrefs.SetFloat("[E]eggCurrentPrice", 100f);
        SecurityPlayerPrefs.SetInt("[E]chickenRndLevel", 0);
        SecurityPlayerPrefs.SetInt("[E]EggRndLevel_0", 0);
        SecurityPlayerPrefs.SetInt("[E]EggRndLevel_1", 0);

        SecurityPlayerPrefs.SetString("[E]GameTimeSet", "00:00:00");
        SecurityPlayerPrefs.SetString("[E]chickenList", "-0"); // clear
        // Rebuilds EM_GameSystem.skillItemList from the live items before it is stored on the next
        // line.
        GameObject.Find("EM_GameManager").GetComponent<EM_GameManager>().ItemListDataMake();
        SecurityPlayerPrefs.SetString("[E]skillItemList", EM_GameSystem.skillItemList);
        SecurityPlayerPrefs.SetFloat("[E]totalUseMoney", 0f);
        SecurityPlayerPrefs.SetInt("[E]FeverModeEnableLevel", 0);

        // The raised level drives both the bonus price and the fever chance below.
        EM_GameSystem.eggMoneyFarmLevel++;
        SecurityPlayerPrefs.SetInt("[E]eggMoneyFarmLevel", EM_GameSystem.eggMoneyFarmLevel);
        SecurityPlayerPrefs.SetFloat("[E]eggCurrentPriceBuff_2", 0f);
        SecurityPlayerPrefs.SetFloat("[E]eggCurrentPriceBuff_4", 0f);
        SecurityPlayerPrefs.SetInt("[E]couponUseCount", 0);
        SecurityPlayerPrefs.SetInt("[E]feedItemUseCount", 0);


        // Levels 1 to 499 read the table at level minus one. From level 500 on, the price is entry
        // 499 plus one per extra level. For example, level 3 reads List[2], and level 502 gives
        // List[499].bonusPrice + 2. The table therefore needs at least 500 entries.
        if (EM_GameSystem.eggMoneyFarmLevel < 500)
        {
            EM_GameSystem.BounsEggPrice = Instance.eM_ChickenLevelData.List[EM_GameSystem.eggMoneyFarmLevel - 1].bonusPrice;
        }
        else {
            EM_GameSystem.BounsEggPrice = Instance.eM_ChickenLevelData.List[499].bonusPrice + (EM_GameSystem.eggMoneyFarmLevel - 500);
        }

        SecurityPlayerPrefs.SetInt("[E]BounsEggPrice", EM_GameSystem.BounsEggPrice);

        // Fever chance is 10 plus the farm level divided by 5 in integer division, capped at 50.
        // Level 7 gives 10 + 1 = 11, level 200 gives exactly 50, and level 250 would give 60 and
        // is cut to 50.
        EM_GameSystem.FeverModeProbability = 10;
        EM_GameSystem.FeverModeProbability += EM_GameSystem.eggMoneyFarmLevel / 5; //  레벨업할때마다 골든 에그 나올 확률이 상승한다. 

        if (EM_GameSystem.FeverModeProbability >= 50) {
            EM_GameSystem.FeverModeProbability = 50;
        }

        SecurityPlayerPrefs.SetInt("[E]FeverModeProbability", EM_GameSystem.FeverModeProbability);

        // The stamp counts new farms and stops at 3.
        if (EM_GameSystem.saveNewFarmStamp >= 3) {
            EM_GameSystem.saveNewFarmStamp = 3;
        }
        else {
            EM_GameSystem.saveNewFarmStamp++;
        }

        SecurityPlayerPrefs.SetInt("[E]saveNewFarmStamp", EM_GameSystem.saveNewFarmStamp);
        SecurityPlayerPrefs.SetInt("[E]saveDayYear", EM_GameSystem.saveDayYear);

        // These plain copies are the markers Load checks with HasKey; without them the secured
        // values would not be read back. GameTimeSet and chickenList take the in-memory values
        // here.
        PlayerPrefs.SetFloat("eggMoney", EM_GameSystem.eggMoney);
        PlayerPrefs.SetInt("FeverModeProbability", EM_GameSystem.FeverModeProbability);
        PlayerPrefs.SetInt("BounsEggPrice", EM_GameSystem.BounsEggPrice);
        PlayerPrefs.SetString("GameTimeSet", EM_GameSystem.gameTimeSet);
        PlayerPrefs.SetString("chickenList", EM_GameSystem.chickenList);
    }

    /// <summary>
    /// Stores every tracked EM_GameSystem value under its "[E]" key, then writes the plain marker
    /// keys. It does not flush itself; GameQuit calls PlayerPrefs.Save afterwards.
    /// </summary>
    public static void Save() {
        SecurityPlayerPrefs.SetFloat("[E]eggMoney", EM_GameSystem.eggMoney);
        SecurityPlayerPrefs.SetInt("[E]ChickenMaxCount", EM_GameSystem.ChickenMaxCount);
        SecurityPlayerPrefs.SetInt("[E]FieldLevel", EM_GameSystem.FieldLevel);
        SecurityPlayerPrefs.SetInt("[E]goldEggCount", EM_GameSystem.goldEggCount);
        SecurityPlayerPrefs.SetFloat("[E]eggCurrentPrice", EM_GameSystem.eggCurrentPrice);
        SecurityPlayerPrefs.SetFloat("[E]eggBackupPrice", EM_GameSystem.eggBackupPrice);
        SecurityPlayerPrefs.SetFloat("[E]eggCurrentPriceBuff_2", EM_GameSystem.eggCurrentPriceBuff_2);
        SecurityPlayerPrefs.SetFloat("[E]eggCurrentPriceBuff_4", EM_GameSystem.eggCurrentPriceBuff_4);
        SecurityPlayerPrefs.SetInt("[E]chickenRndLevel", EM_GameSystem.chickenRndLevel);
        SecurityPlayerPrefs.SetInt("[E]EggRndLevel_0", EM_GameSystem.EggRndLevel[0]);
        SecurityPlayerPrefs.SetInt("[E]EggRndLevel_1", EM_GameSystem.EggRndLevel[1]);

        SecurityPlayerPrefs.SetString("[E]GameTimeSet", EM_GameSystem.gameTimeSet);
        SecurityPlayerPrefs.SetInt("[E]FeverModeProbability", EM_GameSystem.FeverModeProbability);
        SecurityPlayerPrefs.SetInt("[E]FeverModeEnableLevel", EM_GameSystem.FeverModeEnableLevel);

        SecurityPlayerPrefs.SetInt("[E]BounsEggPrice", EM_GameSystem.BounsEggPrice);

        SecurityPlayerPrefs.SetFloat("[E]totalUseMoney", EM_GameSystem.totalUseMoney);

        // Rebuilds EM_GameSystem.chickenList from the live chickens before it is stored. In a scene
        // with no object named "EM_GameManager", the lists last made or loaded are stored.
        GameObject eM_GameManager_GO = GameObject.Find("EM_GameManager");
        if (eM_GameManager_GO != null) {
            eM_GameManager_GO.GetComponent<EM_GameManager>().ChickenListDataMake();
        }
        SecurityPlayerPrefs.SetString("[E]chickenList", EM_GameSystem.chickenList);

        if (eM_GameManager_GO != null) {
            eM_GameManager_GO.GetComponent<EM_GameManager>().ItemListDataMake();
        }
        SecurityPlayerPrefs.SetString("[E]skillItemList", EM_GameSystem.skillItemList);

        SecurityPlayerPrefs.SetInt("[E]couponUseCount", EM_GameSystem.couponUseCount);
        SecurityPlayerPrefs.SetInt("[E]eggMoneyFarmLevel", EM_GameSystem.eggMoneyFarmLevel);

        SecurityPlayerPrefs.SetInt("[E]saveDayYear", EM_GameSystem.saveDayYear);
        SecurityPlayerPrefs.SetInt("[E]saveNewFarmStamp", EM_GameSystem.saveNewFarmStamp);
        SecurityPlayerPrefs.SetInt("[E]feedItemUseCount", EM_GameSystem.feedItemUseCount);

        // The same plain markers as in ReStartSetSave, written last so Load finds the secured data
        // on the next start.
        PlayerPrefs.SetFloat("eggMoney", EM_GameSystem.eggMoney);
        PlayerPrefs.SetInt("FeverModeProbability", EM_GameSystem.FeverModeProbability);
        PlayerPrefs.SetInt("BounsEggPrice", EM_GameSystem.BounsEggPrice);
        PlayerPrefs.SetString("GameTimeSet", EM_GameSystem.gameTimeSet);
        PlayerPrefs.SetString("chickenList", EM_GameSystem.chickenList);
    }

    /// <summary>
    /// Reads saved progress back into EM_GameSystem group by group. Each group is read only if its
    /// plain marker key exists. The second argument of each SecurityPlayerPrefs read is passed as
    /// that read's default.
    /// </summary>
    public static void Load() {
        if (PlayerPrefs.HasKey("eggMoney")) {
            EM_GameSystem.eggMoney = SecurityPlayerPrefs.GetFloat("[E]eggMoney",12232);
            EM_GameSystem.ChickenMaxCount = SecurityPlayerPrefs.GetInt("[E]ChickenMaxCount",20);
            EM_GameSystem.FieldLevel = SecurityPlayerPrefs.GetInt("[E]FieldLevel",3);
            EM_GameSystem.goldEggCount = SecurityPlayerPrefs.GetInt("[E]goldEggCount",0);
            EM_GameSystem.eggCurrentPrice = SecurityPlayerPrefs.GetFloat("[E]eggCurrentPrice",480);
            EM_GameSystem.eggBackupPrice = SecurityPlayerPrefs.GetFloat("[E]eggBackupPrice",150);
            EM_GameSystem.eggCurrentPriceBuff_2 = SecurityPlayerPrefs.GetFloat("[E]eggCurrentPriceBuff_2",150);
            EM_GameSystem.eggCurrentPriceBuff_4 = SecurityPlayerPrefs.GetFloat("[E]eggCurrentPriceBuff_4",150);
            EM_GameSystem.chickenRndLevel = SecurityPlayerPrefs.GetInt("[E]chickenRndLevel",20);
            EM_GameSystem.EggRndLevel[0] = SecurityPlayerPrefs.GetInt("[E]EggRndLevel_0", 0);
            EM_GameSystem.EggRndLevel[1] = SecurityPlayerPrefs.GetInt("[E]EggRndLevel_1", 0);

            EM_GameSystem.totalUseMoney = SecurityPlayerPrefs.GetFloat("[E]totalUseMoney", 1000);
            EM_GameSystem.eggMoneyFarmLevel = SecurityPlayerPrefs.GetInt("[E]eggMoneyFarmLevel", 1);

            EM_GameSystem.skillItemList = SecurityPlayerPrefs.GetString("[E]skillItemList", "-0-0-0-0-0-0-0");
            EM_GameSystem.couponUseCount = SecurityPlayerPrefs.GetInt("[E]couponUseCount", 0);
            EM_GameSystem.saveNewFarmStamp = SecurityPlayerPrefs.GetInt("[E]saveNewFarmStamp", 0);
            EM_GameSystem.saveDayYear = SecurityPlayerPrefs.GetInt("[E]saveDayYear", 0);
            EM_GameSystem.feedItemUseCount = SecurityPlayerPrefs.GetInt("[E]feedItemUseCount", 0);
        }
        
        // Without a saved fever group, the game starts at probability 10 and enable level 11.
        if (PlayerPrefs.HasKey("FeverModeProbability")) {
            EM_GameSystem.FeverModeProbability = SecurityPlayerPrefs.GetInt("[E]FeverModeProbability", 10);
            EM_GameSystem.FeverModeEnableLevel = SecurityPlayerPrefs.GetInt("[E]FeverModeEnableLevel", 11);
        }
        else {
            EM_GameSystem.FeverModeProbability = 10;
            EM_GameSystem.FeverModeEnableLevel = 11;
        }

        // Without a marker, no bonus is applied.
        if (PlayerPrefs.HasKey("BounsEggPrice")) {
            EM_GameSystem.BounsEggPrice = SecurityPlayerPrefs.GetInt("[E]BounsEggPrice", 150);
        }
        else {
            EM_GameSystem.BounsEggPrice = 0;
        }

        if (PlayerPrefs.HasKey("GameTimeSet")) {
            EM_GameSystem.gameTimeSet = SecurityPlayerPrefs.GetString("[E]GameTimeSet", "01:23:45");
        }
        else {
            EM_GameSystem.gameTimeSet = "00:00:00";
        }

        // isReGameDataLoad is true only when the chicken list marker was found and the list was
        // read back.
        if (PlayerPrefs.HasKey("chickenList")) {
            EM_GameSystem.chickenList = SecurityPlayerPrefs.GetString("[E]chickenList", "1-2-3-4");
            EM_GameSystem.isReGameDataLoad = true;
        }
        else {
            EM_GameSystem.isReGameDataLoad = false;
        }
    }

    /// <summary>
    /// Records the destination on the singleton and switches to EM_LoadingScene. Awake must have
    /// run first so that Instance is not null.
    /// </summary>
    public static void LoadScene(string _nextSceneName) {
        Instance.nextSceneName = _nextSceneName;
        Application.LoadLevel("EM_LoadingScene");
    }

}
