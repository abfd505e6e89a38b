/*
 * Codes stored in the Steering pref: Tilt 0, Wheel 1.
 */
using System;

[Serializable]
public class SteeringModeType
{
	[NonSerialized] 
	public static int Tilt = 0;
	[NonSerialized] 
	public static int Wheel = 1;
}
