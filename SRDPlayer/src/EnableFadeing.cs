/*
 * Ties m_Light's fade-in and its instant hide to this component's enable state.
 */
using UnityEngine;
using nUtil;

public class EnableFadeing : MonoBehaviour{
	public fadersScript m_Light;
	void OnEnable () {
		m_Light.show(0.5f);
	}
	void OnDisable () {
		m_Light.hideImmediately();
	}
}
