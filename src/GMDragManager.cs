/*
 * Scrolls a panel up and down by finger drag and keeps its offset between 0 and dragHigh. After
 * the finger lifts, the panel keeps gliding and slows each frame. Each frame, Update first runs
 * the glide in drag(), then reads the first touch. It raycasts that touch against this object and
 * sends Began, Moved and Ended to the finger handlers. Last, updatemerchandiseItem turns scrolled
 * distance into 200-unit steps. It dispatches the step count as a message. All of these share the
 * same state: currentDragHigh, spd, isDrag and prevHigh.
 */
using System;
using UnityEngine;

[Serializable]
public class GMDragManager : MonoBehaviour{
    public GameObject fg_armoryPanel;

    /// <summary>
    /// Largest scroll offset the panel may reach; setDragHeight replaces this default with its
    /// first argument minus 500, floored at 0.
    /// </summary>
    [HideInInspector]
    private int dragHigh = 1532;

    /// <summary>
    /// Current scroll offset, held between 0 and dragHigh; after setDragHeight or resetData the
    /// panel's local y equals 20 plus this value.
    /// </summary>
    [HideInInspector]
    private int currentDragHigh;

    /// <summary>
    /// Set on Began and cleared on Ended, so Moved events are handled only for a touch that began
    /// on this object.
    /// </summary>
    private bool isTouch;

    [HideInInspector]
    public bool isDrag;
 
    [HideInInspector]
	public Vector2 mousePt;

    /// <summary>
    /// Last drag step in whole units, reused by drag() as the glide speed.
    /// </summary>
    [HideInInspector]
    public int spd;

    /// <summary>
    /// Offset at which the last shift message was counted; it moves only in multiples of 200.
    /// </summary>
    private int prevHigh = 500;

    private int boundaryHigh = 700;

    /// <summary>
    /// Example: num 1532 gives dragHigh 1032; num 400 gives -100, so dragHigh and addHeight both
    /// become 0 and the panel sits at y 20.
    /// </summary>
    public void setDragHeight(int num, int addHeight){
        dragHigh = num - 500;
        prevHigh = 500;
        boundaryHigh = 700;

        if(dragHigh < 0){
            dragHigh=0;
            addHeight = 0;
        }
		int i = 20+addHeight;
        Vector3 pos = fg_armoryPanel.transform.localPosition;
        pos.y = i;
        fg_armoryPanel.transform.localPosition = pos;
        currentDragHigh = 0 + addHeight;
    }

    /// <summary>
    /// Puts the panel back at y 20 with offset 0 but keeps dragHigh and prevHigh as they are.
    /// </summary>
    public void resetData()
    {
        currentDragHigh = 0;
		int i = 20;
        Vector3 pos = fg_armoryPanel.transform.localPosition;
        pos.y = i;
        fg_armoryPanel.transform.localPosition = pos;
    }

    public void fingerDownHandler(Vector2 point)
    {
        mousePt = point;
        spd = 0;
        isTouch = true;
    }

    /// <summary>
    /// Moves the panel by the finger's vertical change since the last event, truncated to an int. A
    /// step that would pass either end snaps the panel exactly to that end and stops the glide. If
    /// the panel is already at that end, nothing moves.
    /// </summary>
    public void fingerDragHandler(Vector2 point)
    {
        int num = (int)(point.y - mousePt.y);
		if(0 != num){
    		if(currentDragHigh + num <= 0){
                if(currentDragHigh != 0){
                    float nowOffsetY = this.fg_armoryPanel.transform.localPosition.y - currentDragHigh;
                    Vector3 pos = this.fg_armoryPanel.transform.localPosition;
                    pos.y = nowOffsetY;
                    this.fg_armoryPanel.transform.localPosition = pos;
                    currentDragHigh = 0;
					isDrag = false;					
				}
            }else if(currentDragHigh + num >= dragHigh){
                if (currentDragHigh != dragHigh){
                    float nowOffsetY = this.fg_armoryPanel.transform.localPosition.y + (dragHigh - currentDragHigh);
					Vector3 pos = this.fg_armoryPanel.transform.localPosition;
					pos.y = nowOffsetY;
					this.fg_armoryPanel.transform.localPosition = pos;
					currentDragHigh = dragHigh;
					isDrag = false;
                }
			}else{
				currentDragHigh += num;
				float nowOffsetY = this.fg_armoryPanel.transform.localPosition.y + num;
				Vector3 pos = this.fg_armoryPanel.transform.localPosition;
				pos.y = nowOffsetY;
				this.fg_armoryPanel.transform.localPosition = pos;
				isDrag = true;
				spd = num;
			}
		}
		// Stored on every call, even when nothing moved, so the next delta is measured from this
		// point.
		mousePt = point;
    }

    public void drag()
    {
	
		// The panel glides on only once no finger is on the screen.
		if (isDrag && UnityEngine.Input.touchCount == 0){
			// Loses 10% and truncates toward zero each frame: 10 becomes 9, 8, 7 and so on down to
			// 1, then 0, which ends the glide; -5 becomes -4.
			spd = (int)(spd * 0.9f);
			if(spd == 0){
				isDrag = false;
			}else{
				if(currentDragHigh + spd <= 0){
					if(currentDragHigh != 0){
						float nowOffsetY = this.fg_armoryPanel.transform.localPosition.y - currentDragHigh;
						Vector3 pos = this.fg_armoryPanel.transform.localPosition;
						pos.y = nowOffsetY;
						this.fg_armoryPanel.transform.localPosition = pos;
						currentDragHigh = 0;
						isDrag = false;					
					}
				}else if(currentDragHigh + spd >= dragHigh){
					if (currentDragHigh != dragHigh){
						float nowOffsetY = this.fg_armoryPanel.transform.localPosition.y + (dragHigh - currentDragHigh);
						Vector3 pos = this.fg_armoryPanel.transform.localPosition;
						pos.y = nowOffsetY;
						this.fg_armoryPanel.transform.localPosition = pos;
						currentDragHigh = dragHigh;
						isDrag = false;
					}
				}else{
					currentDragHigh += spd;
					float nowOffsetY = this.fg_armoryPanel.transform.localPosition.y + spd;
					Vector3 pos = this.fg_armoryPanel.transform.localPosition;
					pos.y = nowOffsetY;
					this.fg_armoryPanel.transform.localPosition = pos;	
				}	
			}
		}			
    }
	
    public void Update()
    {
	
        drag();
        
        if (UnityEngine.Input.touchCount > 0) {
			// This return also skips updatemerchandiseItem, so no shift messages go out while the
			// flag is set.
			if(GData.isBuying)return;
            Vector2 vector = UnityEngine.Input.GetTouch(0).position;
            Vector2 point = Camera.mainCamera.ScreenToWorldPoint(vector);

            Ray ray = Camera.main.ScreenPointToRay(vector);
            // Only a touch whose ray hits this object's own collider drives the scroll.
            if (Physics.Raycast(ray ,out outHit)&& outHit.transform.gameObject == gameObject) {
           
                switch(UnityEngine.Input.GetTouch(0).phase){
                    case TouchPhase.Began:	fingerDownHandler(point); 
							break;
					case TouchPhase.Moved:	if (isTouch)fingerDragHandler(point);
							break;
					case TouchPhase.Ended:	isTouch = false;
											mousePt = point;
				            break;
							
				
                }
            }
        }
		
		updatemerchandiseItem();
    } 
	
	private RaycastHit outHit;

	/// <summary>
	/// Counts whole 200-unit steps between prevHigh and a target offset and sends the signed count
	/// as msg.data. Example: in the lower range, offset 950 with prevHigh 500 gives (950-500)/200 =
	/// 2, so prevHigh becomes 900. Falling back below 700 later gives (500-900)/200 = -2 and
	/// returns it to 500. Integer division drops any remainder under 200.
	/// </summary>
	public void updatemerchandiseItem(){
		int index=0;
		if(currentDragHigh<dragHigh-950){
			if(currentDragHigh >= boundaryHigh){
				index = (currentDragHigh - prevHigh) / 200;
			}else if(prevHigh != 500){
				index = (500 - prevHigh) / 200;
            }				
		}else if(prevHigh != dragHigh-1000){
			index = (dragHigh - 1000 - prevHigh) / 200;
        }
		if(index!=0){
			prevHigh += index*200;
			Message msg = new Message(MerchantsManager.UPDATE_MERCHANDISE_ITEM, this);
			msg.data = index;
			Debug.Log("__>shen me ;;;"+currentDragHigh + " "+" ");
			MsgCenter.instance.dispatch(msg);
		}
	
	}
}
