/*
 * Has no behaviour, since its Start and Update bodies are empty.
 */
using UnityEngine;

public class EffectBlink : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
