/*
 * Keeps a text label showing the energy count, set once at start and then redrawn on each count
 * change until destroyed.
 */
using UnityEngine;

public class EnergyView : MonoBehaviour {

    public tk2dTextMesh mLabel;
    
    // Use this for initialization
    private void Start () {
        OnUpdateValue (EnergyManager.count);
        EnergyManager.onCountChanged += OnUpdateValue;
    }

    private void OnUpdateValue(int pValue) {
        mLabel.text = pValue + string.Empty;
        mLabel.Commit ();
    }

    private void OnDestroy() {
        // Unsubscribing keeps the static event from calling into this destroyed view.
        EnergyManager.onCountChanged -= OnUpdateValue;
    }
}
