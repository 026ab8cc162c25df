/*
 * Sends gameplay and purchase analytics events through the GA library's Design and Business calls,
 * building colon-separated event IDs from the stage plus an item or character ID. Every public
 * method first calls Init, which sets the library keys and the device ID as user ID.
 */
using GA;
using GA.API;
using UnityEngine;

public class AnalyticsHelper
{
    private static bool mIsInit = false;

    private static void Init()
    {
        // mIsInit makes later calls return at once, so the settings are applied only on the first
        // event of a run.
        if (mIsInit)
            return;
        mIsInit = true;
        SettingsGA.GameKey = "YOUR_GAME_KEY";
        SettingsGA.SecretKey = "YOUR_SECRET_KEY";
        SettingsGA.SetCustomUserID(SystemInfo.deviceUniqueIdentifier);
    }

    public enum eType
    {
        Cash,
        Coin,
        RealValue,
    }

    public static void DailyUsage()
    {
        Init();
        Design.NewEvent("USAGE:DAILY");
    }

    public static void MarketBought(StoreItem pItem, int pStage)
    {
        Init();
        // The currency is chosen in order: real money, then cash, then coins, so an item priced
        // zero in all three is logged as coins with amount zero.
        if (pItem.realMoneyPrice > 0)
        {
            Business.NewEvent("MARKET:BOUGHT:STAGE" + pStage + ":" + pItem.id, "REAL_MONEY",
                (int) (pItem.realMoneyPrice*100));
        }
        else if (pItem.cashPrice > 0)
        {
            Business.NewEvent("MARKET:BOUGHT:STAGE" + pStage + ":" + pItem.id, "CASH", pItem.cashPrice);
        }
        else
        {
            Business.NewEvent("MARKET:BOUGHT:STAGE" + pStage + ":" + pItem.id, "COINS", pItem.coinsPrice);
        }
    }

    public static void Upgrade(string pItemId, eType pType, float pValue, int pStage)
    {
        Init();
        if (pType == eType.RealValue)
        {
            // Only RealValue is scaled to hundredths, e.g. 1.5 becomes 150; Cash and Coin values
            // are truncated by the int cast, so 2.7 is sent as 2.
            pValue = pValue*100;
        }
        Business.NewEvent("UPGRADE:STAGE" + pStage + ":" + pItemId, pType.ToString(), (int) pValue);
    }

    public static void LevelComplete(bool pWinner, int pStage, int pStar = 0)
    {
        Init();
        if (pWinner)
        {
            Design.NewEvent("BATTLE:STAGE" + pStage + ":STARS:", pStar);
            Design.NewEvent("BATTLE:STAGE" + pStage + ":WIN");
        }
        else
        {
            Design.NewEvent("BATTLE:STAGE" + pStage + ":LOSE");
        }
    }

    public static void Lotto(string pAcquiredChar, bool pIsPremium)
    {
        Init();
        Design.NewEvent("LOTTO:" + (pIsPremium ? "PREMIUM" : "STANDARD") + ":STAGE" + PlayerData.defaultData.lastUnlockedStage + ":" + pAcquiredChar);
    }

    public static void Fusion(string pCharacterID)
    {
        Init();
        Design.NewEvent("FUSION:STAGE" + PlayerData.defaultData.lastUnlockedStage + ":" + pCharacterID);
    }
}
