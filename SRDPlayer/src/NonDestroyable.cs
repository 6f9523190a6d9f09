/*
 * Keeps this GameObject alive across scene loads.
 */
using UnityEngine;

public class NonDestroyable : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad (gameObject);
	}
}
