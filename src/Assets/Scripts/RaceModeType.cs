/*
 * Integer race-mode codes that screens store under the RaceMode preference.
 */
using System;

[Serializable]
public class RaceModeType
{
	[NonSerialized] 
	public static int Normal = 0;
	[NonSerialized] 
	public static int TimeTrial = 1;
	[NonSerialized] 
	public static int Elimination = 2;
}
