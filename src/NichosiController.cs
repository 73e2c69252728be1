using UnityEngine;

/// <summary>
/// The little figures that celebrate a purchase, one particle each.
/// </summary>
public class NichosiController : MonoBehaviour {
	public ParticleSystem Nichosi, SuperNichosi;

	public void SummonNichosi () {
		Nichosi.Emit(1);
	}

	public void SummonSuperNichosi () {
		SuperNichosi.Emit(1);
	}
}
