/// <summary>
/// Grays a planet icon by its lock flag. Start reads MapMgr.mapLockHash for this icon's type and
/// parses it as a bool. A true value sets the material's _GrayFactor to 0 and false sets it to 1.
/// </summary>
[System.Serializable]
public class PlanetIcon : UnityEngine.MonoBehaviour
{
	
	private bool mapIsLock;
	
	public string type;
	
	public virtual bool  getMapIsLock (){
		return mapIsLock;
	}
	
	public virtual void  setMapIsLock ( bool maplock){
		mapIsLock = maplock;
	}

	public virtual void Awake ()
	{
	}
	
	// Use this for initialization
	public virtual void Start ()
	{
		updateMapIsLock();
	}
	
	public virtual void  updateMapIsLock (){
		bool targetLock=true;
		setMapIsLock(bool.Parse(""+MapMgr.mapLockHash[type]));
		if(mapIsLock == targetLock){
			gameObject.renderer.material.SetFloat("_GrayFactor", 0);
		}else{
			gameObject.renderer.material.SetFloat("_GrayFactor", 1);
		}
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
	}
}
