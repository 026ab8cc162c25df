/*
 * Dictionary GUI page. It hides the primary stats while active and shows a daily tip whose
 * callback returns to the map page and destroys the dictionary. The stats come back on
 * deactivation.
 */
using UnityEngine;

public class DictionaryPage:GUIPage {
    public override void OnActivate() {
        base.OnActivate();
        PrimaryStat.Hide();
        DailyTip.Show(()=>{
            Page.SetCurrentPage(Map.instance);
            Object.Destroy(gameObject);
        });
    }

    public override void OnDeactivate() {
        base.OnDeactivate();
        PrimaryStat.Show();
    }

    public static void Show(){
        // Instantiating the prefab is the only step; activation is handled by GUIPage.
        Instantiate(Resources.Load("Utilities/Prefabs/Dictionary",typeof(GameObject)));
    }
}
