/*
 * Contract for objects that switch a highlight on and off.
 */
using UnityEngine;

public interface Blinkable {
	void BlinkOn();
	void BlinkOff();
}
