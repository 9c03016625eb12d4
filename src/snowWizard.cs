/*
 * Reacts to the end of each animation: after Attack or Damage it returns to a paused Move pose,
 * and after Death it pauses and invokes stunToNormal in 2 seconds if stunned, else destroyThis in
 * 3.
 */
using System;
using UnityEngine;
[Serializable]
public class snowWizard : EnemyRemote
{
  protected override void AnimaPlayEnd(string animaName)
  {
    if (animaName == "Attack")
    {
      this.isPlayAtkAnim = false;
      this.playAnim("Move");
      this.pieceAnima.pauseAnima();
    }
    else if (animaName == "Damage")
    {
      this.playAnim("Move");
      this.pieceAnima.pauseAnima();
    }
    else if (animaName == "Death")
    {
      this.pieceAnima.pauseAnima();
      if (this.abnormalState == Character.ABNORMAL_NUM.STUN)
        this.Invoke("stunToNormal", 2f);
      else
        this.Invoke("destroyThis", 3f);
    }
  }
}
