using UnityEngine;
using System.Collections;

public class Mainmenu : BaseScene
{
    static bool mIsFBAsked = false;
    
    protected override void Awake()
    {
        base.Awake();
        PlayerData.defaultData.SaveBackup();
        SoundManager.PlayBGMusic(true, "market_square");
        Map.instance.enabled = false;
        ChartBoostHelper.ShowInstertitial(null);
    }

    protected override void OnGameStart()
    {
        base.OnGameStart();
        
        if (!PlayerData.defaultData.IsFirstGame())
        {
            CompleteDialog.ShowIfNeeded(delegate()
            {
                if (SocialNetworkHelper.IsFacebookSessionValid() == false && GameUtility.IsFeatureUnlocked("fbConnect") && mIsFBAsked == false)
                {
                    mIsFBAsked = true;
                    FBNotification.Show("Connect with friends?", delegate(FBNotification.eResult resultState)
                    {
                        if(resultState == FBNotification.eResult.OK)
                        {
                            SocialNetworkHelper.FacebookLogin(true, delegate(SocialNetworkHelper.eSocialStatus socialStatus) 
                            {
                                NextDialogs();
                           });
                       }
                       else
                       {
                           NextDialogs();
                       }
                    });
                }
                else
                {
                    NextDialogs();
                }
            });
        }
        else
        {
            ShowMap();
            ShowBeginnerTutorial();
        }
    }

    void NextDialogs()
    {
        if (GameUtility.unlockedFeatures != null && GameUtility.unlockedFeatures.Count > 0)
        {
            foreach (string unlocked in GameUtility.unlockedFeatures)
            {
                StartCoroutine(ShowUnlockedDialog(unlocked));
            }
        }
        else
        {
            DailyRewards.ShowIfHasRewards(delegate(DailyRewards.eState obj)
            {
                if (obj == DailyRewards.eState.Ok || obj == DailyRewards.eState.Hide)
                {
                    ShowMap();
                }
            });
        }
    }
    
      void ShowBeginnerTutorial()
      {
      if (!PlayerData.defaultData.GetProgress("1.1", true).isUnlocked) {
      StartBattleTutorial.Show();
      }
      }

    IEnumerator ShowUnlockedDialog(string pUnlocked)
    {
        yield return new WaitForSeconds(0.5f);
        
        switch (pUnlocked)
        {
            case "upgrades":
                DialogBox.Show("Upgrades Unlocked", "Check upgrade section for various upgrades!", delegate(DialogBox.eState status)
                {
                    DailyRewards.ShowIfHasRewards(delegate(DailyRewards.eState obj)
                    {
                        if (obj == DailyRewards.eState.Ok || obj == DailyRewards.eState.Hide)
                        {
                            ShowMap();
                        }
                    });
                });
                break;

            case "lotto":
                DialogBox.Show("Vege Lotto Unlocked", "Grab a vege character now in lotto section!", delegate(DialogBox.eState status){
                    DailyRewards.ShowIfHasRewards(delegate(DailyRewards.eState obj)
                    {
                        if (obj == DailyRewards.eState.Ok || obj == DailyRewards.eState.Hide)
                        {
                            LottoPage.Show();
                        }
                    });
                });
                break;

            case "dic":
                DialogBox.Show("Dictionary Unlocked", "Check out character profiles on dictionary section!", delegate(DialogBox.eState status)
                {
                    PrimaryStat.Hide();
                    DailyRewards.ShowIfHasRewards(delegate(DailyRewards.eState obj)
                    {
                        if (obj == DailyRewards.eState.Ok || obj == DailyRewards.eState.Hide)
                        {
                             ShowMap();
                        }
                    });
                });
                break;

            case "rewards":
                DialogBox.Show("Daily Rewards Unlocked", "Log-in daily for rewards!", delegate(DialogBox.eState status)
                {
                    DailyRewards.ShowIfHasRewards(delegate(DailyRewards.eState obj)
                    {
                        if (obj == DailyRewards.eState.Ok || obj == DailyRewards.eState.Hide)
                        {
                            ShowMap();
                        }
                    });
                });
                break;

            case "store":
                DialogBox.Show("Market Unlocked", "For more XP, Fertilizer and other items visit market!", delegate(DialogBox.eState status) 
                {
                    DailyRewards.ShowIfHasRewards(delegate(DailyRewards.eState obj)
                    {
                        if (obj == DailyRewards.eState.Ok || obj == DailyRewards.eState.Hide)
                        {
                            ShowMap();
                        }
                    });
                });
                break;
        }
    }

    void ShowMap()
    {
        PrimaryStat.Show();
        Page.SetCurrentPage(Map.instance);
    }

    void OnDestroy()
    {
        GameUtility.unlockedFeatures.Clear();
    }

    void OnApplicationQuit()
    {
#if ((UNITY_ANDROID && !UNITY_EDITOR) || !CHARTBOOST_OFFLINE)
        FBScoreSystem.FBScoreSystem.UnInit();
#endif
    }
}
