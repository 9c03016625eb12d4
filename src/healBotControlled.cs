/// <summary>
/// Plays a one-second bouncing grow to 1.25 times x and y scale through iTween, then removes its
/// game object.
/// </summary>
[System.Serializable]
public  class healBotControlled : UnityEngine.MonoBehaviour {
    public healBotControlled() {
    }
    public virtual void Start() {
        System.Collections.Hashtable argsHash = new Boo.Lang.Hash();
        argsHash.Add("scale", new UnityEngine.Vector3(1.25f, 1.25f, 1));
        argsHash.Add("time", 1);
        argsHash.Add("easetype", "easeOutBounce");
        argsHash.Add("oncomplete", "destroySelf");
        iTween.ScaleTo(this.gameObject, argsHash);
    }
    /// <summary>
    /// Called by name when the scale ends; waits one second before destroying the whole game
    /// object.
    /// </summary>
    public virtual System.Collections.IEnumerator destroySelf() {
        yield return new UnityEngine.WaitForSeconds(1);
        UnityEngine.Object.Destroy(this.gameObject);
    }
}
