/*
 * Each run picks a random hero from HeroMgr and sets it as this character's target.
 */
using UnityEngine;

[System.Serializable]
public class EnemyAI : ScriptableObject {
    public Character character;
    
    public virtual void run(){
        Hero randomHero = HeroMgr.getRandomHero();
        character.setTarget(randomHero.gameObject);
    }
}
