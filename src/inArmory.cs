/*
 * Empty component whose Start and Update do nothing.
 */
using UnityEngine;
using System;
[Serializable]
public class inArmory : MonoBehaviour {

 public void Start () {
 }

 public void Update () {
 }
}
