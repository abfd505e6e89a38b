/*
 * Fits the race HUD to the screen: each listed GUITexture's pixel inset is resized against an
 * 800-pixel-wide reference, and the race time and position labels are placed according to the race
 * mode.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class LapTimeManagerScript : MonoBehaviour
{
	public virtual void ScaleGUITextures()
	{
		// Float division, so a 1600-pixel-wide screen gives 2 and a 100x20 inset becomes 200x40.
		// Each call multiplies the current insets again, so repeated calls compound.
		float scaleFactor = Screen.width / 800f;
		Action<GUITexture> scale = delegate(GUITexture texture)
		{
			// Rect is a struct, so the copy is edited and written back; otherwise the change would
			// be lost.
			Rect inset = texture.pixelInset;
			inset.width *= scaleFactor;
			inset.height *= scaleFactor;
			texture.pixelInset = inset;
		};
		Action<List<GUITexture>> scaleAll = delegate(List<GUITexture> textures)
		{
			// Only whole lists are skipped when null; the single textures above are scaled
			// unchecked.
			if (textures == null)
			{
				return;
			}
			foreach (GUITexture texture in textures)
			{
				scale(texture);
			}
		};
		scale(GUITextureHolderLapNumberLabel);
		scale(GUITextureHolderPositionLabel);
		scale(GUITextureHolderCornerWarningSign);
		scale(GUITextureHolderRaceTimeLabel);
		scale(GUITextureHolderFastestLapTimeLabel);
		scale(GUITextureHolderEliminationTimerLabel);
		scaleAll(ListOfStartingLightNumbers);
		scale(GUITextureHolderRaceOverLabel);
		scaleAll(ListOfRMinutes);
		scale(GUITextureRHolderDoublePointFirst);
		scaleAll(ListOfRTensOfSeconds);
		scaleAll(ListOfROnesOfSeconds);
		scaleAll(ListOfROneTenthOfSeconds);
		scale(GUITextureRHolderDoublePointSecond);
		scaleAll(ListOfFMinutes);
		scale(GUITextureFHolderDoublePointFirst);
		scaleAll(ListOfFTensOfSeconds);
		scaleAll(ListOfFOnesOfSeconds);
		scaleAll(ListOfFOneTenthOfSeconds);
		scale(GUITextureFHolderDoublePointSecond);
		scaleAll(ListOfEMinutes);
		scale(GUITextureEHolderDoublePointFirst);
		scaleAll(ListOfETensOfSeconds);
		scaleAll(ListOfEOnesOfSeconds);
		scaleAll(ListOfEOneTenthOfSeconds);
		scale(GUITextureEHolderDoublePointSecond);
	}

	public virtual void SetRaceTimeLabelPosition()
	{
		// A mode not matched below leaves both at zero.
		float x = default(float);
		float y = default(float);
		if (RaceMode == RaceModeType.Normal) {
			x = 0f;
			y = 0.87f;
		} else if (RaceMode == RaceModeType.TimeTrial) {
			x = 0f;
			y = 0.87f;
		} else if (RaceMode == RaceModeType.Elimination) {
			x = 0f;
			y = 0.94f;
		}
		// Only x and y are replaced, in two read-modify-write rounds on the struct copy; z is
		// kept.
		Vector3 position = GUITextureHolderRaceTimeLabel.transform.position;
		position.x = x;
		GUITextureHolderRaceTimeLabel.transform.position = position;
		position = GUITextureHolderRaceTimeLabel.transform.position;
		position.y = y;
		GUITextureHolderRaceTimeLabel.transform.position = position;
	}

	public virtual void SetPositionLabelPosition()
	{
		float x = default(float);
		float y = default(float);
		// Only Normal and Elimination are matched here, so TimeTrial and any other mode get 0, 0.
		if (RaceMode == RaceModeType.Normal) {
			x = 0f;
			y = 0.73f;
		} else if (RaceMode == RaceModeType.Elimination) {
			x = 0f;
			y = 0.87f;
		}
		Vector3 position = GUITextureHolderPositionLabel.transform.position;
		position.x = x;
		GUITextureHolderPositionLabel.transform.position = position;
		position = GUITextureHolderPositionLabel.transform.position;
		position.y = y;
		GUITextureHolderPositionLabel.transform.position = position;
	}
}
