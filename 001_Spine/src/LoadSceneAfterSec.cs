/*
 * Loads the scene named mScene mLoadAfter seconds after Start, calling BaseScene.LoadScene with
 * false.
 */
using UnityEngine;

public class LoadSceneAfterSec:MonoBehaviour {
    public string mScene;
    public float mLoadAfter;

    void Start() {
        Invoke("WillLoad",mLoadAfter);
    }

    void WillLoad() {
        BaseScene.LoadScene(mScene,false);
    }
}
