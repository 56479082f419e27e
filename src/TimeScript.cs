/*
 * Holds only a Text reference, which Scenes wires to level 20's TimerText.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeScript : MonoBehaviour {

	public Text TimerText;
}
