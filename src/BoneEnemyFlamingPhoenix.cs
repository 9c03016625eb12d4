/*
 * Builds a lookup from string part names to this enemy's body-part GameObjects and keeps it in the
 * inherited partList. The head, body and leg fields are used here but not declared here, so they
 * come from PieceAnimation.
 */
using System;

[Serializable]
public class BoneEnemyFlamingPhoenix : PieceAnimation
{
    public UnityEngine.GameObject armUpR;
    public UnityEngine.GameObject armUpL;
    public UnityEngine.GameObject armDownR;
    public UnityEngine.GameObject armDownL;
    public UnityEngine.GameObject sash;
    public UnityEngine.GameObject sword;
    public UnityEngine.GameObject Shadow;
    public UnityEngine.GameObject legupL;
    public UnityEngine.GameObject legupR;
    public UnityEngine.GameObject eft;

    public BoneEnemyFlamingPhoenix()
    {
    }

    public override void Awake() =>
        base.Awake();

    protected override void initPartData()
    {
        // Each call replaces any earlier table. Unassigned fields are stored as null entries, not
        // skipped.
        this.partList = new System.Collections.Hashtable();
        this.partList["head"] = this.head;
        // Keys need not match field names: body is stored under "bodyUp".
        this.partList["bodyUp"] = this.body;
        this.partList["legL"] = this.legL;
        this.partList["legR"] = this.legR;
        this.partList["armUpR"] = this.armUpR;
        this.partList["armDownR"] = this.armDownR;
        this.partList["armUpL"] = this.armUpL;
        this.partList["armDownL"] = this.armDownL;
        this.partList["sash"] = this.sash;
        // Likewise, sword becomes "weapon" and eft becomes "weaponC_F".
        this.partList["weapon"] = this.sword;
        this.partList["Shadow"] = this.Shadow;
        this.partList["legupL"] = this.legupL;
        this.partList["legupR"] = this.legupR;
        this.partList["weaponC_F"] = this.eft;
    }
}
