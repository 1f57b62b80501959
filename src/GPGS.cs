/*
 * Connects the game to Google Play Games. Awake activates the platform and keeps the object across
 * scene loads, and Start waits three seconds before signing in. A successful first sign-in submits
 * the farm level and calls ParseSave on UnityParseManager. The score and achievement methods
 * report only while the local user is authenticated, and the other methods open leaderboard or
 * achievement screens. Report results are received but not acted on.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using UnityEngine.UI;

public class GPGS : MonoBehaviour
{
    // **** Public **** //
    public Text gp_Text;
    public GameObject eM_ParseManager_GO;
    // **** Public **** //
    
    // **** Private **** //
    string m_strLeaderBoard = "LEADERBOARD_ID_GAME_POINT";

    string m_strLeaderBoard_2 = "LEADERBOARD_ID_TOTAL_TIME";
    // **** Private **** //


    // **** Awake **** //
    void Awake()
    {
        GPGSActivate();

        DontDestroyOnLoad(gameObject);
    }
    // **** Awake **** //

    // GPGS 초기화
    public void GPGSActivate()
    {
        PlayGamesPlatform.Activate();
    }

    void Start()
    {
        // Invoke finds LogIn by its name string, so renaming that method stops the delayed sign-in
        // without a compile error.
        Invoke("LogIn",3.0f);
    }

    // 최초 로그인
    public void LogIn()
    {
        Social.localUser.Authenticate((bool success) => {

            if (success)
            {
                // 리더보드
                SendBoardLevelScore();

                // Parse (Title 항목에 기기만 로그인 상태이고, 계정 로그인이 안된 기기가 발생하여서 계정 기본 로그인 추가)
                eM_ParseManager_GO.GetComponent<UnityParseManager>().ParseSave(8000.0f);
            }
            else
            {
                Debug.Log("Login Fail !!");
            }
        });
    }
    //리저트창에서 로그인했을 때
    public void LogInResultSave()
    {
        Social.localUser.Authenticate((bool success) => {

            if (success)
            {
                ShowLeaderBoard();
            }
            else
            {
                Debug.Log("Login Fail !!");
            }
        });
    }
    public void SendBoardScore()
    {
        if (Social.localUser.authenticated)
        {
            // The cast to int drops any fraction of BoardGamePoint.
            Social.ReportScore((int)EM_GameSystem.BoardGamePoint, m_strLeaderBoard, (bool success) => {

                if (success)
                {

                }
                else
                {

                }
            });
        }
    }

    public void SendBoardScore_2(float totalTime)
    {
        if (Social.localUser.authenticated)
        {
            // Seconds are scaled to whole milliseconds, e.g. 12.3456 gives 12345.6, which
            // truncates to 12345.
            Social.ReportScore((int)(totalTime*1000), m_strLeaderBoard_2, (bool success) => {

                if (success)
                {

                }
                else
                {

                }
            });
        }
    }

    public void SendBoardLevelScore()
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(EM_GameSystem.eggMoneyFarmLevel , "LEADERBOARD_ID_FARM_LEVEL", (bool success) => {

                if (success)
                {

                }
                else
                {

                }
            });
        }
    }

    

    public void ReportAchievement(int QuestNum)
    {
        string qnumid = string.Empty;

        // Quest numbers 1 to 6 map to achievement IDs; any other number leaves qnumid unset.
        switch(QuestNum)
        {
            case 1:
                qnumid = "ACHIEVEMENT_ID_1";
                break;

            case 2:
                qnumid = "ACHIEVEMENT_ID_2";
                break;

            case 3:
                qnumid = "ACHIEVEMENT_ID_3";
                break;

            case 4:
                qnumid = "ACHIEVEMENT_ID_4";
                break;

            case 5:
                qnumid = "ACHIEVEMENT_ID_5";
                break;

            case 6:
                qnumid = "ACHIEVEMENT_ID_6";
                break;
        }


        if (Social.localUser.authenticated)
        {
            // A progress of 100 marks the achievement as fully unlocked.
            Social.ReportProgress(qnumid, 100.0f, (bool success) =>
            {
                if (success)
                {
                }
                else
                {
                }
            });
        }
    }
    
    public void ShowLeaderBoardInfo()
    {
        Social.localUser.Authenticate((bool success) => {

            if (success)
            {
                Debug.Log("Authentication successful");
                string userInfo = "Username: " + Social.localUser.userName +
                  "\nUser ID: " + Social.localUser.id +
                  "\nIsUnderage: " + Social.localUser.underage;
                gp_Text.text = userInfo;
            }

            else
            {
                gp_Text.text = "Authentication failed";
            }
        });
    }

    public void ShowLeaderBoard()
    {
        // This opens the total-time board; LogInResultSave calls it after a successful sign-in.
        PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_TOTAL_TIME");
    }

    public void ShowLeaderBoard_2()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_FARM_LEVEL");
    }

    public void ShowAchievement()
    {
        Social.ShowAchievementsUI();
    }

    /// <summary>
    /// The cast holds only because Activate in Awake made PlayGamesPlatform the active social
    /// platform.
    /// </summary>
    public void SpecialShowLeaderBoard()
    {
        ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(m_strLeaderBoard);
    }

    public void SignOut()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
    }
}
