/*
 * Shows one selectable friend entry with a name and a square-cropped portrait, used either to hire
 * a friend or to pick raid partners. init fills it from a friend record and sets its highlight.
 * Update raycasts the first touch and calls selectEvent when the portrait is hit. In hire mode the
 * static tempBg keeps a single highlight on across items and stores the choice in
 * SkillTreePanel.friendId. Otherwise RaidManager holds the selection and each item mirrors it.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class PartnerItem : MonoBehaviour
{
    public SpriteText displayName;
	public string id;
    public string fbID;

    public GameObject portrait;

    public GameObject selectedBG;

    /// <summary>
    /// Highlight of the item last picked in hire mode, shared by every PartnerItem so the previous
    /// highlight can be switched off.
    /// </summary>
    [NonSerialized]
    public static GameObject tempBg;

    [HideInInspector]
    public RaycastHit outHit;


	//sets the player name text in the widget to the data passed from the scrollable list instance
	public virtual void  init (Hashtable friendInfo)
	{
        displayName.Text = (string)friendInfo["name"];
		id = (string)friendInfo["userID"];
        fbID = (string)friendInfo["fbID"];

        // Hire mode starts every item unselected; raid mode restores whatever RaidManager already
        // has selected for this id and name.
        if (SkillTreePanel.isHireFriend)
            selectedBG.active = false;
        else
            selectedBG.active = RaidManager.isIdSelected(id, displayName.Text);

        //set portrait
        if (fbID!="" && fbID!=null)
            setPortrait();
	}

    /// <summary>
    /// Returns a new centered square cut from the shorter side. For example, an image 100 wide and
    /// 60 high is read from (20, 0) for 60 by 60.
    /// </summary>
    public virtual Texture2D squareImage(Texture2D rawTexture)
    {
        int height = rawTexture.height;
        int width = rawTexture.width;

        Color[] textCol;

        if (height > width)
        {
            textCol = rawTexture.GetPixels(0, (height - width) / 2, width, width);
            height = width;
        }
        else if (height < width)
        {
            textCol = rawTexture.GetPixels((width - height) / 2, 0, height, height);
            width = height;
        }
        else
        {
            textCol = rawTexture.GetPixels();
        }
        var tempTexture = new Texture2D(width, height);
        tempTexture.SetPixels(textCol, 0);
        tempTexture.Apply();
        return tempTexture;
    }


    public virtual void setPortrait()
    {
        StartCoroutine(WWWResource.loadFBPic(fbID, delegate (WWW www) {
        if (www.error == null)
        {
            if (www.data.Contains("GIF"))
            {
                Debug.Log("no portrait or invalid format or invalid url");
            }
            else
            {
                Debug.Log("processing images");
                // LoadImageIntoTexture resizes this 2 by 2 texture to the image's size. It is
                // destroyed once its square copy has been made.
                Texture2D texture_ = new Texture2D(2, 2);
                www.LoadImageIntoTexture(texture_);
                int height = texture_.height;
                int width = texture_.width;

                Color[] textCol;

                if (height > width)
                {
                    textCol = texture_.GetPixels(0, (height - width) / 2, width, width);
                    height = width;
                }
                else if (height < width)
                {
                    textCol = texture_.GetPixels((width - height) / 2, 0, height, height);
                    width = height;
                }
                else
                {
                    textCol = texture_.GetPixels();
                }
                Texture2D tempTexture = new Texture2D(width, height);
                tempTexture.SetPixels(textCol, 0);
                tempTexture.Apply();

                portrait.renderer.material.mainTexture = tempTexture;
                Destroy(texture_);
            }
        }
        }));
    }

    public virtual void selectEvent()
    {
        if (SkillTreePanel.isHireFriend)
        {
            if(tempBg!=null && tempBg!=selectedBG) tempBg.active = false;
            selectedBG.active = true;
            SkillTreePanel.friendId = id;
            tempBg = selectedBG;
        }
        else
        {
            // Toggles the selection in RaidManager and reads it back, so the highlight follows
            // RaidManager's state rather than the tap.
            RaidManager.changeSelectedState(id, displayName.Text, fbID);
            selectedBG.active = RaidManager.isIdSelected(id, displayName.Text);
        }
    }
    public virtual void Start()
    {

    }
    public virtual void Update()
    {
        // Only the first touch in its Began phase counts, and only when the nearest hit is this
        // item's portrait.
        if (Input.touchCount > 0)
        {
            Ray ray;
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);

                if (Physics.Raycast(ray, out outHit))
                {
                    if (outHit.transform == portrait.transform)
                    {
                        selectEvent();
                    }
                }
            }
        }
    }
}
