/*
 * Pools and spawns the characters of one type for one PlayerIngame owner. Init works out the stats
 * lazily the first time data, deployLimit or generationRate is read. It scales the stats for the
 * item's level by the player's upgrades, using the level-0 stats as the base. DeployCharacter
 * either reuses a pooled instance or builds a new one from its prefab, then gives it to the
 * spawning tower. When the character unspawns, OnCharacterUnspawn returns it to the pool five
 * seconds later, or destroys it if the pool is full. owner and characterItem must be set before
 * the first deploy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharacterHandler:MonoBehaviour {
    public PlayerIngame owner;

    public CharacterItemData characterItem;

    private string characterID;

    public bool hasPointCounter;
    public bool isEvolve;

    /// <summary>
    /// Limit on pooled inactive instances, and the starting size of both lists.
    /// </summary>
    private static int CAPACITY = 10;

    private CharacterData mCharData;
    private bool mIsLoadedData;
    private Tower mTowerSpawner;
    private bool mIsCharDataInit;
    private bool mIsOpponent;

    public List<Destructable> activeCharacters=new List<Destructable>(CAPACITY);
    private List<Destructable> inactiveCharacters=new List<Destructable>(CAPACITY-1);

    private float mLastSpawnedTime;

    private int mLimit;
    private float mGenerationRate;
    private int mDeployValue;

    /// <summary>
    /// The nearness counters are static, so every handler shares them: one counter cycles for the
    /// opponent's side and one for the player's side. Both start at enum index 1.
    /// </summary>
    private static System.Array mNearnessValues=System.Enum.GetValues(typeof(eNearness));
    static int mNearnessMain=1;
    static int mNearnessOpponent=1;

    private Color mMinimapObjectColor=Constant.protagonistColor;

    public int activeCount {
        get {
            return activeCharacters.Count;
        }
    }

    public float lastSpawnedTime {
        get {
            return mLastSpawnedTime;
        }
    }

    /// <summary>
    /// mLimit is set only by LoadData, which runs on the first DeployCharacter call, so until then
    /// this returns 0.
    /// </summary>
    public int deployLimit {
        get {
            Init();
            return mLimit;
        }
    }

    public float generationRate {
        get {
            Init();
            return mGenerationRate;
        }
    }

    public int deployValue {
        get {
            return mDeployValue;
        }
    }

    public CharacterData data {
        get {
            Init();
            return mCharData;
        }
    }

    public Tower towerDeployer {
        get {
            return mTowerSpawner;
        }
    }

    /// <summary>
    /// Runs once. The level-0 data is the base for every upgrade bonus, so the bonuses do not grow
    /// with the character's level.
    /// </summary>
    private void Init() {
        if(!mIsCharDataInit) {
            characterID=characterItem.characterType;

            PlayerData playerData=owner.data;
            CharacterData origCharData=playerData.GetCharacterDataFromLevel(0,characterID,owner.characterSet);
            mCharData=playerData.GetCharacterDataFromLevel(characterItem.level,characterID,owner.characterSet);

            float attackUpgrade=playerData.GetAttackDMGUpgrade().value;
            mCharData.baseAttack+=origCharData.baseAttack*attackUpgrade;
            // Attack speed gains base times the speed upgrade and loses 0.7 times base times the
            // attack upgrade. For example, base 1, speed upgrade 0.2 and attack upgrade 0.1 give
            // +0.2 − 0.07 = +0.13.
            mCharData.baseAttackSpeed+=origCharData.baseAttackSpeed*playerData.GetAttackSpeedUpgrade().value-origCharData.baseAttackSpeed*attackUpgrade*0.7f;
            mCharData.baseAttackRange+=origCharData.baseAttackRange*playerData.GetAttackRangeUpgrade().value;

            mGenerationRate=mCharData.refreshRate;
            // The refresh rate is lowered by the base refreshRate times the upgrade. For example,
            // base 10 with upgrade 0.1 takes 1 off the level's value.
            mGenerationRate-=origCharData.refreshRate*playerData.GetGenRateUpgrade().value;

            mDeployValue=mCharData.baseDeployValue;

            mIsCharDataInit=true;
            // Any owner other than playerControl counts as the opponent for nearness cycling.
            mIsOpponent=owner==PlayerIngame.playerControl?false:true;
        }
    }

    /// <summary>
    /// LoadData must run first, because its read of data triggers Init, which sets characterID,
    /// mCharData and mIsOpponent. LoadData also picks mTowerSpawner.
    /// </summary>
    public Destructable DeployCharacter() {
        if(!mIsLoadedData) {
            LoadData();
        }

        Destructable des;
        // Pooled instances are taken from the front and keep the components they were given when
        // first created, so only new instances get a thinking component, a minimap entry and a
        // point counter.
        if(inactiveCharacters.Count>0) {
            des=inactiveCharacters[0];

            inactiveCharacters.RemoveAt(0);

            des.gameObject.SetActive(true);
        }
        else {
            des=LoadCharacter(owner.characterSet,characterID,isEvolve);

            // A gatherRange of zero or less gives the attacker behaviour; any positive range gives
            // the gatherer behaviour.
            if(mCharData.gatherRange<=0) {
                des.thinking=des.gameObject.AddComponent<Thinking_Attacker>();
            }
            else {
                des.thinking=des.gameObject.AddComponent<Thinking_Gatherer>();
            }

            Minimap.AddMapRef(des.transform,mMinimapObjectColor,false,"dot");
        
            if(hasPointCounter) {
                des.gameObject.AddComponent<PointCounter>();
            }

            System.GC.Collect();
        }

        // Takes the nearness at the side's current index. The index then advances and wraps to 0.
        // With three enum values, successive deploys on one side use indices 1, 2, 0, 1 and so on.
        des.nearness=(eNearness) mNearnessValues.GetValue(mIsOpponent?mNearnessOpponent:mNearnessMain);

        activeCharacters.Add(des);

        // Hitpoints are reset on every deploy, including for reused instances.
        des.hitpoints=data.baseHitpoints;
        des.Initialize(owner,data);
        
        mTowerSpawner.SpawnCharacter(des);

        // The handler subscribes on each deploy, and OnCharacterUnspawn unsubscribes, so each
        // active life holds one subscription.
        des.spawning.onUnspawn+=OnCharacterUnspawn;

        if(mIsOpponent) {
            mNearnessOpponent++;
            if(mNearnessOpponent>=mNearnessValues.Length) {
                mNearnessOpponent=0;
            }
        }
        else {
            mNearnessMain++;
            if(mNearnessMain>=mNearnessValues.Length) {
                mNearnessMain=0;
            }
        }

        mLastSpawnedTime=Time.time;

        return des;
    }

    private void OnCharacterUnspawn(Spawning pSpawning, Vector3 pLocation) {
        pSpawning.onUnspawn-=OnCharacterUnspawn;

        activeCharacters.Remove(pSpawning.owner);
        // The pool size is checked at unspawn time, but the instance joins the pool only after
        // SetInactive's five-second wait. Otherwise the object is destroyed after the same delay.
        if(inactiveCharacters.Count<CAPACITY) {
            StartCoroutine(SetInactive(pSpawning));
        }
        else {
            Destroy(pSpawning.gameObject,5);
        }
    }

    private IEnumerator SetInactive(Spawning pSpawning) {
        yield return new WaitForSeconds(5);

        pSpawning.gameObject.SetActive(false);

        inactiveCharacters.Add(pSpawning.owner);
    }

    /// <summary>
    /// Pausing stops movement and disables moving and attacking. Resuming re-enables thinking,
    /// unpauses the animator and asks for the next task.
    /// </summary>
    public void CharacterActive(bool pActive) {
        Destructable des;

        for(int i=0;i<activeCharacters.Count;i++) {
            des=activeCharacters[i];
            des.thinking.enabled=pActive;

            des.animator.Paused=!pActive;

            if(pActive) {
                des.thinking.NextTask();
            }
            else {
                des.moving.Stop();

                des.moving.enabled=false;
                des.attacking.enabled=false;
            }
        }
    }

    public void OnContinue() {
        // Works on a copy of the list, so the list can change during the calls.
        Destructable[] characters=activeCharacters.ToArray();
        foreach(Destructable character in characters) {
            character.OnContinue();
        }
    }

    /// <summary>
    /// Enemy colouring applies only when the owner is playerAI.
    /// </summary>
    void LoadData() {
        mIsLoadedData=true;

        if(owner==PlayerIngame.playerAI) {
            mMinimapObjectColor=Constant.enemyColor;
        }

        string towerType=data.towerSpawner;
        // An empty towerSpawner, or an id that matches none of the owner's towers, falls back to
        // the main tower. The deploy limit comes from whichever tower is chosen.
        if(towerType==null||towerType.Length==0) {
            mTowerSpawner=owner.towerMain;
        }
        else {
            foreach(Tower tower in owner.towers) {
                if(((TowerData)tower.data).id==towerType) {
                    mTowerSpawner=tower;
                    break;
                }
            }

            if(mTowerSpawner==null) {
                mTowerSpawner=owner.towerMain;
            }
        }

        mLimit=((TowerData)mTowerSpawner.data).deployLimit;
    }

    public void OnGameover() {
        for(int i=0;i<activeCharacters.Count;i++) {
            activeCharacters[i].OnGameover();
        }

        for(int i=0;i<inactiveCharacters.Count;i++) {
            inactiveCharacters[i].OnGameover();
        }
    }

    /// <summary>
    /// The prefab path is Characters/Prefabs/&lt;set&gt;/&lt;id&gt;, with "Evo" appended for
    /// evolved forms; for example, set "Animals" with pIsEvo true gives
    /// Characters/Prefabs/Animals/&lt;id&gt;Evo. The Destructable and its moving, attacking,
    /// spawning and knockback components are added here.
    /// </summary>
    public static Destructable LoadCharacter(string pCharacterSet,string pID,bool pIsEvo=false) {
        Destructable d = ((GameObject)Instantiate(Resources.Load("Characters/Prefabs/" + pCharacterSet+"/"+ pID+(pIsEvo?"Evo":string.Empty),typeof(GameObject)))).AddComponent<Destructable>();
        d.moving=d.gameObject.AddComponent<Moving>();
        d.attacking=d.gameObject.AddComponent<Attacking>();
        d.spawning=d.gameObject.AddComponent<Spawning>();
        d.knockback=d.gameObject.AddComponent<KnockBack>();

        return d;
    }
}
