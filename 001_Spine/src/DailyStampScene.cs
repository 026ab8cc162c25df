/*
 * Saves the default player data each time this scene wakes, after the base setup.
 */
using UnityEngine;

public class DailyStampScene : BaseScene
{
    protected override void Awake()
    {
        base.Awake();
        PlayerData.defaultData.Save();
    }
}
