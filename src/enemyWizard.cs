using UnityEngine;

/// <summary>
/// An enemy copy of a hero; the cowboy, druid, marine and trainer copies build on it.
/// </summary>
[System.Serializable]
public class enemyWizard : Enemy {
}
