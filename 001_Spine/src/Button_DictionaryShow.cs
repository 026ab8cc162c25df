/*
 * Shows this button only when the "dic" feature is unlocked, and opens the dictionary page when
 * the button is released.
 */
using UnityEngine;

public class Button_DictionaryShow:tkButton {
    protected override void Awake() {
        base.Awake();
        
        gameObject.SetActive(GameUtility.IsFeatureUnlocked("dic"));

    }
    public override void OnRelase() {
        base.OnRelase();

        DictionaryPage.Show();
    }
}
