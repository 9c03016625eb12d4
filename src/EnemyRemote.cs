using System;

/// <summary>
/// An enemy that attacks from a distance.
/// </summary>
[Serializable]
public class EnemyRemote : Enemy
{
	public float range = 300f;

	protected override void initProperty() {
		base.initProperty();
		atkRange = range;
	}
}
