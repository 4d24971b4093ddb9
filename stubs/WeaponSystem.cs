// Stand-in for the weapon asset that the missions configure: the launcher's fire rate and the bullet's damage,
// the members that the game's scripts set. Firing and hitting belong to the asset and are not here.
using UnityEngine;

// A member can't share its class's name, so Damage's field stands on its base class.
public class DamageBase : MonoBehaviour {
	public int Damage;
}

public class Damage : DamageBase { }

public class WeaponLauncher : MonoBehaviour {
	public float FireRate;
}
