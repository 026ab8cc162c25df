using UnityEngine;

public class InitScene : BaseScene
{
    public tk2dTextMesh mText;
    
    protected override void Awake()
    {
        base.Awake();

        GameDatabase.UpdateIfAvailable(delegate(GameDatabase.eUpdateStatus obj)
        {
            // Any status other than Started counts as finished and moves on to the
            // aspect-matched IntroScene.
            if (obj == GameDatabase.eUpdateStatus.Started)
            {
                mText.text = "Updating...";
                mText.Commit();
            }
            else
            {
                mText.text = "Now Loading...";
                mText.Commit();

                LoadScene("IntroScene", true);
            }
        });
    }
}
