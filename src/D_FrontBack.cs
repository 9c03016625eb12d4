/*
 * Removes its own game object twenty seconds after Start, or sooner on the first frame that finds
 * the shared back-call flag at one.
 */
using System;
using UnityEngine;

[Serializable]
public class D_FrontBack : MonoBehaviour
{
    public virtual void Start()
    {
        Invoke("DgameObject", 20f);
    }

    public virtual void DgameObject()
    {
        Destroy(gameObject);
    }

    public virtual void Update()
    {
        if (UserInfo.BackCall == 1)
        {
            UserInfo.BackCall = 0;
            Destroy(gameObject);
        }
    }
}
