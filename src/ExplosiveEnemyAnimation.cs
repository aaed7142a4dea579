using System.Collections;
using UnityEngine;

public class ExplosiveEnemyAnimation : MonoBehaviour
{
	public AnimationCurve scaleCurve;

	/// <summary>
	/// starts scale animation for enemy.
	/// animates own transform if no transform is given.
	/// </summary>
	public void Animate(float duration, Transform t = null)
	{
		if (t == null)
		{
			t = this.transform;
		}
		StartCoroutine(animateScale(t, duration));
	}

	/// <summary>
	/// Scales relative to the size at the start, so a curve value of 1 keeps the original size.
	/// </summary>
	IEnumerator animateScale(Transform t, float duration)
	{
		Vector3 originalSize = t.localScale;
		float animationTime = 0f;

		while (animationTime < duration)
		{
			yield return null;
			animationTime += Time.deltaTime;
			t.localScale = originalSize * (scaleCurve.Evaluate(animationTime / duration));

		}
	}

	void OnDestroy()
	{
		StopAllCoroutines();
	}
}
