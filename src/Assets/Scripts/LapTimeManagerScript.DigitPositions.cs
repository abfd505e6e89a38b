/*
 * Lays out three on-screen lap timers, each built from six GUITexture holders: minutes, a
 * separator, tens of seconds, ones of seconds, a second separator and tenths. Each method places
 * the minutes holder at an anchor and then derives every following holder's x from the holder just
 * placed, so the statements must run in this order. Positions are viewport fractions. Digit
 * spacing comes from the pixel width of the first entry of ListOfRMinutes divided by Screen.width,
 * so all three timers share that width and reflect the screen width at the time of the call.
 */
using UnityEngine;
public partial class LapTimeManagerScript : MonoBehaviour
{
	/// <summary>
	/// Positions the race timer's R holders, with the row height chosen by RaceMode; ListOfRMinutes
	/// must hold at least one entry or the width lookup below fails.
	/// </summary>
	public void SetRaceTimeDigitGUITexturesPosition ()
	{
		// A RaceMode other than the three handled below leaves RacetimerY at 0, which puts the
		// whole row on the bottom edge of the viewport.
		float RacetimerX = 0;
		float RacetimerY = 0f;
		// Converts one digit's pixel width into a viewport fraction: a 30-pixel digit on a
		// 1000-pixel-wide screen gives 0.03, which is added before each digit below, less a small
		// overlap constant.
		float DigitTempDimensionWidth = ListOfRMinutes[0].pixelInset.width / Screen.width;
		// Normal and TimeTrial share the row at 0.87 of the screen height, while Elimination moves
		// it up to 0.94, the same height as the elimination timer, which sits 0.3 further right.
		if (RaceMode == RaceModeType.Normal)
		{
			RacetimerX = 0;
			RacetimerY = 0.87f;
		} else if (RaceMode == RaceModeType.TimeTrial)
		{
			RacetimerX = 0;
			RacetimerY = 0.87f;
		}
		else if (RaceMode == RaceModeType.Elimination)
		{
			RacetimerX = 0;
			RacetimerY = 0.94f;
		}
		// Position of R's.
		float X = 0 + RacetimerX + 0.14f;
		// Minutes goes to x = RacetimerX + 0.14. x is written first, keeping the old y and z, and
		// then y is written, keeping the new x, so z stays as set in the scene.
		GUITextureRHolderMinutes.transform.position = new Vector3(X, GUITextureRHolderMinutes.transform.position.y, GUITextureRHolderMinutes.transform.position.z);
		float Y = RacetimerY;
		GUITextureRHolderMinutes.transform.position = new Vector3(GUITextureRHolderMinutes.transform.position.x, Y, GUITextureRHolderMinutes.transform.position.z);
		
		// Each following holder reads back the x just written to its left neighbour; separators
		// sit a fixed 0.016 after the preceding digit, while digits add one digit width minus an
		// overlap.
		float DoublepointFirstPositionX = GUITextureRHolderMinutes.transform.position.x + 0.016f;
		GUITextureRHolderDoublePointFirst.transform.position = new Vector3(DoublepointFirstPositionX, GUITextureRHolderDoublePointFirst.transform.position.y, GUITextureRHolderDoublePointFirst.transform.position.z);
		float DoublepointFirstPositionY = GUITextureRHolderMinutes.transform.position.y;
		GUITextureRHolderDoublePointFirst.transform.position = new Vector3(GUITextureRHolderDoublePointFirst.transform.position.x, DoublepointFirstPositionY, GUITextureRHolderDoublePointFirst.transform.position.z);
		
		// With a 0.03 width and minutes at 0.14, the separator lands at 0.156, tens at 0.156 +
		// 0.03 - 0.02 = 0.166, ones at 0.166 + 0.03 - 0.016 = 0.18, the second separator at 0.196
		// and tenths at 0.196 + 0.03 - 0.018 = 0.208.
		float TensOfSecondsPositionX = GUITextureRHolderDoublePointFirst.transform.position.x + DigitTempDimensionWidth - 0.02f;
		GUITextureRHolderTensOfSeconds.transform.position = new Vector3(TensOfSecondsPositionX, GUITextureRHolderTensOfSeconds.transform.position.y, GUITextureRHolderTensOfSeconds.transform.position.z);
		// Every holder copies the minutes holder's y, so the whole row shares the height set for
		// minutes.
		float TensOfSecondsPositionY = GUITextureRHolderMinutes.transform.position.y;
		GUITextureRHolderTensOfSeconds.transform.position = new Vector3(GUITextureRHolderTensOfSeconds.transform.position.x, TensOfSecondsPositionY, GUITextureRHolderTensOfSeconds.transform.position.z);
		
		float OnesOfSecondsPositionX = GUITextureRHolderTensOfSeconds.transform.position.x + DigitTempDimensionWidth - 0.016f;
		GUITextureRHolderOnesOfSeconds.transform.position = new Vector3(OnesOfSecondsPositionX, GUITextureRHolderOnesOfSeconds.transform.position.y, GUITextureRHolderOnesOfSeconds.transform.position.z);
		float OnesOfSecondsPositionY = GUITextureRHolderMinutes.transform.position.y;
		GUITextureRHolderOnesOfSeconds.transform.position = new Vector3(GUITextureRHolderOnesOfSeconds.transform.position.x, OnesOfSecondsPositionY, GUITextureRHolderOnesOfSeconds.transform.position.z);
		
		float DoublePointSecondPositionX = GUITextureRHolderOnesOfSeconds.transform.position.x + 0.016f;
		GUITextureRHolderDoublePointSecond.transform.position = new Vector3(DoublePointSecondPositionX, GUITextureRHolderDoublePointSecond.transform.position.y, GUITextureRHolderDoublePointSecond.transform.position.z);
		float DoublePointSecondPositionY = GUITextureRHolderMinutes.transform.position.y;
		GUITextureRHolderDoublePointSecond.transform.position = new Vector3(GUITextureRHolderDoublePointSecond.transform.position.x, DoublePointSecondPositionY, GUITextureRHolderDoublePointSecond.transform.position.z);
		
		// Tenths overlap their separator by 0.018, a little less than the 0.02 used after the
		// first separator.
		float OneTenthOfSecondsPositionX = GUITextureRHolderDoublePointSecond.transform.position.x + DigitTempDimensionWidth - 0.018f;
		GUITextureRHolderOneTenthOfSeconds.transform.position = new Vector3(OneTenthOfSecondsPositionX, GUITextureRHolderOneTenthOfSeconds.transform.position.y, GUITextureRHolderOneTenthOfSeconds.transform.position.z);
		float OneTenthOfSecondsPositionY = GUITextureRHolderMinutes.transform.position.y;
		GUITextureRHolderOneTenthOfSeconds.transform.position = new Vector3(GUITextureRHolderOneTenthOfSeconds.transform.position.x, OneTenthOfSecondsPositionY, GUITextureRHolderOneTenthOfSeconds.transform.position.z);
		
	}
	/// <summary>
	/// Lays out the fastest-lap F holders with the same chain as the race timer, but on a fixed row
	/// at 0.8 that does not depend on RaceMode. That is 0.07 below the race timer in Normal and
	/// TimeTrial. It still takes its digit width from ListOfRMinutes, so that list must be
	/// non-empty here too.
	/// </summary>
	public void SetFastestLapTimeDigitGUITexturesPosition ()
	{
		float RacetimerX = 0;
		float RacetimerY = 0.8f;
		float DigitTempDimensionWidth = ListOfRMinutes[0].pixelInset.width / Screen.width;
		// Position of F's fastest lap timer.
		float X = 0 + RacetimerX + 0.14f;
		GUITextureFHolderMinutes.transform.position = new Vector3(X, GUITextureFHolderMinutes.transform.position.y, GUITextureFHolderMinutes.transform.position.z);
		float Y = RacetimerY;
		GUITextureFHolderMinutes.transform.position = new Vector3(GUITextureFHolderMinutes.transform.position.x, Y, GUITextureFHolderMinutes.transform.position.z);
		
		float DoublepointFirstPositionX = GUITextureFHolderMinutes.transform.position.x + 0.016f;
		GUITextureFHolderDoublePointFirst.transform.position = new Vector3(DoublepointFirstPositionX, GUITextureFHolderDoublePointFirst.transform.position.y, GUITextureFHolderDoublePointFirst.transform.position.z);
		float DoublepointFirstPositionY = GUITextureFHolderMinutes.transform.position.y;
		GUITextureFHolderDoublePointFirst.transform.position = new Vector3(GUITextureFHolderDoublePointFirst.transform.position.x, DoublepointFirstPositionY, GUITextureFHolderDoublePointFirst.transform.position.z);
		
		float TensOfSecondsPositionX = GUITextureFHolderDoublePointFirst.transform.position.x + DigitTempDimensionWidth - 0.02f;
		GUITextureFHolderTensOfSeconds.transform.position = new Vector3(TensOfSecondsPositionX, GUITextureFHolderTensOfSeconds.transform.position.y, GUITextureFHolderTensOfSeconds.transform.position.z);
		float TensOfSecondsPositionY = GUITextureFHolderMinutes.transform.position.y;
		GUITextureFHolderTensOfSeconds.transform.position = new Vector3(GUITextureFHolderTensOfSeconds.transform.position.x, TensOfSecondsPositionY, GUITextureFHolderTensOfSeconds.transform.position.z);
		
		float OnesOfSecondsPositionX = GUITextureFHolderTensOfSeconds.transform.position.x + DigitTempDimensionWidth - 0.016f;
		GUITextureFHolderOnesOfSeconds.transform.position = new Vector3(OnesOfSecondsPositionX, GUITextureFHolderOnesOfSeconds.transform.position.y, GUITextureFHolderOnesOfSeconds.transform.position.z);
		float OnesOfSecondsPositionY = GUITextureFHolderMinutes.transform.position.y;
		GUITextureFHolderOnesOfSeconds.transform.position = new Vector3(GUITextureFHolderOnesOfSeconds.transform.position.x, OnesOfSecondsPositionY, GUITextureFHolderOnesOfSeconds.transform.position.z);
		
		float DoublePointSecondPositionX = GUITextureFHolderOnesOfSeconds.transform.position.x + 0.016f;
		GUITextureFHolderDoublePointSecond.transform.position = new Vector3(DoublePointSecondPositionX, GUITextureFHolderDoublePointSecond.transform.position.y, GUITextureFHolderDoublePointSecond.transform.position.z);
		float DoublePointSecondPositionY = GUITextureFHolderMinutes.transform.position.y;
		GUITextureFHolderDoublePointSecond.transform.position = new Vector3(GUITextureFHolderDoublePointSecond.transform.position.x, DoublePointSecondPositionY, GUITextureFHolderDoublePointSecond.transform.position.z);
		
		float OneTenthOfSecondsPositionX = GUITextureFHolderDoublePointSecond.transform.position.x + DigitTempDimensionWidth - 0.018f;
		GUITextureFHolderOneTenthOfSeconds.transform.position = new Vector3(OneTenthOfSecondsPositionX, GUITextureFHolderOneTenthOfSeconds.transform.position.y, GUITextureFHolderOneTenthOfSeconds.transform.position.z);
		float OneTenthOfSecondsPositionY = GUITextureFHolderMinutes.transform.position.y;
		GUITextureFHolderOneTenthOfSeconds.transform.position = new Vector3(GUITextureFHolderOneTenthOfSeconds.transform.position.x, OneTenthOfSecondsPositionY, GUITextureFHolderOneTenthOfSeconds.transform.position.z);
	}
	
	/// <summary>
	/// Lays out the elimination E holders from a fixed anchor: minutes lands at x = 0.3 + 0.14 =
	/// 0.44, y = 0.94. With the 0.03 example width the chain gives 0.456, 0.466, 0.48, 0.496 and
	/// ends with tenths at 0.508.
	/// </summary>
	public void SetEliminationTimerDigitGUITexturesPosition ()
	{
		float RacetimerX = 0.3f;
		float RacetimerY = 0.94f;
		float DigitTempDimensionWidth = ListOfRMinutes[0].pixelInset.width / Screen.width;
		// Position of E's.
		float X = 0 + RacetimerX + 0.14f;
		GUITextureEHolderMinutes.transform.position = new Vector3(X, GUITextureEHolderMinutes.transform.position.y, GUITextureEHolderMinutes.transform.position.z);
		float Y = RacetimerY;
		GUITextureEHolderMinutes.transform.position = new Vector3(GUITextureEHolderMinutes.transform.position.x, Y, GUITextureEHolderMinutes.transform.position.z);
		
		float DoublepointFirstPositionX = GUITextureEHolderMinutes.transform.position.x + 0.016f;
		GUITextureEHolderDoublePointFirst.transform.position = new Vector3(DoublepointFirstPositionX, GUITextureEHolderDoublePointFirst.transform.position.y, GUITextureEHolderDoublePointFirst.transform.position.z);
		// Unlike the other two methods, y here comes straight from RacetimerY instead of being
		// read back from the minutes holder; both routes give 0.94.
		float DoublepointFirstPositionY = RacetimerY;
		GUITextureEHolderDoublePointFirst.transform.position = new Vector3(GUITextureEHolderDoublePointFirst.transform.position.x, DoublepointFirstPositionY, GUITextureEHolderDoublePointFirst.transform.position.z);
		
		float TensOfSecondsPositionX = GUITextureEHolderDoublePointFirst.transform.position.x + DigitTempDimensionWidth - 0.02f;
		GUITextureEHolderTensOfSeconds.transform.position = new Vector3(TensOfSecondsPositionX, GUITextureEHolderTensOfSeconds.transform.position.y, GUITextureEHolderTensOfSeconds.transform.position.z);
		float TensOfSecondsPositionY = RacetimerY;
		GUITextureEHolderTensOfSeconds.transform.position = new Vector3(GUITextureEHolderTensOfSeconds.transform.position.x, TensOfSecondsPositionY, GUITextureEHolderTensOfSeconds.transform.position.z);
		
		float OnesOfSecondsPositionX = GUITextureEHolderTensOfSeconds.transform.position.x + DigitTempDimensionWidth - 0.016f;
		GUITextureEHolderOnesOfSeconds.transform.position = new Vector3(OnesOfSecondsPositionX, GUITextureEHolderOnesOfSeconds.transform.position.y, GUITextureEHolderOnesOfSeconds.transform.position.z);
		float OnesOfSecondsPositionY = RacetimerY;
		GUITextureEHolderOnesOfSeconds.transform.position = new Vector3(GUITextureEHolderOnesOfSeconds.transform.position.x, OnesOfSecondsPositionY, GUITextureEHolderOnesOfSeconds.transform.position.z);
		
		float DoublePointSecondPositionX = GUITextureEHolderOnesOfSeconds.transform.position.x + 0.016f;
		GUITextureEHolderDoublePointSecond.transform.position = new Vector3(DoublePointSecondPositionX, GUITextureEHolderDoublePointSecond.transform.position.y, GUITextureEHolderDoublePointSecond.transform.position.z);
		float DoublePointSecondPositionY = RacetimerY;
		GUITextureEHolderDoublePointSecond.transform.position = new Vector3(GUITextureEHolderDoublePointSecond.transform.position.x, DoublePointSecondPositionY, GUITextureEHolderDoublePointSecond.transform.position.z);
		
		float OneTenthOfSecondsPositionX = GUITextureEHolderDoublePointSecond.transform.position.x + DigitTempDimensionWidth - 0.018f;
		GUITextureEHolderOneTenthOfSeconds.transform.position = new Vector3(OneTenthOfSecondsPositionX, GUITextureEHolderOneTenthOfSeconds.transform.position.y, GUITextureEHolderOneTenthOfSeconds.transform.position.z);
		float OneTenthOfSecondsPositionY = RacetimerY;
		GUITextureEHolderOneTenthOfSeconds.transform.position = new Vector3(GUITextureEHolderOneTenthOfSeconds.transform.position.x, OneTenthOfSecondsPositionY, GUITextureEHolderOneTenthOfSeconds.transform.position.z);
		
	}
}
