using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Applies garage items to a car model: paint and vinyl go on the body material, rims replace what
// sits on each wheel.
public static class MaterialManager
{
	public const float colorChangeTime = 0.5f;

	// force sets the colour at once (a car being set up); otherwise it blends over colorChangeTime.
	public static void ChangeColorAnimating(CarResources car, Material mat, bool force)
	{
		Material body = car.body.material;
		car.StopAllCoroutines();
		if (force)
		{
			body.color = mat.color;
			return;
		}
		car.StartCoroutine(BlendColor(body, body.color, mat.color));
	}

	static IEnumerator BlendColor(Material body, Color from, Color to)
	{
		for (float t = 0f; t < colorChangeTime; t += Time.deltaTime)
		{
			body.color = Color.Lerp(from, to, t / colorChangeTime);
			yield return null;
		}
		body.color = to;
	}

	public static void ChangeDisk(CarResources car, Transform diskPrefab)
	{
		foreach (Transform wheel in car.wheels)
		{
			List<Transform> old = new List<Transform>();
			foreach (Transform child in wheel)
				old.Add(child);
			foreach (Transform child in old)
				Object.Destroy(child.gameObject);
			Transform disk = Object.Instantiate(diskPrefab);
			disk.parent = wheel;
			disk.localPosition = Vector3.zero;
			disk.localRotation = Quaternion.identity;
			disk.localScale = diskPrefab.localScale;
		}
	}

	// A null texture leaves the body without vinyl.
	public static void ChangeVynil(CarResources car, Texture2D texture)
	{
		car.body.material.mainTexture = texture;
	}
}
