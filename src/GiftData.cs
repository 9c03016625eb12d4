/*
 * Gift record pairing an integer id with an fb id string, exposed only through getters. The two
 * static strings are excluded from serialization.
 */
using UnityEngine;
[System.Serializable]
public class GiftData {
    [System.NonSerialized]
    public static string RESURRECTION = "10";
    [System.NonSerialized]
    public static string MANA = "11";
    private int  id;
    private string  fb_id = "";

    public GiftData(int  id, string  fb_id) {
        this.id = id;
        this.fb_id = fb_id;
    }

    public virtual int getID() {
        return id;
    }

    public virtual string getFbID() {
        return fb_id;
    }
}
