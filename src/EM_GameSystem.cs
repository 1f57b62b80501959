/// <summary>
/// Static game state shared by every script. EM_DataManager sets the starting values, Load and Save
/// move them to and from the protected storage.
/// </summary>
public static class EM_GameSystem {

	public static class LANGUAGE {
		public const int KOR = 0;
		public const int ENG = 1;
	}

	public static int GameLanguage;
	public static bool GameModeChack;
	public static bool isReGameDataLoad;
	public static string systemPopText = string.Empty;

	public static float eggMoney;
	public static float eggPerSecond;
	public static float eggCurrentPrice;
	public static float eggBackupPrice;
	public static float eggCurrentPriceBuff_2;
	public static float eggCurrentPriceBuff_4;
	public static float totalUseMoney;
	public static int eggMoneyFarmLevel;
	public static int FieldLevel;
	public static int ChickenMaxCount;
	public static int ChickenCurrentCount;
	public static int chickenRndLevel;
	public static int[] EggRndLevel = new int[2];
	public static int ShopCurrentPage;
	public static int goldEggCount;
	public static int feedItemUseCount;
	public static int avaterNumber;
	public static float BoardGamePoint;
	public static string gameTimeSet = "00:00:00";

	// "-count-level-level..." of the hens, "-0" when there are none.
	public static string chickenList = "-0";
	// "-a-b-c-d-e-f-g": the counts of the seven special items.
	public static string skillItemList = "-0-0-0-0-0-0-0";

	public static int BounsEggPrice;
	public static int EggDealNpcNum;
	public static float EggDealPulsValue;
	public static bool isEggDealPulsMode;

	public static bool isFeverMode;
	public static int FeverModeProbability;
	public static int FeverModeEnableLevel;

	public static int couponLoadStatus;
	public static int couponItemCount;
	public static int couponUseCount;

	public static int saveDayYear;
	public static int saveNewFarmStamp;

	public static int eventMiniGameNumber;
	public static bool adsFreeItemMode;
	public static bool AdColonyEnable;
	public static bool ChartBoostEnable;
}
