using System;
using System.Collections.Generic;
using UnityEngine;
using FBScoreSystem;

/// <summary>
/// Holds all Data to be read by the game and load based on the conditions
/// Always Save the Data with backup before terminating the Game
/// </summary>
[ProtoBuf.ProtoContract]
public class GameDatabase
{
    /// <summary>
    /// Reported by UpdateIfAvailable. Started is sent only after a connection check passes, and is
    /// always followed by Success or Failed.
    /// </summary>
    public enum eUpdateStatus
    {
        Started,
        Success,
        Failed
    }
    [HideInInspector]
    [ProtoBuf.ProtoMember(15)]
    public float mVersion = 0.1f;

    /// <summary>
    /// The Database will be used in general
    /// </summary>
    public static GameDatabase active
    {
        get
        {
            // Loaded lazily on first access. Reload and a successful UpdateIfAvailable replace
            // this instance, so callers should not cache the old reference across an update.
            if (mActive == null)
                mActive = Load("gameDB");
            return mActive;
        }
    }

    /// <summary>
    /// Returns a Tower Specified by the start or end AI in the database
    /// </summary>
    /// <param name="pTowerId"></param>
    /// <param name="pIsEnemyTower"></param>
    /// <returns></returns>
    public TowerData GetTowerData(string pTowerId, bool pIsEnemyTower = false)
    {
        // Player towers and enemy towers are separate arrays, so the same id can exist in both
        // with different data.
        var lTowers = pIsEnemyTower ? opponentTowers : mainPlayerTowerUpgrade;
        foreach (var t in lTowers)
        {
            if (t.id == pTowerId)
                return t;
        }
        // A missing tower id is treated as a data error and throws. The other lookups in this
        // class return an empty value instead.
        throw new Exception("Cant find towerdata with " + pTowerId + " id!");
    }

    /// <summary>
    /// Gets the Specific Character based on its set and id
    /// </summary>
    /// <param name="pCharacterSet"></param>
    /// <param name="pCharacterID"></param>
    /// <returns></returns>
    public CharacterData GetCharacterData(string pCharacterSet, string pCharacterID)
    {
        // The set is matched first, so a character id is only found inside the named set.
        foreach (var k in charactersSets)
            if (k.id == pCharacterSet)
                foreach (var j in k.characters)
                    if (j.id == pCharacterID)
                        return j;
        // If nothing matches, a fresh CharacterData is returned instead of null. Callers cannot
        // tell "not found" apart from a real entry by null.
        return new CharacterData();
    }

    public void Backup()
    {
        SerializeUtility.SaveObject(Constant.persistentLocation + "/gameDBBK" + ".bytes", this);
    }

    /// <summary>
    /// Saves into the persistent location as binary
    /// </summary>
    public void Save()
    {
        SerializeUtility.SaveObject(Constant.persistentLocation + "/gameDB" + ".bytes", this);
    }

    public ItemData GetItem(string pItemID)
    {
        foreach (var i in items)
            if (i.id == pItemID)
                return i;
        // Like the other lookups, a miss yields a new ItemData instead of null.
        return new ItemData();
    }

    /// <summary>
    /// Loads from mobile persistent location as binary
    /// </summary>
    /// <param name="pName"></param>
    /// <returns></returns>
    public static GameDatabase Load(string pName)
    {
        // Lookup order: the persistent copy first, then the copy shipped in Resources/Data.
        // Whichever is found is written back to the persistent location so the next start reads it
        // from there.
        GameDatabase lData;
        try
        {
            lData = (GameDatabase) SerializeUtility.LoadObject(Constant.persistentLocation + "/" + pName + ".bytes",
                typeof (GameDatabase));
        }
        catch (Exception e)
        {
            // Read or deserialize errors are only logged. The shipped database then takes over as
            // if no file existed.
            Debug.Log(e.Message);
            lData = null;
        }

        //the file could not be read, so we use the shipped db instead
        if (lData == null)
        {
            var lResource = (TextAsset) Resources.Load("Data/" + pName, typeof (TextAsset));
            if (lResource != null)
            {
                lData = (GameDatabase) SerializeUtility.Deserialize(typeof (GameDatabase), lResource.bytes);
            }

            // This write happens even when the shipped resource was not found.
            SerializeUtility.SaveObject(Constant.persistentLocation + "/" + pName + ".bytes", lData);
        }

        return lData;
    }

    public float version
    {
        get { return mVersion; }
        set { mVersion = value; }
    }

    /// <summary>
    /// Reloads Database;
    /// </summary>
    public void Reload()
    {
        // Reads the persistent copy again, so it reflects the last Save or the last successful
        // server update.
        mActive = Load("gameDB");
    }

    /// <summary>
    /// Holds all data to be saved in the game
    /// </summary>
    [ViewerAttribute(typeof (ObjectArrayViewer2))] [ProtoBuf.ProtoMember(1)]
    public CharacterSetData[] charactersSets;

    /// <summary>
    /// ProtoMember numbers are the wire identity of each field. They are not in declaration order
    /// (19 sits between 7 and 8), and existing numbers must not be renumbered or reused, or saved
    /// and server copies stop deserializing.
    /// </summary>
    [ViewerAttribute(typeof (ObjectArrayViewer3))] [ProtoBuf.ProtoMember(2)]
    public StageData[] stageList;

    [ProtoBuf.ProtoMember(3)]
    public PlayerData defaultMainPlayerData;

    [ProtoBuf.ProtoMember(4)]
    public TowerData[] mainPlayerTowerUpgrade;

    [ProtoBuf.ProtoMember(5)]
    public UpgradeData[] defenseUpgrade;

    [ProtoBuf.ProtoMember(6)]
    public UpgradeData[] attackDamageUpgrade;

    [ProtoBuf.ProtoMember(7)]
    public UpgradeData[] attackRangeUpgrade;

    [ProtoBuf.ProtoMember(19)]
    public UpgradeData[] attackSpeedUpgrade;

    [ProtoBuf.ProtoMember(8)]
    public UpgradeData[] unitEfficiencyUpgrade;

    [ProtoBuf.ProtoMember(9)]
    public WalletLevel[] walletCapacityUpgrade;

    [ProtoBuf.ProtoMember(10)]
    public UpgradeData[] productionSpeed;

    [ProtoBuf.ProtoMember(11)]
    public UpgradeData[] accountingSkill;

    [ProtoBuf.ProtoMember(12)]
    public UpgradeData[] studyingSkill;

    [ProtoBuf.ProtoMember(13)]
    public UpgradeData[] energyCapacity;

    [ViewerAttribute(typeof (ObjectArrayViewer2))] [ProtoBuf.ProtoMember(14)]
    public ItemData[] items;

    [ViewerAttribute(typeof (ObjectArrayViewer2))] [ProtoBuf.ProtoMember(16)]
    public TowerData[] opponentTowers;

    [ViewerAttribute(typeof (ObjectArrayViewer2))] [ProtoBuf.ProtoMember(17)]
    public AIData[] aiList;

    [ProtoBuf.ProtoMember(18)]
    public StampData[] dailyStamps;

    [ProtoBuf.ProtoMember(20)]
    public string[] gameTips;

    [ViewerAttribute(typeof (ObjectArrayViewer2))] [ProtoBuf.ProtoMember(21)]
    public GatchaCategoryData[] gatchas;

    private static GameDatabase mActive;

    /// <summary>
    /// Gets the gatcha.
    /// </summary>
    /// <returns>The gatcha.</returns>
    /// <param name="pID">P I.</param>
    public GatchaCategoryData GetGatcha(string pID)
    {
        // Returns a new empty category when the id is missing. Randomize on that result has no
        // units to draw from.
        foreach (var l in gatchas)
        {
            if (l.id == pID)
                return l;
        }

        return new GatchaCategoryData();
    }

    /// <summary>
    /// Updates if available.
    /// </summary>
    public static void UpdateIfAvailable(Action<eUpdateStatus> pResult)
    {
        // The last update time is stored as a DateTimeOffset string. When none is stored yet,
        // the earliest time is parsed, so the first call goes on to update.
        var lLastUpdate = DateTimeOffset.Parse(PlayerPrefs.GetString("lstupdate", DateTimeOffset.MinValue.ToString()));
        // Updates are throttled to one attempt per 12 hours after the last successful update.
        // Failed attempts do not store a time, so they can be retried on the next call.
        if ((DateTimeOffset.Now - lLastUpdate).TotalHours > 12)
            FBScoreSystem.FBScoreSystem.HasConnection(obj =>
            {
                if (obj)
                {
                    pResult(eUpdateStatus.Started);
                    UpdateFromServer((arg1, arg2) =>
                    {
                        if (arg1 == ParsePlayerPrefs.eResultStatus.Success)
                        {
                            var lDB = arg2;
                            // A null database is not saved, but it still replaces the active one
                            // below. The next access of active then reloads it from disk.
                            if (lDB != null)
                                lDB.Save();
                            mActive = lDB;

                            pResult(eUpdateStatus.Success);

                            // The timestamp is written only after Success has been reported.
                            PlayerPrefs.SetString("lstupdate", DateTimeOffset.Now.ToString());
                        }
                        else
                        {
                            pResult(eUpdateStatus.Failed);
                        }
                    });
                }
                else
                    pResult(eUpdateStatus.Failed);
            }, "http://www.google.com");
        else
            pResult(eUpdateStatus.Failed);
    }

    /// <summary>
    /// Updates from server.
    /// </summary>
    /// <param name="pResult">P result.</param>
    public static void UpdateFromServer(Action<ParsePlayerPrefs.eResultStatus, GameDatabase> pResult = null)
    {
        // The database is stored under one shared key in the "admin" scope, as a string that is
        // converted back to bytes here.
        ParsePlayerPrefs.GetString("vegewarsDB", string.Empty, (arg1, arg2, arg3) =>
        {
            if (arg3 == ParsePlayerPrefs.eResultStatus.Success)
            {
                var lData = SerializeUtility.StringToBytes(arg2);
                // An empty or unconvertible string counts as NoData, not as Failed, so callers can
                // tell "nothing stored" apart from a request error.
                if (lData != null && lData.Length > 0)
                {
                    var lDB = (GameDatabase) SerializeUtility.Deserialize(typeof (GameDatabase), lData);

                    if (pResult != null)
                        pResult(ParsePlayerPrefs.eResultStatus.Success, lDB);
                }
                else
                {
                    if (pResult != null)
                        pResult(ParsePlayerPrefs.eResultStatus.NoData, null);
                }
            }
            else
            {
                if (pResult != null)
                    pResult(ParsePlayerPrefs.eResultStatus.Failed, null);
            }

            Debug.Log(arg1 + "=" + arg3);
        }, "admin", null);
    }

    /// <summary>
    /// Saves to server.
    /// </summary>
    /// <param name="pStatus">P status.</param>
    public void SaveToServer(Action<ParsePlayerPrefs.eResultStatus> pStatus = null)
    {
        // The whole database is serialized and stored as one string under the same key that
        // UpdateFromServer reads.
        var lData = SerializeUtility.Serialize(this);

        var lString = SerializeUtility.BytesToString(lData);

        ParsePlayerPrefs.SetString("vegewarsDB", lString, (arg1, arg2) =>
        {
            Debug.Log(arg1 + "=" + arg2);
            if (pStatus != null)
            {
                pStatus(arg2);
            }
        }, "admin");
    }
}

/// <summary>
/// Gatcha.
/// </summary>
[ProtoBuf.ProtoContract]
public struct GatchaCategoryData
{
    [ProtoBuf.ProtoMember(1)] public string id;

    [ViewerAttribute(typeof (ObjectArrayViewer2))] [ProtoBuf.ProtoMember(2)]
    public GatchaUnitData[] units;

    /// <summary>
    /// Randomize chracter based on upgradeble character
    /// </summary>
    /// <returns></returns>
    public CharacterItemData Randomize()
    {
        // The weighted pool is built once per struct value and then cached. Because this is a
        // struct, a copy made before the first call keeps its own, separate cache.
        if (mRandomizedUnits == null)
        {
            mRandomizedUnits = new List<int>();
            var lLength = units.Length;


            var lPer = 0;
            // Each unit index is added "percentage" times, so weights are relative and need not
            // add up to 100. With weights 3 and 1 the pool is [0,0,0,1], giving unit 0 a 75%
            // chance and unit 1 a 25% chance. A weight of 0 or less excludes the unit.
            for (var i = 0; i < lLength; i++)
            {
                lPer = units[i].percentage;
                for (var j = 0; j < lPer; j++)
                {
                    mRandomizedUnits.Add(i);
                }
            }
        }

        // The pool must not be empty: at least one unit needs a positive percentage.
        var lRandId = mRandomizedUnits[UnityEngine.Random.Range(0, mRandomizedUnits.Count)];

        return units[lRandId].Randomize();
    }

    private List<int> mRandomizedUnits;
}

/// <summary>
/// Gatcha unit.
/// </summary>
[ProtoBuf.ProtoContract]
public struct GatchaUnitData
{
    [ProtoBuf.ProtoMember(1)] public string characterID;

    [ProtoBuf.ProtoMember(2)] public int percentage;

    [ProtoBuf.ProtoMember(3)] public int minLevel;

    [ProtoBuf.ProtoMember(4)] public int maxLevel;
    
    public CharacterItemData Randomize()
    {
        // Unity's integer Random.Range excludes the upper bound, so one is added to draw the level
        // from minLevel to maxLevel. When maxLevel is below minLevel, maxLevel is used as-is.
        if (maxLevel - minLevel >= 0)
            return new CharacterItemData(characterID, UnityEngine.Random.Range(minLevel, maxLevel + 1));
        return new CharacterItemData(characterID, maxLevel);
    }
}

/// <summary>
/// Item data.
/// </summary>
[ProtoBuf.ProtoContract]
public class ItemData
{
    [ProtoBuf.ProtoMember(1)] public string id;

    [ProtoBuf.ProtoMember(2)] public string name;

    [ProtoBuf.ProtoMember(3)] public string description;

    [ProtoBuf.ProtoMember(4)] public ValueData[] values;

    /// <summary>
    /// Gets the value with the specified name
    /// </summary>
    /// <returns><c>true</c> if the value was found; otherwise, <c>false</c>.</returns>
    /// <param name="pName">P name.</param>
    /// <param name="pValue">P value.</param>
    public bool GetValue(string pName, out ValueData pValue)
    {
        // Names are matched in order, so the first entry with a given name wins.
        foreach (var v in values)
        {
            if (v.name == pName)
            {
                pValue = v;
                return true;
            }
        }
        // On a miss, the out value is still assigned with a new ValueData, as C# requires for out
        // parameters.
        pValue = new ValueData();
        return false;
    }
}

/// <summary>
/// Player data.
/// </summary>
[ProtoBuf.ProtoContract]
public class PlayerData
{
    private static PlayerData mDefault;

    [ProtoBuf.ProtoMember(1)] public string id;

    [ProtoBuf.ProtoMember(2)] public string name;

    [ProtoBuf.ProtoMember(3)] public int energy;

    [ProtoBuf.ProtoMember(4)] public int experience;

    [ProtoBuf.ProtoMember(5)] public int cash;

    [ProtoBuf.ProtoMember(6)] public string[] itemsID;

    /// <summary>
    /// Upgrades
    /// </summary>
    [ProtoBuf.ProtoMember(9)] public int walletCapacity;

    /// <summary>
    /// Stored as a float but cast to int when used as an index in GetGenRateUpgrade, so a
    /// fractional part is ignored.
    /// </summary>
    [ProtoBuf.ProtoMember(10)] public float generationRateLevel;

    [ProtoBuf.ProtoMember(8)] public int towerLevel;

    [ProtoBuf.ProtoMember(14)] public int defenseLevel;

    [ProtoBuf.ProtoMember(15)] public int attackDmgLevel;

    [ProtoBuf.ProtoMember(16)] public int attackRangeLevel;

    [ProtoBuf.ProtoMember(23)] public int attackSpeedLevel;

    [ProtoBuf.ProtoMember(17)] public int unitEfficiencyLevel;

    [ProtoBuf.ProtoMember(18)] public int accountingLevel;

    [ProtoBuf.ProtoMember(19)] public int studyingLevel;

    [ProtoBuf.ProtoMember(20)] public int energyLevel;

    [ProtoBuf.ProtoMember(11)] public int totalLogin;

    [ProtoBuf.ProtoMember(12)] public string lastLoginDate;

    /// <summary>
    /// End upgrades
    /// </summary>
    [ProtoBuf.ProtoMember(7)]
    [HideInInspector]
    public StageProgress[] stageProgress = new StageProgress[0];

    [ProtoBuf.ProtoMember(13)]
    public CharacterUpgradeData[] characterUpgrade = new CharacterUpgradeData[0];

    [ProtoBuf.ProtoMember(21)]
    public CharacterItemData[] characterInventory;

    [ProtoBuf.ProtoMember(22)]
    public int lastUnlockedStage;

    [ProtoBuf.ProtoMember(24)]
    public ValueData[] otherValues = new ValueData[0];

    private static bool mIsLoaded = false;

    /// <summary>
    /// This the default or active player data
    /// </summary>
    public static PlayerData defaultData
    {
        get
        {
            // The player file is keyed by the device id and loaded once per run. If reading
            // throws, the "BK" backup copy is loaded and written back as the main file.
            if (!mIsLoaded)
            {
                try
                {
                    mDefault = Load(SystemInfo.deviceUniqueIdentifier);
                    // The id is set again after loading, so the backup copy, which was saved under
                    // the "BK" id, saves to the main file from now on.
                    mDefault.id = SystemInfo.deviceUniqueIdentifier;
                }
                catch (Exception e)
                {
                    Debug.Log("DATA WAS CORRUPTED AND NOW LOADING FROM BACKUP " + e.Message + e.StackTrace);
                    mDefault = Load(SystemInfo.deviceUniqueIdentifier + "BK");
                    mDefault.id = SystemInfo.deviceUniqueIdentifier;
                    mDefault.Save();
                }
                mIsLoaded = true;
                // After each first load the backup is refreshed. A good main file therefore always
                // overwrites the previous backup.
                mDefault.SaveBackup();
            }
            return mDefault;
        }
    }

    /// <summary>
    /// Gets the value from the PlayerPref serialize so that we get a little bit security
    /// </summary>
    /// <param name="pKey">P key.</param>
    /// <param name="pDefaultValue">P default value.</param>
    public string GetStrValue(string pKey, string pDefaultValue = "")
    {
        // Keys are matched in order and the first match wins. The setters below keep keys unique.
        foreach (var s in otherValues)
            if (s.name == pKey)
                return s.strValue;
        return pDefaultValue;
    }

    /// <summary>
    /// Gets the value from the PlayerPref serialize so that we get a little bit security
    /// </summary>
    /// <param name="pKey">P key.</param>
    /// <param name="pDefaultValue">P default value.</param>
    public float GetFltValue(string pKey, float pDefaultValue = 0)
    {
        foreach (var s in otherValues)
            if (s.name == pKey)
                return s.fltValue;
        return pDefaultValue;
    }

    /// <summary>
    /// Sets the value from the PlayerPref serialize so that we get a little bit security
    /// </summary>
    /// <param name="pKey">P key.</param>
    /// <param name="pValue">P value.</param>
    public void SetStrValue(string pKey, string pValue)
    {
        int i = 0;
        foreach (var s in otherValues)
        {
            if (s.name == pKey)
            {
                // Updates the existing entry through its array index, so a key is never added
                // twice.
                otherValues[i].strValue = pValue;
                return;
            }
            i++;
        }
        // A key that is not found is appended by growing the array by one.
        Array.Resize<ValueData>(ref otherValues, otherValues.Length + 1);
        otherValues[otherValues.Length - 1] = new ValueData()
        {
            name = pKey,
            strValue = pValue
        };
    }

    /// <summary>
    /// Sets the value from the PlayerPref serialize so that we get a little bit security
    /// </summary>
    /// <param name="pKey">P key.</param>
    /// <param name="pValue">P value.</param>
    public void SetFltValue(string pKey, float pValue)
    {
        int i = 0;
        foreach (var s in otherValues)
        {
            if (s.name == pKey)
            {
                otherValues[i].fltValue = pValue;
                return;
            }
            i++;
        }
        Array.Resize<ValueData>(ref otherValues, otherValues.Length + 1);
        otherValues[otherValues.Length - 1] = new ValueData()
        {
            name = pKey,
            fltValue = pValue
        };
    }

    /// <summary>
    /// Determines if this playerdata is enough for the specified values
    /// </summary>
    /// <returns><c>true</c> if this instance has enough cash the specified pCashExpense; otherwise, <c>false</c>.</returns>
    /// <param name="pCashExpense">P cash expense.</param>
    public bool HasEnoughCash(int pCashExpense)
    {
        // Equivalent to cash >= pCashExpense. A negative expense always passes.
        if (this.cash - pCashExpense >= 0)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Determines if this instance has enough coins the specified pCoinsExpense.
    /// </summary>
    /// <returns><c>true</c> if this instance has enough coins the specified pCoinsExpense; otherwise, <c>false</c>.</returns>
    /// <param name="pCoinsExpense">P coins expense.</param>
    public bool HasEnoughCoins(int pCoinsExpense)
    {
        // The coin check compares against the experience field.
        if (this.experience - pCoinsExpense >= 0)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Save the playerdata in mobile, saved as binary for security purpose!
    /// Do this everytime you edit the data so that it would not revert to orginal data
    /// </summary>
    public void Save()
    {
        // The file name is the id itself. This is why a backup only needs a different id to land
        // in its own file.
        SerializeUtility.SaveObject(Application.persistentDataPath + "/" + this.id, this);
    }

    public void SaveBackup()
    {
        // Clone copies the array fields by reference, so the backup instance shares its arrays
        // with this one. Only the serialized file on disk is independent.
        var lData = Clone();
        lData.id = id + "BK";
        lData.Save();
    }

    /// <summary>
    /// Upgrades the character
    /// </summary>
    /// <param name="pCharacterSet">P character set.</param>
    /// <param name="pCharacterID">P character I.</param>
    public void UpgradeCharacter(string pCharacterSet, string pCharacterID)
    {
        for (var i = 0; i < characterUpgrade.Length; i++)
        {
            if (characterUpgrade[i].characterID == pCharacterID)
            {
                // Found: the count goes up by one. Not found: a new entry is created with count 0,
                // then raised to 1.
                characterUpgrade[i].upgradeCount++;
                return;
            }
        }
        AddCharacterUpgrade(pCharacterSet, pCharacterID);
        characterUpgrade[characterUpgrade.Length - 1].upgradeCount++;
    }

    /// <summary>
    /// Gets the character upgrade count.
    /// Does not include orginal data
    /// </summary>
    /// <returns>The character upgrade count.</returns>
    /// <param name="pCharacterSet">P character set.</param>
    /// <param name="pCharacterID">P character I.</param>
    public int GetCharacterUpgradeCount(string pCharacterSet, string pCharacterID)
    {
        foreach (var c in characterUpgrade)
        {
            if (c.characterID == pCharacterID)
                return c.upgradeCount;
        }
        // A lookup miss has a side effect: it creates an entry with count 0 and unlock state, so
        // this call changes the data that Save writes.
        AddCharacterUpgrade(pCharacterSet, pCharacterID);
        return 0;
    }

    private void AddCharacterUpgrade(string pCharacterSet, string pCharacterID, bool pIsUnlocked = false)
    {
        var lData = new CharacterUpgradeData();
        lData.characterID = pCharacterID;
        lData.upgradeCount = 0;
        // Characters of rank 0 always start unlocked, whatever pIsUnlocked says.
        if (GameDatabase.active.GetCharacterData(pCharacterSet, pCharacterID).rank == 0)
            lData.isUnLocked = true;
        else
            lData.isUnLocked = pIsUnlocked;
        Array.Resize<CharacterUpgradeData>(ref characterUpgrade, characterUpgrade.Length + 1);
        characterUpgrade[characterUpgrade.Length - 1] = lData;
    }

    /// <summary>
    /// Gets the character data.
    /// </summary>
    /// <param name="pID">P I.</param>
    /// <param name="pCharacterSet">P character set.</param>
    public CharacterData GetCharacterData(string pID, string pCharacterSet)
    {
        // The level is the player's upgrade count, so 0 means the base data from the database.
        var lLevel = GetCharacterUpgradeCount(pCharacterSet, pID);

        return GetCharacterDataFromLevel(lLevel, pID, pCharacterSet);
    }

    /// <summary>
    /// Gets the character data from level.
    /// </summary>
    /// <returns>The character data from level.</returns>
    /// <param name="pLevel">P level.</param>
    /// <param name="pID">P I.</param>
    /// <param name="pCharacterSet">P character set.</param>
    public CharacterData GetCharacterDataFromLevel(int pLevel, string pID, string pCharacterSet)
    {
        var lSet = GameDatabase.active.GetCharacterData(pCharacterSet, pID);
        return lSet.GetUpgradeData(pLevel);
    }

    /// <summary>
    /// Gets the character unlocked.
    /// </summary>
    /// <returns><c>true</c>, if character unlocked was gotten, <c>false</c> otherwise.</returns>
    /// <param name="pId">P identifier.</param>
    public bool GetCharacterUnlocked(string pId)
    {
        foreach (var c in characterUpgrade)
        {
            if (c.characterID == pId)
                return c.isUnLocked;
        }
        return false;
    }

    /// <summary>
    /// Sets the character unlocked.
    /// </summary>
    /// <param name="pId">P identifier.</param>
    /// <param name="pIsUnlocked">If set to <c>true</c> p is unlocked.</param>
    public void SetCharacterUnlocked(string pId, bool pIsUnlocked)
    {
        for (var i = 0; i < characterUpgrade.Length; i++)
        {
            if (characterUpgrade[i].characterID == pId)
            {
                characterUpgrade[i].isUnLocked = pIsUnlocked;
                return;
            }
        }
        // When no entry exists yet, the new entry is created under the Constant.protagonistType
        // set, not the caller's set.
        AddCharacterUpgrade(Constant.protagonistType, pId, pIsUnlocked);
    }

    /// <summary>
    /// Reset the current playerdata to default values
    /// </summary>
    public void Reset()
    {
        // Starts from the database default player, keeps this device's id, and fills energy from
        // the first energy-capacity level. The result replaces the cached default player.
        var lData = GameDatabase.active.defaultMainPlayerData.Clone();
        lData.energy = (int) GameDatabase.active.energyCapacity[0].value;
        lData.id = this.id;
        lData.Save();
        mDefault = lData;
    }

    /// <summary>
    /// Gets the from stage by id
    /// </summary>
    /// <param name="pId"></param>
    /// <returns></returns>
    public StageProgress GetProgress(string pId, bool pCreateIfNotExist = false)
    {
        // StageProgress is a struct, so the returned value is a copy. Changes must be written back
        // with SetProgress.
        foreach (var i in stageProgress)
        {
            if (i.id == pId)
                return i;
        }

        if (pCreateIfNotExist)
        {
            if (stageProgress != null)
                Array.Resize<StageProgress>(ref stageProgress, stageProgress.Length + 1);
            else
                stageProgress = new StageProgress[1];

            // With pCreateIfNotExist, a locked entry for the id is appended and returned. Without
            // it, a default value is returned and nothing is stored.
            var lNewProg = StageProgress.defaultInstance;
            lNewProg.id = pId;
            lNewProg.isUnlocked = false;
            stageProgress[stageProgress.Length - 1] = lNewProg;
            return lNewProg;
        }

        return StageProgress.defaultInstance;
    }

    /// <summary>
    /// Sets the progress of a level
    /// </summary>
    /// <param name="pId"></param>
    /// <param name="pProgress"></param>
    public void SetProgress(string pId, StageProgress pProgress)
    {
        // Replaces the first entry with the same id, or appends one if there is none.
        var i = 0;
        foreach (var j in stageProgress)
        {
            if (j.id == pId)
            {
                stageProgress[i] = pProgress;
                return;
            }
            ++i;
        }
        Array.Resize<StageProgress>(ref stageProgress, i + 1);
        stageProgress[i] = pProgress;
    }

    /// <summary>
    /// Loads the player data from mobile
    /// </summary>
    /// <param name="pID"></param>
    /// <returns></returns>
    public static PlayerData Load(string pID)
    {
        var lData = (PlayerData) SerializeUtility.LoadObject(Application.persistentDataPath + "/" + pID,
            typeof (PlayerData));
        // A missing file creates a new player from the database defaults and saves it right away.
        // From then on the file exists.
        if (lData == null)
        {
            lData = GameDatabase.active.defaultMainPlayerData.Clone();
            // Energy starts at the value of the first energy-capacity level.
            lData.energy = (int) GameDatabase.active.energyCapacity[0].value;
            lData.id = pID;
            lData.Save();
        }
        return lData;
    }

    /// <summary>
    /// Gets the defense upgrade.
    /// </summary>
    /// <returns>The defense upgrade.</returns>
    public UpgradeData GetDefenseUpgrade()
    {
        // Each upgrade getter uses the stored level directly as an array index. Levels must stay
        // below the length of the matching database array, or an IndexOutOfRangeException is
        // thrown.
        return GameDatabase.active.defenseUpgrade[defenseLevel];
    }

    /// <summary>
    /// Gets the attack damage upgrade.
    /// </summary>
    /// <returns>The attack damage upgrade.</returns>
    public UpgradeData GetAttackDMGUpgrade()
    {
        return GameDatabase.active.attackDamageUpgrade[attackDmgLevel];
    }

    /// <summary>
    /// Gets the attack speed upgrade.
    /// </summary>
    /// <returns>The attack speed upgrade.</returns>
    public UpgradeData GetAttackSpeedUpgrade()
    {
        return GameDatabase.active.attackSpeedUpgrade[attackSpeedLevel];
    }

    /// <summary>
    /// Gets the attack range upgrade.
    /// </summary>
    /// <returns>The attack range upgrade.</returns>
    public UpgradeData GetAttackRangeUpgrade()
    {
        return GameDatabase.active.attackRangeUpgrade[attackRangeLevel];
    }

    /// <summary>
    /// Gets the unit efficiency upgrade.
    /// </summary>
    /// <returns>The unit efficiency upgrade.</returns>
    public UpgradeData GetUnitEfficiencyUpgrade()
    {
        return GameDatabase.active.unitEfficiencyUpgrade[unitEfficiencyLevel];
    }

    /// <summary>
    /// Gets the wallet capacity upgrade.
    /// </summary>
    /// <returns>The wallet capacity upgrade.</returns>
    public WalletLevel GetWalletCapacityUpgrade()
    {
        return GameDatabase.active.walletCapacityUpgrade[walletCapacity];
    }

    /// <summary>
    /// Gets the gen rate upgrade.
    /// </summary>
    /// <returns>The gen rate upgrade.</returns>
    public UpgradeData GetGenRateUpgrade()
    {
        return GameDatabase.active.productionSpeed[(int) generationRateLevel];
    }

    /// <summary>
    /// Gets the accounting upgrade.
    /// </summary>
    /// <returns>The accounting upgrade.</returns>
    public UpgradeData GetAccountingUpgrade()
    {
        return GameDatabase.active.accountingSkill[accountingLevel];
    }

    /// <summary>
    /// Gets the studying upgrade.
    /// </summary>
    /// <returns>The studying upgrade.</returns>
    public UpgradeData GetStudyingUpgrade()
    {
        return GameDatabase.active.studyingSkill[studyingLevel];
    }

    /// <summary>
    /// Gets the energy upgrade.
    /// </summary>
    /// <returns>The energy upgrade.</returns>
    public UpgradeData GetEnergyUpgrade()
    {
        return GameDatabase.active.energyCapacity[energyLevel];
    }

    /// <summary>
    /// clone
    /// </summary>
    /// <returns></returns>
    public PlayerData Clone()
    {
        // This is a shallow copy. Arrays such as stageProgress, characterUpgrade and otherValues
        // are shared with the source, not copied.
        return new PlayerData()
        {
            id = this.id,
            name = this.name,
            energy = this.energy,
            experience = this.experience,
            cash = this.cash,
            itemsID = this.itemsID,
            walletCapacity = this.walletCapacity,
            generationRateLevel = this.generationRateLevel,
            towerLevel = this.towerLevel,
            defenseLevel = this.defenseLevel,
            attackDmgLevel = this.attackDmgLevel,
            attackRangeLevel = this.attackRangeLevel,
            attackSpeedLevel = this.attackSpeedLevel,
            unitEfficiencyLevel = this.unitEfficiencyLevel,
            accountingLevel = this.accountingLevel,
            studyingLevel = this.studyingLevel,
            energyLevel = this.energyLevel,
            stageProgress = stageProgress,
            totalLogin = this.totalLogin,
            lastLoginDate = this.lastLoginDate,
            characterUpgrade = this.characterUpgrade,
            characterInventory = this.characterInventory,
            lastUnlockedStage = this.lastUnlockedStage,
            otherValues = otherValues
        };
    }

    /// <summary>
    /// Determines whether this instance is first game.
    /// </summary>
    /// <returns><c>true</c> if this instance is first game; otherwise, <c>false</c>.</returns>
    public bool IsFirstGame()
    {
        // Any unlocked stage above 0 means the player has played before.
        if (this.lastUnlockedStage > 0)
            return false;
        else
            return true;
    }
}

/// <summary>
/// StageData acts as the level data it holds the information of the Level itself and AI is only part of the data
/// </summary>
[ProtoBuf.ProtoContract]
public struct StageData
{
    /// <summary>
    /// Will return the AI data from the aiList on the database
    /// </summary>
    /// <returns></returns>
    public AIData GetAIData()
    {
        foreach (var aiData in GameDatabase.active.aiList)
        {
            if (aiData.id == this.aiDataID)
                return aiData;
        }
        return default(AIData);
    }

    /// <summary>
    /// Gets the Gatcha of this stage
    /// </summary>
    /// <returns>The gatcha.</returns>
    /// <param name="pIsPremium">If set to <c>true</c> p is premium. Normal or Premium Gatcha</param>
    public GatchaCategoryData GetGatcha(bool pIsPremium = false)
    {
        // A null or empty id for the chosen tier falls back to the last gatcha in the database, so
        // gatchas must not be empty.
        var lId = pIsPremium ? gatchaIdPremium : gatchaId;
        if (lId != null && lId.Length > 0)
            return GameDatabase.active.GetGatcha(lId);
        return GameDatabase.active.gatchas[GameDatabase.active.gatchas.Length - 1];
    }

    [ProtoBuf.ProtoMember(1)] public string id;

    [ProtoBuf.ProtoMember(2)] public string name;

    [ProtoBuf.ProtoMember(3)] public string description;

    [ProtoBuf.ProtoMember(4)] public int energyConsumption;

    [ProtoBuf.ProtoMember(5)] public float latitude;

    [ProtoBuf.ProtoMember(6)] public float longitude;

    [ProtoBuf.ProtoMember(7)] public int opponentTower;

    [ProtoBuf.ProtoMember(8)] public float towerDistance;

    [ProtoBuf.ProtoMember(9)] public int expAward;

    [ProtoBuf.ProtoMember(10)] public string aiDataID;

    [ProtoBuf.ProtoMember(11)] public string locationName;

    [ProtoBuf.ProtoMember(12)] public float idealPlaytime;

    [ProtoBuf.ProtoMember(13)] public int goalPoints;

    [ProtoBuf.ProtoMember(14)] public string opponentTowerType;

    [ProtoBuf.ProtoMember(15)] public string[] characterUnlocked;

    [ProtoBuf.ProtoMember(16)] public string gatchaId;

    [ProtoBuf.ProtoMember(17)] public string gatchaIdPremium;
}

/// <summary>
/// StageProgress data will hold the information of the Progress of the Player on a certain Level
/// </summary>
[ProtoBuf.ProtoContract]
public struct StageProgress
{
    public static StageProgress defaultInstance
    {
        get
        {
            var l = new StageProgress();
            l.isUnlocked = false;
            return l;
        }
    }

    /// <summary>
    /// Fo Achievement
    /// </summary>
    /// <param name="pPoints"></param>
    /// <param name="pGameTime"></param>
    public static int ComputeScore(int pPoints, float pGameTime)
    {
        float lFlt;
        // Reduces to 10000 / pGameTime plus the points. For example, 100 seconds and 500 points
        // give 100 + 500 = 600. A game time of 0 makes the float division infinite before the int
        // cast.
        lFlt = 300f / pGameTime * 10000f / 300f;
        return (int) lFlt + pPoints;
    }

    /// <summary>
    /// For Victory Stars
    /// </summary>
    /// <param name="pTargetPoints"></param>
    /// <param name="pPoints"></param>
    /// <param name="pGameTime"></param>
    public static int ComputeStar(int pTargetPoints, int pPoints, float pGameTime)
    {
        // Two halves are added and then truncated. Reaching the target is worth 1.5, otherwise
        // 0.5. A time under 120 is worth 1.5, under 180 is worth 1, otherwise 0.5. Target met in
        // 100 seconds gives 3 stars. Missed at 200 seconds gives (int)1.0 = 1. Target met at 150
        // seconds gives (int)2.5 = 2.
        var lFlt = pPoints >= pTargetPoints ? 1.5f : .5f;
        float f = .5f;

        if (pGameTime < 120)
            f = 1.5f;
        else if (pGameTime < 180)
            f = 1;
        return (int) (f + lFlt);
    }

    [ProtoBuf.ProtoMember(1)] public string id;

    [ProtoBuf.ProtoMember(2)] public bool isUnlocked;

    [ProtoBuf.ProtoMember(3)] public int points;

    [ProtoBuf.ProtoMember(4)] public int stars;

    [ProtoBuf.ProtoMember(5)] public float gameTime;
}

[ProtoBuf.ProtoContract]
public struct TowerData : IData
{
    public int GetMaxUpgrade()
    {
        if (upgrades == null)
            return 0;
        else
            return upgrades.Length;
    }

    /// <summary>
    /// Gets the upgradeble version of TowerData
    /// </summary>
    /// <param name="pLevel"></param>
    /// <returns></returns>
    public TowerData GetUpgradeData(int pLevel)
    {
        // Level 0 is the base tower. Level n takes its values from upgrades[n-1], so valid levels
        // run from 0 to GetMaxUpgrade().
        if (pLevel > 0)
        {
            // A struct copy, so the stored tower data is never changed.
            var l = this;
            var u = upgrades[pLevel - 1];
            l.towerHitpoints = u.hitpoints;
            l.requiredCash = u.requiredCash;
            l.requiredCoins = u.requiredCoins;
            l.deployLimit = u.deployLimit;
            l.buildTime = u.upgradeTime;
            return l;
        }
        else
            return this;
    }

    [ProtoBuf.ProtoMember(3)] public string id;
    [ProtoBuf.ProtoMember(4)] public string description;

    [ProtoBuf.ProtoMember(1)] public float towerHitpoints;

    [ProtoBuf.ProtoMember(2)] public string avatar;

    [ProtoBuf.ProtoMember(5)] public int requiredCoins;

    [ProtoBuf.ProtoMember(6)] public int requiredCash;

    [ProtoBuf.ProtoMember(7)] public int deployLimit;

    [ProtoBuf.ProtoMember(8)] public float buildTime;

    [ProtoBuf.ProtoMember(9)] public TowerUpgradeData[] upgrades;

    [ProtoBuf.ProtoMember(10)] public int points;
}
