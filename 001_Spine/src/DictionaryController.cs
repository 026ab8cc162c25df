/*
 * Scrolling dictionary of the enemy character set. Awake creates one model for each character in
 * the set whose id equals Constant.enemyType. Each model goes at a fixed local offset and is added
 * to the scroll snap in list order. Because the list follows that order, OnSnapValue can use the
 * snapped index to find the data and update the name and description texts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DictionaryController:ScrollSnap {
    public tk2dTextMesh mNameText;
    public tk2dTextMesh mDescriptionText;

    private List<DictionaryCharacter> mCharacterList;
    private Vector3 mPositioning=new Vector3(0.5622538f,-0.6792134f,-0.1277375f);
    protected override void Awake() {
        base.Awake();
        // mCharacterList follows the order of AddItem, so a snap index maps straight to its entry.
        mCharacterList=new List<DictionaryCharacter>(10);
        foreach(CharacterSetData setData in GameDatabase.active.charactersSets) {
            if(setData.id==Constant.enemyType) {
                foreach(CharacterData data in setData.characters) {
                    AddCharacter(data);
                }
                break;
            }
        }
        // Index 0 must exist, so a missing enemy set or an empty one throws here.
        SetDescription(mCharacterList[0].data);
        System.GC.Collect();
    }

    private void AddCharacter(CharacterData pData) {
        // Models are always loaded from the "Animals" folder, whatever the set id is.
        DictionaryCharacter character=Load("Animals",pData.id);
        // Placed on the UI layer.
        character.gameObject.layer=LayerMask.NameToLayer("UI");
        character.data=pData;
        Transform charTransform=character.transform;
        charTransform.parent=transform;
        charTransform.localPosition=mPositioning;
        AddItem(character.transform);
        mCharacterList.Add(character);
    }

    public static DictionaryCharacter Load(string pCharacterSet,string pCharacID){
        return ((GameObject)Instantiate(Resources.Load("Characters/Prefabs/"+pCharacterSet+"/"+pCharacID,typeof(GameObject)))).AddComponent<DictionaryCharacter>();
	}

    protected override void OnSnapValue(int pNewValue) {
        base.OnSnapValue(pNewValue);
        SetDescription(mCharacterList[pNewValue].data);
    }

    private void SetDescription(CharacterData pData) {
        StartCoroutine(_SetDescription(pData));
    }

    private IEnumerator _SetDescription(CharacterData pData) {
        // The text change is delayed by Time.smoothDeltaTime seconds. Each snap starts its own
        // coroutine.
        yield return new WaitForSeconds(Time.smoothDeltaTime);
        mNameText.text=pData.name;
        // Commit applies the new text to the tk2d mesh.
        mNameText.Commit();

        mDescriptionText.text=pData.description;
        mDescriptionText.Commit();
    }
}
