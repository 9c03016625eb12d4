/*
 * A slot for one equip type that records, per hero type, which item is equipped and tells
 * listeners when the target hero changes. targetHero must run before the equip methods, because
 * they key the table on the current hero's type.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EquipSlot : MsgDispatcher {
    [System.NonSerialized]
    public static string CHANGE_HERO = "CHANGE_HERO";
    public string type;
    private HeroData hero;
    private Hashtable equipHash;

    public EquipSlot() {
        equipHash = new Hashtable();
    }

    public virtual void targetHero(HeroData heroD) {
        hero = heroD;
        // Listeners receive the slot itself and can read the new hero's item through
        // currentHeroEquip.
        Message msg = new Message(CHANGE_HERO, this);
        dispatch(msg);
    }

    [Boo.Lang.DuckTyped()]
    public virtual object currentHeroEquip() {
        { object _tmp0 = equipHash[hero.type]; return _tmp0; }
    }

    public virtual bool canEquip(EquipData equipD) {
        return type == equipD.type;
    }

    public virtual void equipMatchingData(EquipData equipD) {
        if (canEquip(equipD)) {
            // Keyed by hero type, so each hero type holds at most one item in this slot.
            equipHash[hero.type] = equipD;
            hero.equipObj(type, equipD);
            equipD.state = EquipData.STATE_ENUM.EQUIPPED;
        }
    }

    public virtual void unEquip() {
        EquipData equipData;
        { object _tmp1 = equipHash[hero.type];
          if (!(_tmp1 is EquipData)) _tmp1 = ((EquipData) Boo.Lang.Runtime.RuntimeServices.Coerce(_tmp1, typeof(EquipData)));
          equipData = ((EquipData) _tmp1); }
        // The item goes back to inventory state before its entry and the hero's copy are removed.
        equipData.state = EquipData.STATE_ENUM.INVENTORY;
        equipHash.Remove(hero.type);
        hero.unEquipObj(type);
    }
}
