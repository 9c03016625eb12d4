/*
 * Rebuilds all rows on every setRaidList and remembers which row transform stands for which raid
 * table. Update raycasts each new first touch to find the row that was hit.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The raids this player hosts or joins, one row each; a touch on a row opens its detail.
/// </summary>
[System.Serializable]
public class RaidList : MonoBehaviour
{
	public GameObject itemPrb;
	public GameObject newRaidBtn;
	public float rowHeight = 80;
	[HideInInspector]
	public RaycastHit outHit;

	private Hashtable rows = new Hashtable();

	public virtual void setRaidList(ArrayList list)
	{
		// Old rows are destroyed before the table is cleared, so a shorter list leaves no stale
		// rows behind.
		foreach (Transform t in rows.Keys)
			Destroy(t.gameObject);
		rows.Clear();
		newRaidBtn.SetActiveRecursively(GData.shouldShowRaidButtons);
		if (list == null) return;
		for (int i = 0; i < list.Count; i++) {
			Hashtable info = (Hashtable)list[i];
			int done = 0;
			// done counts the four paths that RaidManager reports finished; paths A and C finished
			// gives 2/4.
			foreach (string p in new string[] { "pathA", "pathB", "pathC", "pathD" })
				if (RaidManager.finishedPath(p, info)) done++;
			GameObject row = (GameObject)Instantiate(itemPrb);
			row.name = "raid" + info["id"];
			row.transform.parent = transform;
			row.transform.localPosition = new Vector3(0, -i * rowHeight, 0);
			// sender is cut at the first '$', so "NAME$ID$FBID" shows only NAME.
			row.GetComponent<SpriteText>().Text = ((string)info["sender"]).Split('$')[0] + "'s raid: " + done + "/4 paths done";
			rows[row.transform] = info;
		}
	}

	public virtual void Update()
	{
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) {
			Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
			// Only a hit on a row's own transform opens a detail; a hit on a child collider or any
			// other object is ignored.
			if (Physics.Raycast(ray, out outHit) && rows.Contains(outHit.transform))
				RaidManager.showRaidDetail((Hashtable)rows[outHit.transform]);
		}
	}
}
