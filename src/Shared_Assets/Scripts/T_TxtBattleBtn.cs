/*
 * A component whose Start, Update and WriteText methods do nothing.
 */
using UnityEngine;

public class T_TxtBattleBtn : MonoBehaviour {

	void Start() {
	
	}

	void Update() {
	
	}

	void WriteText() {
	
	}
}
