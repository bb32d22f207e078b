using UnityEngine;

/// <summary>
/// Objects that bullets can damage.
/// </summary>
public interface IDamageble 
{
	// call ed by bullets at the collider point.
	void Hit(int applyDamage, Vector3 pointOfContact);
}
