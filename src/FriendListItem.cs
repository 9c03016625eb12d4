/*
 * Drives one row of the friend list. initData reads a friend record, fills in the name, restores
 * the gift cooldown from PlayerPrefs, flags pending requests and points each button at this row's
 * handlers. The changeTo methods then switch the row between normal, edit, raid and raid-invite
 * layouts. Request answers, deletions and raid joins go to the server in coroutines. A row removes
 * itself by dispatching a REMOVE_ITEM message through MsgCenter. Profile pictures download
 * asynchronously and are cropped to a centered square.
 */
using UnityEngine;
using System.Text;
using System.Collections;

[System.Serializable]
public class FriendListItem : MonoBehaviour
{
	public HeroIconWin[] heroIconList;
    public UIButton btnSendGift;
    public UIButton btnClaimGift;
    public UIButton btnRemove;

    public UIButton btnAcceptRaid;
    public UIButton btnDeclineRaid;

	public GameObject bg;

    public SpriteText txtName;

    public SpriteText text_giftButton;

    public SpriteText txtFRequest;
    public SpriteText fbNameText;

    public PackedSprite lowerBG;
    public string userID;
    public ArrayList invitedArray;
    public GameObject fbPortrait; 
    public PackedSprite fbFrame;

    /// <summary>
    /// Gates the accept button in changeToRaidState and the raid branches of acceptRequest and
    /// declineRequest; it is cleared once a raid request is accepted.
    /// </summary>
    private bool haveRaidRequest = false;
    private bool isSelected = false;
    /// <summary>
    /// True when the friend record carried a msg_id key, meaning this row is a friend request
    /// rather than a confirmed friend.
    /// </summary>
    private bool isPendingFriend = false;
    /// <summary>
    /// True when the request was sent by the local user, so it can only be withdrawn, not accepted.
    /// </summary>
    private bool isMyUnacceptedReq = false;
    private bool isFacebookFriend = false;
    private bool isFBOnlyFriend = false;

    /// <summary>
    /// Set once a portrait has been loaded into fbPortrait, so showFBImage can show it again
    /// without another download.
    /// </summary>
    public bool haveFBImage = false;

    private bool researching = false;

    private string fbUserID;

    /// <summary>
    /// Request fields copied from the record in initData and sent back as query parameters in
    /// dealWithRequest and acceptRaidReq.
    /// </summary>
    private System.Object msgID_friendReq;
    private System.Object sender_friendReq;
    private System.Object recipient_friendReq;
    private System.Object type_friendReq;

    /// <summary>
    /// Dereferenced by the request, delete, gift and raid actions, so it has to be assigned through
    /// setFlist or the inspector before any of them runs.
    /// </summary>
    public FriendList friendList;

    /// <summary>
    /// Empty here and called from Start; subclasses override it.
    /// </summary>
    public virtual void hideHeroPortraits()
    {
    }

    //init name as empty
    public virtual void Start()
    {
        fbNameText.Text = string.Empty;
		
		hideHeroPortraits();
    }

    /// <summary>
    /// Hides the portrait renderer, the frame and the name text; used by edit mode and by
    /// showFBImage when there is no profile id.
    /// </summary>
    public virtual void hideFBImage()
    {
        fbPortrait.renderer.enabled = false;
        fbFrame.Hide(true);
        fbNameText.Hide(true);
    }

    public virtual void showFBImage()
    {
        // Three cases: an image already loaded is just re-enabled, a known profile id starts a
        // download, and otherwise everything is hidden.
        if (haveFBImage)
        {
            fbPortrait.renderer.enabled = true;
            fbFrame.Hide(false);
        }
        else if (fbUserID != null)
        {
            setFBImage();
        }
        else
        {
            hideFBImage();
        }
    }

    /// <summary>
    /// Fetches the profile JSON for fbUserID and puts its name field in fbNameText with a 120 by
    /// 120 frame; on a network error or an undecodable reply nothing changes.
    /// </summary>
    public virtual IEnumerator showFBName()
    {
        WWW www = new WWW("https://graph.facebook.com/"+fbUserID);
        Debug.Log(www.url);
        yield return www;
        if (www.error == null)
        {
            string data = www.text;
            Hashtable dict = (Hashtable)MiniJSON.jsonDecode(data);
            if (dict != null)
            {
                string fbName = (string)dict["name"];
                fbNameText.Text = fbName;
                fbFrame.SetSize(120, 120);
                fbFrame.Hide(false);
            }
        }
    }

    //loads the facebook picture through WWWResource and shows it cropped to a square
    public virtual void setFBImage()
    {
        // The callback runs only when the download finishes, so haveFBImage and the portrait
        // change later. A reply whose data contains "GIF" is treated as having no portrait and
        // leaves the row unchanged.
        StartCoroutine(WWWResource.loadFBPic(fbUserID, delegate (WWW www) {
            if (www.error == null)
            {
                if (www.data.Contains("GIF"))
                {
                    Debug.Log("no portrait or invalid format or invalid url");
                }
                else
                {
                    haveFBImage = true;
                    Texture2D texture_ = new Texture2D(www.texture.width, www.texture.height);
                    www.LoadImageIntoTexture(texture_);
                    int height = texture_.height;
                    int width = texture_.width;

                    Color[] textCol;

                    // Crops a centered square from the shorter side: an image 200 wide and 300
                    // high is read from (0, 50) for 200 by 200, trimming 50 rows from top and
                    // bottom.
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

                    SimpleSprite mSprite = (SimpleSprite)fbPortrait.GetComponent("SimpleSprite");
                    Sprite mSquareSprite = (Sprite)fbFrame.gameObject.GetComponent("Sprite");
                    // The frame is made 20 units larger than the portrait sprite in each dimension
                    // so it surrounds it.
                    fbFrame.SetSize(mSprite.width + 20, mSprite.height + 20);
                    fbFrame.Hide(false);

                    fbPortrait.renderer.material.mainTexture = tempTexture;
                    fbFrame.gameObject.renderer.enabled = true;
                    fbPortrait.renderer.enabled = true;
                }
            }
        }));
    }

    public virtual void setPortraits()
    {

    }

    /// <summary>
    /// When sent is true the button is disabled, grayed through the shader's _GrayFactor and
    /// labelled GIFT SENT!; otherwise it is re-enabled in full color with sendGift as its callback.
    /// </summary>
    public virtual void setGiftButton(bool sent)
    {
        if (sent) {
            text_giftButton.Text = "GIFT SENT!";
			btnSendGift.controlIsEnabled = false;
			btnSendGift.gameObject.renderer.material.SetFloat("_GrayFactor", 1f);
        }
        else
        {
            text_giftButton.Text = "SEND GIFT";
            btnSendGift.controlIsEnabled = true;
            btnSendGift.methodToInvoke = "sendGift";
            btnSendGift.gameObject.renderer.material.SetFloat("_GrayFactor", 0f);
        }

    }

    //returns the last time a gift was sent to UID, or 0 if none was sent
    public virtual long lastGiftSentTime(string UID)
    {
        // Gift times are stored in PlayerPrefs under giftTimes as a JSON object mapping user id to
        // send time in seconds. A missing key, an empty string or undecodable JSON all return 0,
        // which initData treats as sendable.
        string giftTimes = PlayerPrefs.GetString("giftTimes");
        if (!string.IsNullOrEmpty(giftTimes))
        {
            Hashtable dic = (Hashtable)MiniJSON.jsonDecode(giftTimes);
            if (dic != null)
            {
                return (dic[UID] != null ? System.Convert.ToInt64(dic[UID]) : 0);
            }
        }
        return 0;
    }

    /// <summary>
    /// Writes time for UID into the same JSON map, keeps the other users' entries, and saves the
    /// re-encoded map back to PlayerPrefs.
    /// </summary>
    public virtual void lastGiftSentTime(string UID, long time)
    {
        string giftTimes = PlayerPrefs.GetString("giftTimes");
        Debug.Log(giftTimes);
        Hashtable dic;
        if (!string.IsNullOrEmpty(giftTimes) && giftTimes != string.Empty)
        {
            dic = (Hashtable)MiniJSON.jsonDecode(giftTimes);
            if (dic != null) dic[UID] = time;
        }
        else
        {
            dic = new Hashtable();
            if (dic != null) dic[UID] = time;
        }

        giftTimes = MiniJSON.jsonEncode(dic);
        PlayerPrefs.SetString("giftTimes",giftTimes);
    }

    //call when succeed in sending gift, add last gift sent time to PlayerPrefs, and disable send gift button
    public virtual void giftSent()
    {

            // DateTime ticks are 100 ns units, so dividing by 10,000,000 gives whole seconds since
            // DateTime's zero point. initData compares against the same scale.
            long epoch = System.DateTime.Now.Ticks /10000000;
            lastGiftSentTime(userID, epoch);
            setGiftButton(true);

    }

    //init friend info using given data
    //userID, name, fbID, researching
    public virtual void initData(Hashtable fdData)
    {
        // A record with no name is ignored, leaving the row's previous contents and button wiring
        // in place.
        if (fdData["name"] == null) return;

        txtName.Text = (string)fdData["name"];
        userID = (string)fdData["userID"];

        long epoch = System.DateTime.Now.Ticks /10000000;

        // A gift stays blocked when it was sent within the last 86,400 seconds. For example, one
        // sent at now - 3,600 is greater than now - 86,400, so the button shows GIFT SENT!.
        bool isSendGiftEnable = (lastGiftSentTime(userID) > epoch-86400) ? false : true;
        Debug.Log("1day+ passed: "+isSendGiftEnable);
        setGiftButton(!isSendGiftEnable);


        if (fdData.Contains("researching"))
            researching = (bool)fdData["researching"];

        fbUserID = (string)fdData["fbID"];
        // Only the presence of the key matters here; its value is kept separately for the server
        // calls.
        isPendingFriend = fdData.Contains("msg_id");
        msgID_friendReq = fdData["msg_id"];
        sender_friendReq = fdData["sender"];
        recipient_friendReq = fdData["recipient"];

        

        // The sender is compared as a string with the local user's id. A match marks the row as
        // the user's own outgoing request, and its buttons start hidden.
        if (object.Equals(sender_friendReq, UserInfo.instance.getID()+"")) 
        {
            isMyUnacceptedReq = true;
            hideAllButtons();
        }
		// Order matters: changeToNormalState sets button visibility from the flags set above, then
		// configureButtonMethods points each button at this row.
		configureLabelsAndButtons(fdData);
        setPortraits();
        changeToNormalState();
        configureButtonMethods();
        
    }
    
    
    //configures labels and loads the facebook picture if there is one
	public virtual void  configureLabelsAndButtons (Hashtable fdData)
	{
        txtFRequest.Hide(true);

        if (fbUserID != null)
        {
            setFBImage();
        }

	}
	
	//configures button onclick methods based on what type of friend it is
	public virtual void configureButtonMethods()
	{
            // Buttons call their handlers by name, so these strings must match method names in
            // this class.
            btnAcceptRaid.scriptWithMethodToInvoke = this;
            btnAcceptRaid.methodToInvoke = "acceptRequest";
            btnDeclineRaid.scriptWithMethodToInvoke = this;
            btnDeclineRaid.methodToInvoke = "declineRequest";

            btnRemove.scriptWithMethodToInvoke = this;
            // Remove withdraws the user's own pending request, calls delFBFriend when
            // isFBOnlyFriend is set, and otherwise goes through the delete confirmation.
            if (isPendingFriend && isMyUnacceptedReq)
                btnRemove.methodToInvoke = "declineRequest";
            else if (isFBOnlyFriend)
                btnRemove.methodToInvoke = "delFBFriend";
            else
                btnRemove.methodToInvoke = "deleteFriend";

            btnSendGift.scriptWithMethodToInvoke = this;
            btnSendGift.methodToInvoke = "sendGift";
    }

    public virtual void delFBFriend()
    {
        Debug.Log("remove fb request");
        removeThis();

    }

	public virtual void  setFlist (FriendList flist)
	{
		friendList = flist;
	}

	//hide all buttons in the list
	public virtual void  hideAllButtons ()
	{
        btnSendGift.Hide(true);
        text_giftButton.Hide(true);
        btnAcceptRaid.Hide(true);
        btnDeclineRaid.Hide(true);
        btnRemove.Hide(true);
    }
	
	//show the list in edit state
    public virtual void changeToEditState()
    {
        btnSendGift.Hide(true);
        text_giftButton.Hide(true);
        btnAcceptRaid.Hide(true);
        btnDeclineRaid.Hide(true);
        // Remove shows for confirmed friends and for the user's own outgoing requests; an incoming
        // request shows no buttons in edit mode.
        if (!isPendingFriend || (isPendingFriend && isMyUnacceptedReq))
            btnRemove.Hide(false);
        else
            btnRemove.Hide(true);
        hideFBImage();
    }
	
	//show the list in normal state
	public virtual void  changeToNormalState ()
	{
        // Pending rows get no gift button, incoming requests get accept and decline, and remove is
        // always hidden.
        if (isPendingFriend)
        {
            btnSendGift.Hide(true);
            text_giftButton.Hide(true);
        }
        else
        {
            btnSendGift.Hide(false);
            text_giftButton.Hide(false);		
        }

        if (isPendingFriend && !isMyUnacceptedReq)
        {
            btnAcceptRaid.Hide(false);
            btnDeclineRaid.Hide(false);
        }
        else
        {
            btnAcceptRaid.Hide(true);
            btnDeclineRaid.Hide(true);
        }
        btnRemove.Hide(true);
        
    }
	
	//show the list in raid state
	public virtual void  changeToRaidState ()
	{
        btnSendGift.Hide(true);
        text_giftButton.Hide(true);
        // Accept appears only for a confirmed friend with a raid request; confirmed friends also
        // get their portrait shown.
        if (haveRaidRequest && !isPendingFriend)
        {
            Debug.Log("show raid btns");
            btnAcceptRaid.Hide(false);
        }
        else
            btnAcceptRaid.Hide(true);
        btnDeclineRaid.Hide(true);
        btnRemove.Hide(true);
        if (!isPendingFriend) showFBImage();
    }
    
    public virtual void changeToRaidInviteState()
	{
        btnSendGift.Hide(true);
        text_giftButton.Hide(true);
        btnAcceptRaid.Hide(true);
        btnDeclineRaid.Hide(true);
        btnRemove.Hide(true);

    }
	
	//sends the response to a pending friend request, removes the item when declined
	//reloads the friend list when the request succeeded
	public virtual IEnumerator dealWithRequest(bool accepted)
    {

        // Hiding accept and decline first stops a second tap from sending another answer. A
        // decline removes the row at once, before the server replies.
        btnAcceptRaid.Hide(true);
        btnDeclineRaid.Hide(true);

        int accepted_ = 0;
        if (accepted)
        {
            accepted_ = 1;
            
        }
        else
        {
            accepted_ = 0;
            removeThis();
        }
        // The accept parameter is 1 or 0. On success the whole friend list reloads; on error only
        // the message is printed and the row keeps its state.
        WWW www = new WWW(
            ServerProxy.instance.getURLBase() + ServerProxy.SEND_INVENT + "?" +
            "msg_id=" + msgID_friendReq +
            "&sender=" + sender_friendReq +
            "&recipient=" + recipient_friendReq +
            "&accept=" + accepted_);
        Debug.Log(www.url);
        yield return www;
        if (www.error != null)
        {
            print(www.error);
            www.Dispose();
        }
        else
        {
            friendList.reloadFriendList();
            www.Dispose();
        }
	}

    public virtual IEnumerator acceptRaidReq()
    {
        // A msg_id equal to "0" skips the request. On success the raid flag is cleared, the row is
        // redrawn and the battle scene is loaded; on error nothing else happens.
        if (!object.Equals(msgID_friendReq, "0"))
        {
            WWW www = new WWW(
                ServerProxy.instance.getURLBase() + ServerProxy.GET_FRIEND + "?" +
                "msg_id=" + msgID_friendReq +
                "&type=4");
            Debug.Log(www.url);
            yield return www;

            if (www.error != null)
            {
                print(www.error);
            }
            else
            {
                haveRaidRequest = false;

                changeToRaidState();
                www.Dispose();

                goToRaidBattle();

            }
        }
    }

    public virtual void goToRaidBattle()
    {
        // Sets the global battle state for a raid, level 1 on the FIRE planet, before fading to
        // the battle scene.
        GData.currentLevel = 1;
        GData.currentPlanet = GData.FIRE;

        GData.isRaidBattle = true;

        GotoProxy.fadeInScene(GotoProxy.BATTLESCENE);
    }
	
	//calls appropriate method when accept/reject request button clicked
    public virtual void  acceptRequest()
	{
        // A pending friend request takes precedence over a raid request when both flags are set.
        if (isPendingFriend)
            StartCoroutine(dealWithRequest(true));
        else if (haveRaidRequest)
            StartCoroutine(acceptRaidReq());

    }

    public virtual void  declineRequest()
    {
        if (isPendingFriend)
            StartCoroutine(dealWithRequest(false));
        else if (haveRaidRequest)
        {
        }
    }
	
	//constructs url string used to delete the friend, removes the item and sends it
	//logs whether the server returned "success"
	public virtual IEnumerator delFriendCoroutine ()
	{
		// The row is removed before the reply arrives, so a failed deletion appears only in the
		// log.
		WWW www = new WWW(
			ServerProxy.instance.getURLBase() + ServerProxy.GET_FRIEND + "?" + 
				"game_id=" + UserInfo.instance.getID() + 
				"&delete_id=" + userID);
        Debug.Log(www.url);

        removeThis();

        yield return www;
		if (www.error != null) {
			print (www.error);
		} else {
			string returnValue = www.data;
            if (returnValue == "success")
                Debug.Log("delete friend succeded");
            else
                Debug.Log(returnValue);
            www.Dispose();
		}
	}

    public virtual void deleteFriend()
    {
        // Records this row as the list's current item before opening the delete window.
        friendList.currentFlistItem = this;
        //about to delCurrentFriendItem 
        friendList.showDelFriendWindow();
    }
	
	public virtual void sendInviteRequest(){
		
	}

    public virtual void inviteFriendToRaid()
    {
        // Puts the list into time selection with setNormalMode as the back action, starts a new
        // raid with this friend as partner and marks a raid as being created.
        friendList.setTimeSelectMode();
        friendList.setNewRaidBackButtonMethod("setNormalMode");

            RaidManager.newRaid();
            RaidManager.addPartner(userID, txtName.Text, fbUserID);
        
        
        RaidManager.isCreatingRaid = true;

    }
	
    public virtual void sendGift()
    {
        // Opens the gift window and records this row as the list's current item.
        friendList.showGiftWindow();
        friendList.currentFlistItem = this;

    }


	//posts message to remove this item from the friend list
	public virtual void  removeThis ()
	{
		// Passes this row as both message arguments to whatever handles FriendList.REMOVE_ITEM.
		Message msg = new Message(FriendList.REMOVE_ITEM, this, this);
		MsgCenter.instance.dispatch(msg);
	}
    
    public virtual void Update()
    {
    
    }

}
