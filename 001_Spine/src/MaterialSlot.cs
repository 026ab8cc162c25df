/*
 * Shows one fusion material slot and holds the item placed in it. Setting item hides the placed
 * item, swaps the slot sprite and builds a small icon with a level label. Setting it to null
 * returns the previous item and removes the icon. Awake computes a padded world bound and its
 * screen rectangle, which drag and tap tests use.
 */
using System;using System.Collections;using System.Collections.Generic;
using UnityEngine;

public class MaterialSlot : MonoBehaviour {

    private tk2dSprite mSprite;
    private Transform mVisuals;
    /// <summary>
    /// Renderer bounds enlarged in Awake so that near misses still count as hits.
    /// </summary>
    private Bounds mBound;
    /// <summary>
    /// Depth of the slot, copied onto tested bounds so that only x and y overlap matters.
    /// </summary>
    private float mZ;
    
    private GameObject mHighLightObj;
    
    private FusionItem mItem;
    
    /// <summary>
    /// Screen-space rectangle of the padded bound, projected through the UI camera.
    /// </summary>
    private Rect mRect;
    
    private bool mHighLight;
    
    #region Properties
    public virtual FusionItem item {
        get {
            return mItem;
        }set {
            // The previous item is told it left and is shown again before the new value is stored.
            if(mItem != null){
                mItem.OnRemovedToSlot(this);
                mItem.gameObject.SetActive(true);
            }
            
            if(value == null){
                mSprite.SetSprite("slot_pack");
                if(mVisuals != null){
                    Destroy(mVisuals.gameObject);
                }
            }else {
                mSprite.SetSprite("icon_normal");
                value.gameObject.SetActive(false);

                // The icon object is created once and reused while it exists.
                if(mVisuals == null){
                    mVisuals = (Instantiate(Resources.Load("Utilities/Prefabs/SlotItem", typeof(GameObject))) as GameObject).transform;
                }
                mVisuals.parent = transform;
                mVisuals.localPosition = Vector3.zero;
                
                tk2dTextMesh label = mVisuals.FindChild("Level").GetComponent<tk2dTextMesh>();
                // A level of 2 shows "LV 3", and a max-level item shows MAX.
                label.text = !value.data.IsMaxLevel()?"LV "+(value.data.level+1):"MAX";
                label.Commit();
                
                // The icon path gets an Evo suffix for evolved characters.
                mVisuals.FindChild("CharacterDisplay").renderer.material.mainTexture = GameUtility.LoadUpdate(
                    "Characters/Icon/"+value.data.characterType+(!value.data.IsEvolved()?string.Empty:"Evo"), 
                    typeof(Texture)) as Texture;
            }
            mItem = value;
        }
    }
    #endregion

    #region Core Methods
    private void Awake(){
        mSprite = GetComponent<tk2dSprite>();
        mBound = renderer.bounds;
        // Bounds.Expand grows the size by 0.15, which is 0.075 on each side.
        mBound.Expand(0.15f);
        
        Camera cam = tk2dUIManager.Instance.UICamera;
        Vector3 max = mBound.max;
        Vector3 min = mBound.min;
        mZ = mBound.center.z;
        
        max = cam.WorldToScreenPoint(max);
        min = cam.WorldToScreenPoint(min);
        
        // The bottom-left corner comes from min and the size from max minus min. The rectangle is
        // fixed at Awake.
        mRect = new Rect(min.x, min.y, max.x-min.x, max.y-min.y);
    }
    #endregion
    
    public bool highLight {
    	get {
    		return mHighLight;
    	}
    	set {
    		// The highlight object is created on the first change and only toggled after that.
    		if(value != mHighLight){
                if(mHighLightObj == null){
                    mHighLightObj = (Instantiate(Resources.Load("Utilities/Prefabs/Highlight", typeof(GameObject))) as GameObject);
                    mHighLightObj.transform.parent = transform;
                    mHighLightObj.transform.localPosition = Vector3.zero;
                }
                
                mHighLightObj.SetActive(value);
                mHighLight = value;
            }
    	}
    }
    
    public bool IsIntersect(Bounds pBound){
        
        Vector3 center = pBound.center;
        center.z = mZ;
        pBound.center = center;
        return mBound.Intersects(pBound);
    }
    
    public bool IsPointInside(Vector2 pPoint){
        return mRect.Contains(pPoint);
    }
    
    /// <summary>
    /// Destroys the item directly instead of going through the setter, so OnRemovedToSlot is not
    /// called.
    /// </summary>
    public void Clear(){
        if(mItem != null){
            Destroy(mItem.gameObject);
            mItem = null;
        }
        mSprite.SetSprite("slot_pack");
        if(mVisuals != null){
            Destroy(mVisuals.gameObject);
        }
        highLight = false;
    }
}
