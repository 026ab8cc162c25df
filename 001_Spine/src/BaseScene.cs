/*
 * Loads scenes behind a fade and a load screen, optionally choosing a per-aspect variant of the
 * scene, then fades in and forces all cameras to one of three fixed aspect ratios. The aspect flag
 * and aspect chosen in LoadScene are static, so they outlive the scene change and are read by
 * Awake in the next scene. Subclasses override OnGameStart, which runs when the fade-in finishes.
 */
using UnityEngine;

public class BaseScene : MonoBehaviour
{
    public static string lastLoadedScene;

    /// <summary>
    /// Indexed by eAspectType: 0 is 1.5, 1 is 4:3, 2 is 16:9.
    /// </summary>
    private static float[] mAspects = new float[] { 1.5f, 1.3333334f, 1.7777778f };
    private static bool mHasAspects;
    private static eAspectType mAspect;
    private static Vector3 mCursorLoc;

    public eAspectType defaultAspect;

    public static float screenAspect
    {
        get
        {
            return (float)Screen.width / (float)Screen.height;
        }
    }

    public static eAspectType gameAspect
    {
        get
        {
            // An exact match returns at once; otherwise the nearest ratio wins. Example: 800x480
            // is 1.667, giving differences 0.167, 0.333 and 0.111, so index 2 is chosen.
            eAspectType nearestAspect = eAspectType.LDPI;
            float nearestAspectDiff = mAspects[0];

            float currentAspect = BaseScene.screenAspect;
            int index = 0;

            foreach (float aspect in mAspects)
            {
                if (aspect != currentAspect)
                {
                    float dev = Mathf.Abs(aspect - currentAspect);
                    if (dev < nearestAspectDiff)
                    {
                        nearestAspectDiff = dev;
                        nearestAspect = (eAspectType)index;
                    }
                }
                else
                {
                    return (eAspectType)index;
                }

                ++index;
            }
            return nearestAspect;
        }
    }

    public enum eAspectType
    {
        LDPI,
        MDPI,
        HDPI
    }

    public static void LoadScene(string pName, bool pHasAspects = false)
    {
        Fader.FadeOut(delegate(Fader fader)
        {
            Instantiate(Resources.Load("Utilities/Prefabs/LoadScreen", typeof(GameObject)));

            mHasAspects = pHasAspects;
            lastLoadedScene = pName;
            // DummyScene is loaded before the target. With aspects, the target name gets the
            // aspect as a suffix, for example "IntroScene_MDPI".
            Application.LoadLevel("DummyScene");

            if (!mHasAspects)
            {
                Application.LoadLevel(pName);
            }
            else
            {
                mAspect = gameAspect;
                Debug.Log("ASPECT " + mAspect + " for " + Screen.width + "x" + Screen.height);
                Application.LoadLevel(pName + "_" + mAspect);
            }

            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
        });
    }

    protected virtual void Awake()
    {
        Fader.FadeIn(delegate(Fader faderOut)
        {
            Destroy(faderOut.gameObject);

            OnGameStart();
        });

        // Scenes loaded without aspect variants use the inspector's defaultAspect for the camera
        // ratio.
        if (!mHasAspects)
        {
            mAspect = defaultAspect;
        }

        foreach (Camera camera in Camera.allCameras)
        {
            camera.aspect = mAspects[(int)mAspect];
        }
    }

    protected virtual void OnGameStart()
    {

    }

    public static Vector3 CursorLocation()
    {
        // With no touch, the last recorded touch position is returned, which is zero until a touch
        // has been seen.
        if (Input.touchCount > 0)
        {
            mCursorLoc = Input.touches[0].position;
        }
        return mCursorLoc;
    }
}
