/*
 * Sets up a race scene once when it loads. It reads the saved race mode, track, car and upgrade
 * levels from PlayerPrefs and builds per-track tables for start-grid slots and car handling. It
 * then takes one of three branches, for normal, time-trial or elimination races. Each branch shows
 * or hides the matching HUD groups, activates each display's starting digit objects, places the
 * player's car on its grid slot and points the camera at it. Normal and elimination races also
 * activate the opponent cars, reorder them over the free slots and give each a speed limit scaled
 * by a reordered factor. Finally, the lap count picks the lap-number textures, and boost and
 * motor-torque values go to the touch, coin and car scripts looked up at the start.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class LapTimeManagerScript : MonoBehaviour
{
    /// <summary>
    /// Runs once per scene load. The order matters: the initializers and the three scene-script
    /// lookups come before any digit list is indexed, and before TouchInput, CoinBoost or
    /// ScriptForCamera is written to further down. ScriptForCar is only assigned inside a mode
    /// branch, so the boost and torque steps at the end must stay after the branches.
    /// </summary>
    public virtual void Awake()
    {
        // The two ad calls come first and nothing later in Awake reads anything they return or
        // set.
        AdMobAndroid.hideBanner(true);
        AdMobAndroid.requestInterstital(MainScript.IdInterstitial);
        // These initializers run before ScaleGUITextures and before any mode branch indexes
        // ListOfR…, ListOfF… or ListOfE… digit objects. Moving a SetActive on a list element above
        // them would touch lists that are not yet filled.
        InitializeRaceTimeDigits();
        InitializeFastestLapTimeDigits();
        InitializeEliminationTimerDigits();
        InitializeListOfStartingLightNumbers();
        InitializeOtherGUITextures();
        // GameObject.Find matches the exact object name and returns null when nothing matches, so
        // calling GetComponent on it then throws. If the object exists but lacks the component,
        // GetComponent returns null, the cast still succeeds, and the failure only shows up at the
        // first member access further down.
        ScriptForCamera = (CameraScript)GameObject.Find("Main Camera").GetComponent(typeof(CameraScript));
        TouchInput = (TouchInputScript)GameObject.Find("TouchInput").GetComponent(typeof(TouchInputScript));
        CoinBoost = (CoinBoostScript)GameObject.Find("CoinBoost").GetComponent(typeof(CoinBoostScript));
        // Scaling runs after the initializers and before the mode branches position individual HUD
        // elements with the Set…Position calls.
        ScaleGUITextures();
        // Race-state flags are set explicitly on every load instead of relying on field values
        // left over in the scene: lights on, neither intermediate passed, results not yet
        // requested and race not finished.
        StartingLightsAreOn = true;
        Intermediate1IsPassedForPlayer = false;
        Intermediate2IsPassedForPlayer = false;
        // ResultsPosition starts at 4, the same last place the player starts from in normal and
        // elimination races. ResultsRaceTime starts at 0.
        ResultsPosition = 4;
        ResultsRaceTime = 0;
        // A fresh empty list is made on each load, so no lap times carry over from a previous
        // race.
        ListOfLapTimes = new List<float>();
        LoadResultsSceneCalled = false;
        // Time.timeScale is global and survives scene loads in Unity. Resetting it to 1 makes
        // physics and Time-based timers run at normal speed even if an earlier scene left it at 0.
        Time.timeScale = 1f;
        // These are plain constants reset each load. StartingLightsAreOnDuration is the only
        // fractional one, at 4.5.
        WaitThisAmountOfSecondsToLoadResultsAfterRaceFinished = 4;
        DurationForCornerWarningSign = 3;
        StartingLightsAreOnDuration = 4.5f;
        RaceFinishedForPlayer = false;
        // PlayerPrefs.GetInt returns the supplied default when the key is missing, so RaceMode
        // falls back to RaceModeType.Normal. ChosenTrack and ChosenCar have no default given, so
        // they fall back to 0, which selects track 0 and car 0.
        RaceMode = PlayerPrefs.GetInt("RaceMode", RaceModeType.Normal);
        ChosenTrackNumber = PlayerPrefs.GetInt("ChosenTrack");
        ChosenCarNumber = PlayerPrefs.GetInt("ChosenCar");
        // Upgrade levels are stored per car under keys built from the car number; for example, car
        // 2 reads Car2AccelerationUpgrade. A missing key gives level 0, which leaves every base
        // value computed below unchanged.
        AccelerationCurrentUpgradeInt = PlayerPrefs.GetInt("Car" + ChosenCarNumber.ToString() + "AccelerationUpgrade");
        BoostDurationCurrentUpgradeInt = PlayerPrefs.GetInt("Car" + ChosenCarNumber.ToString() + "BoostDurationUpgrade");
        HandlingCurrentUpgradeInt = PlayerPrefs.GetInt("Car" + ChosenCarNumber.ToString() + "HandlingUpgrade");
        HighSpeedCurrentUpgradeInt = PlayerPrefs.GetInt("Car" + ChosenCarNumber.ToString() + "HighSpeedUpgrade");
        // Each Vector4 is one grid slot: x, y and z are the world position, and w is the yaw in
        // degrees, later passed as Quaternion.Euler(0, w, 0). startHeight is the shared y for all
        // four slots of one track and is reassigned before the next track's table.
        float startHeight = 1.25f;
        // Every track table has exactly four slots, one for the player and three for opponents.
        // The grid code below indexes 0 to 3 only.
        ArrayOfPosAndRotAtStartInTrack0 = new Vector4[4];
        ArrayOfPosAndRotAtStartInTrack0[0] = new Vector4(334, startHeight, 88, 270);
        ArrayOfPosAndRotAtStartInTrack0[1] = new Vector4(338, startHeight, 96, 270);
        ArrayOfPosAndRotAtStartInTrack0[2] = new Vector4(342, startHeight, 88, 270);
        ArrayOfPosAndRotAtStartInTrack0[3] = new Vector4(346, startHeight, 96, 270);
        startHeight = 0.7f;
        ArrayOfPosAndRotAtStartInTrack1 = new Vector4[4];
        ArrayOfPosAndRotAtStartInTrack1[0] = new Vector4(312, startHeight, 106, 90);
        ArrayOfPosAndRotAtStartInTrack1[1] = new Vector4(308, startHeight, 97, 90);
        ArrayOfPosAndRotAtStartInTrack1[2] = new Vector4(304, startHeight, 106, 90);
        ArrayOfPosAndRotAtStartInTrack1[3] = new Vector4(300, startHeight, 97, 90);
        startHeight = 1.1f;
        ArrayOfPosAndRotAtStartInTrack2 = new Vector4[4];
        ArrayOfPosAndRotAtStartInTrack2[0] = new Vector4(332, startHeight, 110, 270);
        ArrayOfPosAndRotAtStartInTrack2[1] = new Vector4(336, startHeight, 118, 270);
        ArrayOfPosAndRotAtStartInTrack2[2] = new Vector4(340, startHeight, 110, 270);
        ArrayOfPosAndRotAtStartInTrack2[3] = new Vector4(344, startHeight, 118, 270);
        startHeight = 0.6f;
        ArrayOfPosAndRotAtStartInTrack3 = new Vector4[4];
        ArrayOfPosAndRotAtStartInTrack3[0] = new Vector4(260, startHeight, 398, 306);
        ArrayOfPosAndRotAtStartInTrack3[1] = new Vector4(267, startHeight, 403, 306);
        ArrayOfPosAndRotAtStartInTrack3[2] = new Vector4(265, startHeight, 394, 306);
        ArrayOfPosAndRotAtStartInTrack3[3] = new Vector4(273, startHeight, 400, 306);
        // Only track numbers 0 to 4 select a table here. Any other value leaves
        // ArrayOfPosAndRotAtStart at whatever it held before, and every mode branch indexes it.
        if (ChosenTrackNumber == 0)
            ArrayOfPosAndRotAtStart = ArrayOfPosAndRotAtStartInTrack0;
        else if (ChosenTrackNumber == 1)
            ArrayOfPosAndRotAtStart = ArrayOfPosAndRotAtStartInTrack1;
        else if (ChosenTrackNumber == 2)
            ArrayOfPosAndRotAtStart = ArrayOfPosAndRotAtStartInTrack2;
        else if (ChosenTrackNumber == 3)
            ArrayOfPosAndRotAtStart = ArrayOfPosAndRotAtStartInTrack3;
        else if (ChosenTrackNumber == 4)
            ArrayOfPosAndRotAtStart = ArrayOfPosAndRotAtStartInTrack4;
        // ChosenCarNumber indexes ArrayOfPlayerCarGameObjects here, and further down it is the
        // index skipped in ListOfCarAIGameObjects. Both collections must therefore follow the same
        // car numbering.
        ChosenCarObject = ArrayOfPlayerCarGameObjects[ChosenCarNumber];
        // Steering falls back to tilt when no preference is saved. It is read before the settings
        // tables are built because wheel steering rescales the player's values.
        SteeringMode = PlayerPrefs.GetInt("Steering", SteeringModeType.Tilt);
        // Player settings per track: [0] turning amount, [1] front sideways friction stiffness,
        // [2] rear sideways friction stiffness, [3] velocity limit. The track branches copy these
        // slots into ScriptForCar in that order.
        ArrayOfCarSettingsForTrack0 = new float[4];
        ArrayOfCarSettingsForTrack0[0] = 35;
        // Each handling level adds 0.001 to both front and rear stiffness. At level 5 on track 0,
        // front becomes 0.015 + 0.005 = 0.02 and rear becomes 0.043 + 0.005 = 0.048.
        ArrayOfCarSettingsForTrack0[1] = 0.015f + HandlingCurrentUpgradeInt * 0.001f;
        ArrayOfCarSettingsForTrack0[2] = 0.043f + HandlingCurrentUpgradeInt * 0.001f;
        // Each high-speed level adds 50 to the limit; for example, level 3 gives 5000 + 150 = 5150
        // on track 0.
        ArrayOfCarSettingsForTrack0[3] = 5000 + HighSpeedCurrentUpgradeInt * 50;
        // The wheel adjustment runs after the upgrades are added, so it also scales them. Turning
        // becomes 35 * 0.65 = 22.75, and at handling level 5 the rear becomes 0.048 * 1.8 =
        // 0.0864. Front stiffness and the limit are not touched. Track 0 uses 0.65 for turning
        // while tracks 1 to 3 use 0.8.
        if (SteeringMode == SteeringModeType.Wheel)
        {
            ArrayOfCarSettingsForTrack0[0] = ArrayOfCarSettingsForTrack0[0] * 0.65f;
            ArrayOfCarSettingsForTrack0[2] = ArrayOfCarSettingsForTrack0[2] * 1.8f;
        }
        // AI tables use the same slot layout and base numbers as the player's table for the same
        // track. They never include upgrades or the wheel adjustment, so only the player car
        // changes with upgrades and steering mode.
        ArrayOfCarAISettingsForTrack0 = new float[4];
        ArrayOfCarAISettingsForTrack0[0] = 35;
        ArrayOfCarAISettingsForTrack0[1] = 0.015f;
        ArrayOfCarAISettingsForTrack0[2] = 0.043f;
        ArrayOfCarAISettingsForTrack0[3] = 5000;
        // Track 1 differs from track 0 only in rear stiffness, 0.05 instead of 0.043. Upgrades and
        // the wheel factor of 0.8 apply as described for track 0.
        ArrayOfCarSettingsForTrack1 = new float[4];
        ArrayOfCarSettingsForTrack1[0] = 35;
        ArrayOfCarSettingsForTrack1[1] = 0.015f + HandlingCurrentUpgradeInt * 0.001f;
        ArrayOfCarSettingsForTrack1[2] = 0.05f + HandlingCurrentUpgradeInt * 0.001f;
        ArrayOfCarSettingsForTrack1[3] = 5000 + HighSpeedCurrentUpgradeInt * 50;
        if (SteeringMode == SteeringModeType.Wheel)
        {
            ArrayOfCarSettingsForTrack1[0] = ArrayOfCarSettingsForTrack1[0] * 0.8f;
            ArrayOfCarSettingsForTrack1[2] = ArrayOfCarSettingsForTrack1[2] * 1.8f;
        }
        ArrayOfCarAISettingsForTrack1 = new float[4];
        ArrayOfCarAISettingsForTrack1[0] = 35;
        ArrayOfCarAISettingsForTrack1[1] = 0.015f;
        ArrayOfCarAISettingsForTrack1[2] = 0.05f;
        ArrayOfCarAISettingsForTrack1[3] = 5000;
        // Track 2 raises the base values to turning 40, front 0.017, rear 0.05 and a limit of
        // 6000. With wheel steering, turning becomes 40 * 0.8 = 32.
        ArrayOfCarSettingsForTrack2 = new float[4];
        ArrayOfCarSettingsForTrack2[0] = 40;
        ArrayOfCarSettingsForTrack2[1] = 0.017f + HandlingCurrentUpgradeInt * 0.001f;
        ArrayOfCarSettingsForTrack2[2] = 0.05f + HandlingCurrentUpgradeInt * 0.001f;
        ArrayOfCarSettingsForTrack2[3] = 6000 + HighSpeedCurrentUpgradeInt * 50;
        if (SteeringMode == SteeringModeType.Wheel)
        {
            ArrayOfCarSettingsForTrack2[0] = ArrayOfCarSettingsForTrack2[0] * 0.8f;
            ArrayOfCarSettingsForTrack2[2] = ArrayOfCarSettingsForTrack2[2] * 1.8f;
        }
        ArrayOfCarAISettingsForTrack2 = new float[4];
        ArrayOfCarAISettingsForTrack2[0] = 40;
        ArrayOfCarAISettingsForTrack2[1] = 0.017f;
        ArrayOfCarAISettingsForTrack2[2] = 0.05f;
        ArrayOfCarAISettingsForTrack2[3] = 6000;
        // Track 3 keeps turning at 35 with track 2's stiffness values and has the highest base
        // limit, 7000. At high-speed level 4 that becomes 7000 + 200 = 7200.
        ArrayOfCarSettingsForTrack3 = new float[4];
        ArrayOfCarSettingsForTrack3[0] = 35;
        ArrayOfCarSettingsForTrack3[1] = 0.017f + HandlingCurrentUpgradeInt * 0.001f;
        ArrayOfCarSettingsForTrack3[2] = 0.05f + HandlingCurrentUpgradeInt * 0.001f;
        ArrayOfCarSettingsForTrack3[3] = 7000 + HighSpeedCurrentUpgradeInt * 50;
        if (SteeringMode == SteeringModeType.Wheel)
        {
            ArrayOfCarSettingsForTrack3[0] = ArrayOfCarSettingsForTrack3[0] * 0.8f;
            ArrayOfCarSettingsForTrack3[2] = ArrayOfCarSettingsForTrack3[2] * 1.8f;
        }
        // The AI table for track 3 mirrors the player's base values, and each opponent's factor is
        // applied to the limit in slot [3] later.
        ArrayOfCarAISettingsForTrack3 = new float[4];
        ArrayOfCarAISettingsForTrack3[0] = 35;
        ArrayOfCarAISettingsForTrack3[1] = 0.017f;
        ArrayOfCarAISettingsForTrack3[2] = 0.05f;
        ArrayOfCarAISettingsForTrack3[3] = 7000;
        // Normal race: the player starts last in slot index 3 and three AI cars fill the other
        // slots. The fastest-lap, position, lap and race-time HUD groups are shown, and the
        // elimination timer is hidden.
        if (RaceMode == RaceModeType.Normal)
        {
            PositionForCar = 4;
            // Tracks 0 to 3 all give two laps. For a track number outside that range, NumberOfLaps
            // keeps the value it had before this method, and the lap-texture step later depends on
            // it.
            if (ChosenTrackNumber == 0)
                NumberOfLaps = 2;
            else if (ChosenTrackNumber == 1)
                NumberOfLaps = 2;
            else if (ChosenTrackNumber == 2)
                NumberOfLaps = 2;
            else if (ChosenTrackNumber == 3)
                NumberOfLaps = 2;
            // The fastest-lap group is shown and positioned before its index-0 digit objects are
            // switched on.
            GUITextureHolderFastestLapTimeLabel.gameObject.SetActive(true);
            GUITextureHolderFastestLapTimeDigitsGameObject.gameObject.SetActive(true);
            SetFastestLapTimeDigitGUITexturesPosition();
            ListOfFMinutes[0].gameObject.SetActive(true);
            ListOfFTensOfSeconds[0].gameObject.SetActive(true);
            ListOfFOnesOfSeconds[0].gameObject.SetActive(true);
            ListOfFOneTenthOfSeconds[0].gameObject.SetActive(true);
            // The FPreviousActive… fields record which digit object is currently switched on for
            // each place, starting with the index-0 objects just activated.
            FPreviousActiveMinutesGameObject = ListOfFMinutes[0].gameObject;
            FPreviousActiveTensOfSecondsGameObject = ListOfFTensOfSeconds[0].gameObject;
            FPreviousActiveOnesOfSecondsGameObject = ListOfFOnesOfSeconds[0].gameObject;
            FPreviousActiveOneTenthOfSecondsGameObject =
                ListOfFOneTenthOfSeconds[0].gameObject;
            // The elimination timer is hidden in this mode. The position label shows the texture
            // for the starting position.
            GUITextureHolderEliminationTimerDigitsGameObject.gameObject.SetActive(false);
            GUITextureHolderEliminationTimerLabel.gameObject.SetActive(false);
            GUITextureHolderPositionLabel.gameObject.SetActive(true);
            // ListOfPositionTextures is zero-based, so position 4 uses index 3; the list must hold
            // at least four textures.
            GUITextureHolderPositionLabel.guiTexture.texture =
                ListOfPositionTextures[PositionForCar - 1];
            SetPositionLabelPosition();
            GUITextureHolderLapNumberLabel.gameObject.SetActive(true);
            GUITextureHolderRaceTimeDigitsGameObject.gameObject.SetActive(true);
            GUITextureHolderRaceTimeLabel.gameObject.SetActive(true);
            SetRaceTimeDigitGUITexturesPosition();
            SetRaceTimeLabelPosition();
            ListOfRMinutes[0].gameObject.SetActive(true);
            ListOfRTensOfSeconds[0].gameObject.SetActive(true);
            ListOfROnesOfSeconds[0].gameObject.SetActive(true);
            ListOfROneTenthOfSeconds[0].gameObject.SetActive(true);
            RPreviousActiveMinutesGameObject = ListOfRMinutes[0].gameObject;
            RPreviousActiveTensOfSecondsGameObject = ListOfRTensOfSeconds[0].gameObject;
            RPreviousActiveOnesOfSecondsGameObject = ListOfROnesOfSeconds[0].gameObject;
            RPreviousActiveOneTenthOfSecondsGameObject =
                ListOfROneTenthOfSeconds[0].gameObject;
            // Grid slots are zero-based, so PositionForCar 4 uses slot 3. On track 0 that is (346,
            // 1.25, 96) with yaw 270.
            int playerGridIndex = PositionForCar - 1;
            float posX = ArrayOfPosAndRotAtStart[playerGridIndex][0];
            float posY = ArrayOfPosAndRotAtStart[playerGridIndex][1];
            float posZ = ArrayOfPosAndRotAtStart[playerGridIndex][2];
            float rotY = ArrayOfPosAndRotAtStart[playerGridIndex][3];
            // The car is positioned and rotated before SetActive, so it becomes active already at
            // its grid slot.
            ChosenCarObject.transform.position = new Vector3(posX, posY, posZ);
            ChosenCarObject.transform.rotation = Quaternion.Euler(0, rotY, 0);
            ChosenCarObject.SetActive(true);
            // The camera target is assigned only after the car is placed and active.
            ScriptForCamera.target = ChosenCarObject.transform;
            // GetComponent by string name returns null when the object has no CarScript. In that
            // case the first settings assignment below throws.
            ScriptForCar = (CarScript)ChosenCarObject.GetComponent("CarScript");
            // Every AI object whose index differs from ChosenCarNumber is appended and activated,
            // so the opponents are the cars the player did not pick. With four AI objects and car
            // 1 chosen, indices 0, 2 and 3 are used. activatedCount points at the entry just
            // appended, which holds while the list starts empty.
            int activatedCount = 0;
            for (int i = 0; i < ListOfCarAIGameObjects.Count; i++)
                if (i != ChosenCarNumber)
                {
                    ListOfChosenCarAIGameObjects.Add(
                        ListOfCarAIGameObjects[i]);
                    ListOfChosenCarAIGameObjects[activatedCount].SetActive(true);
                    activatedCount++;
                }
            // The script array has room for exactly three opponents.
            ArrayOfScriptForChosenCarAIs = new CarAIScript[3];
            int scriptIndex = 0;
            // IndexValueGivenAtStart records each AI's place in ListOfChosenCarAIGameObjects, from
            // 0 to 2, in the order the cars were appended.
            foreach (GameObject chosenCarAIGameObject in ListOfChosenCarAIGameObjects)
            {
                ArrayOfScriptForChosenCarAIs[scriptIndex] = (CarAIScript)chosenCarAIGameObject.GetComponent("CarAIScript");
                ArrayOfScriptForChosenCarAIs[scriptIndex].IndexValueGivenAtStart = scriptIndex;
                scriptIndex++;
            }
            // gridSlots collects every slot the player does not occupy. With the player in slot 3
            // it holds 0, 1 and 2; with the player in slot 0 it would hold 1, 2 and 3.
            int[] gridSlots = new int[3];
            int slotCount = 0;
            for (int i = 0; i < 4; i++)
                if (i != playerGridIndex)
                {
                    gridSlots[slotCount] = i;
                    slotCount++;
                }
            // gridSlots is used after this call without being reassigned, so any reordering by
            // RandomizeBuiltinIntArray happens in place. The AI at list index i then takes slot
            // gridSlots[i].
            RandomizeBuiltinIntArray(gridSlots);
            // The loop runs once per chosen AI and reads gridSlots[i] and
            // ArrayOfScriptForChosenCarAIs[i], both of length 3.
            for (int i = 0; i < ListOfChosenCarAIGameObjects.Count; i++)
            {
                posX = ArrayOfPosAndRotAtStart[gridSlots[i]][0];
                posY = ArrayOfPosAndRotAtStart[gridSlots[i]][1];
                posZ = ArrayOfPosAndRotAtStart[gridSlots[i]][2];
                rotY = ArrayOfPosAndRotAtStart[gridSlots[i]][3];
                ListOfChosenCarAIGameObjects[i].transform.position =
                    new Vector3(posX, posY, posZ);
                ListOfChosenCarAIGameObjects[i].transform.rotation =
                    Quaternion.Euler(0, rotY, 0);
                // PositionForCarAIInGrid keeps the slot each AI was actually placed in, which
                // after reordering can differ from its list index and from IndexValueGivenAtStart.
                ArrayOfScriptForChosenCarAIs[i].PositionForCarAIInGrid = gridSlots[i];
            }
            // Three multipliers per track set each opponent's limit relative to the AI base. The
            // track 4 branch sets none, so the array keeps its default zeros.
            float[] speedFactors = new float[3];
            if (ChosenTrackNumber == 0)
            {
                speedFactors[0] = 0.8f;
                speedFactors[1] = 0.95f;
                speedFactors[2] = 1.075f;
            }
            else if (ChosenTrackNumber == 1)
            {
                speedFactors[0] = 0.825f;
                speedFactors[1] = 0.975f;
                speedFactors[2] = 1.1f;
            }
            else if (ChosenTrackNumber == 2)
            {
                speedFactors[0] = 0.85f;
                speedFactors[1] = 0.95f;
                speedFactors[2] = 1.05f;
            }
            else if (ChosenTrackNumber == 3)
            {
                speedFactors[0] = 0.85f;
                speedFactors[1] = 0.95f;
                speedFactors[2] = 1.05f;
            }
            else if (ChosenTrackNumber == 4)
            {
            }

            // speedFactors is also reordered in place, separately from gridSlots, so which
            // opponent gets the highest factor does not follow grid order.
            RandomizeBuiltinFloatArray(speedFactors);
            // The player's car gets the upgraded table for the chosen track. Each AI gets that
            // track's AI table, with only the limit scaled by its own factor.
            if (ChosenTrackNumber == 0)
            {
                ScriptForCar.TurningAmount = ArrayOfCarSettingsForTrack0[0];
                ScriptForCar.WheelColliderFLSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack0[1];
                ScriptForCar.WheelColliderFRSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack0[1];
                ScriptForCar.WheelColliderRLSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack0[2];
                ScriptForCar.WheelColliderRRSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack0[2];
                ScriptForCar.RigidbodyVelocityLimiterDefault = ArrayOfCarSettingsForTrack0[3];
                for (int i = 0; i < ArrayOfScriptForChosenCarAIs.Length; i++)
                {
                    ArrayOfScriptForChosenCarAIs[i].TurningAmount = ArrayOfCarAISettingsForTrack0[0];
                    ArrayOfScriptForChosenCarAIs[i].WheelColliderFLSidewaysFrictionStiffness =
                        ArrayOfCarAISettingsForTrack0[1];
                    ArrayOfScriptForChosenCarAIs[i].WheelColliderFRSidewaysFrictionStiffness =
                        ArrayOfCarAISettingsForTrack0[1];
                    ArrayOfScriptForChosenCarAIs[i].WheelColliderRLSidewaysFrictionStiffness =
                        ArrayOfCarAISettingsForTrack0[2];
                    ArrayOfScriptForChosenCarAIs[i].WheelColliderRRSidewaysFrictionStiffness =
                        ArrayOfCarAISettingsForTrack0[2];
                    // On track 0 the three limits become 5000 * 0.8 = 4000, 5000 * 0.95 = 4750 and
                    // 5000 * 1.075 = 5375, in whatever order the factors ended up.
                    ArrayOfScriptForChosenCarAIs[i].RigidbodyVelocityLimiterDefault =
                        ArrayOfCarAISettingsForTrack0[3] * speedFactors[i];
                }
            }
            else if (ChosenTrackNumber == 1)
            {
                ScriptForCar.TurningAmount = ArrayOfCarSettingsForTrack1[0];
                ScriptForCar.WheelColliderFLSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack1[1];
                ScriptForCar.WheelColliderFRSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack1[1];
                ScriptForCar.WheelColliderRLSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack1[2];
                ScriptForCar.WheelColliderRRSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack1[2];
                ScriptForCar.RigidbodyVelocityLimiterDefault = ArrayOfCarSettingsForTrack1[3];
                for (int i = 0; i < ArrayOfScriptForChosenCarAIs.Length; i++)
                {
                    ArrayOfScriptForChosenCarAIs[i].TurningAmount = ArrayOfCarAISettingsForTrack1[0];
                    ArrayOfScriptForChosenCarAIs[i].WheelColliderFLSidewaysFrictionStiffness =
                        ArrayOfCarAISettingsForTrack1[1];
                    ArrayOfScriptForChosenCarAIs[i].WheelColliderFRSidewaysFrictionStiffness =
                        ArrayOfCarAISettingsForTrack1[1];
                    ArrayOfScriptForChosenCarAIs[i].WheelColliderRLSidewaysFrictionStiffness =
                        ArrayOfCarAISettingsForTrack1[2];
                    ArrayOfScriptForChosenCarAIs[i].WheelColliderRRSidewaysFrictionStiffness =
                        ArrayOfCarAISettingsForTrack1[2];
                    ArrayOfScriptForChosenCarAIs[i].RigidbodyVelocityLimiterDefault =
                        ArrayOfCarAISettingsForTrack1[3] * speedFactors[i];
                }
            }
            else if (ChosenTrackNumber == 2)
            {
                ScriptForCar.TurningAmount = ArrayOfCarSettingsForTrack2[0];
                ScriptForCar.WheelColliderFLSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack2[1];
                ScriptForCar.WheelColliderFRSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack2[1];
                ScriptForCar.WheelColliderRLSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack2[2];
                ScriptForCar.WheelColliderRRSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack2[2];
                ScriptForCar.RigidbodyVelocityLimiterDefault = ArrayOfCarSettingsForTrack2[3];
                for (int i = 0; i < ArrayOfScriptForChosenCarAIs.Length; i++)
                {
                    ArrayOfScriptForChosenCarAIs[i].TurningAmount = ArrayOfCarAISettingsForTrack2[0];
                    ArrayOfScriptForChosenCarAIs[i].WheelColliderFLSidewaysFrictionStiffness =
                        ArrayOfCarAISettingsForTrack2[1];
                    ArrayOfScriptForChosenCarAIs[i].WheelColliderFRSidewaysFrictionStiffness =
                        ArrayOfCarAISettingsForTrack2[1];
                    ArrayOfScriptForChosenCarAIs[i].WheelColliderRLSidewaysFrictionStiffness =
                        ArrayOfCarAISettingsForTrack2[2];
                    ArrayOfScriptForChosenCarAIs[i].WheelColliderRRSidewaysFrictionStiffness =
                        ArrayOfCarAISettingsForTrack2[2];
                    ArrayOfScriptForChosenCarAIs[i].RigidbodyVelocityLimiterDefault =
                        ArrayOfCarAISettingsForTrack2[3] * speedFactors[i];
                }
            }
            else if (ChosenTrackNumber == 3)
            {
                ScriptForCar.TurningAmount = ArrayOfCarSettingsForTrack3[0];
                ScriptForCar.WheelColliderFLSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack3[1];
                ScriptForCar.WheelColliderFRSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack3[1];
                ScriptForCar.WheelColliderRLSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack3[2];
                ScriptForCar.WheelColliderRRSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack3[2];
                ScriptForCar.RigidbodyVelocityLimiterDefault = ArrayOfCarSettingsForTrack3[3];
                for (int i = 0; i < ArrayOfScriptForChosenCarAIs.Length; i++)
                {
                    ArrayOfScriptForChosenCarAIs[i].TurningAmount = ArrayOfCarAISettingsForTrack3[0];
                    ArrayOfScriptForChosenCarAIs[i].WheelColliderFLSidewaysFrictionStiffness =
                        ArrayOfCarAISettingsForTrack3[1];
                    ArrayOfScriptForChosenCarAIs[i].WheelColliderFRSidewaysFrictionStiffness =
                        ArrayOfCarAISettingsForTrack3[1];
                    ArrayOfScriptForChosenCarAIs[i].WheelColliderRLSidewaysFrictionStiffness =
                        ArrayOfCarAISettingsForTrack3[2];
                    ArrayOfScriptForChosenCarAIs[i].WheelColliderRRSidewaysFrictionStiffness =
                        ArrayOfCarAISettingsForTrack3[2];
                    ArrayOfScriptForChosenCarAIs[i].RigidbodyVelocityLimiterDefault =
                        ArrayOfCarAISettingsForTrack3[3] * speedFactors[i];
                }
            }
            else if (ChosenTrackNumber == 4)
            {
            }

            // Lap counters start at 1 for the player and for each of the three opponents.
            LapNumberForCar = 1;
            ArrayOfLapNumbersForCarAIs = new int[3];
            ArrayOfLapNumbersForCarAIs[0] = 1;
            ArrayOfLapNumbersForCarAIs[1] = 1;
            ArrayOfLapNumbersForCarAIs[2] = 1;
            // ArrayOfCarIsAheadCarAIs has one flag per opponent, and a new bool array starts with
            // every flag false.
            ArrayOfCarIsAheadCarAIs = new bool[3];
        }
        else if (RaceMode == RaceModeType.TimeTrial)
        {
            // Time trial: the player races alone in slot 0 for two laps on every track. No AI
            // objects are activated, and no grid slots or speed factors are drawn.
            NumberOfLaps = 2;
            PositionForCar = 1;
            // Both the elimination timer and the position label are hidden because there is no
            // field to be placed against.
            GUITextureHolderEliminationTimerDigitsGameObject.gameObject.SetActive(false);
            GUITextureHolderEliminationTimerLabel.gameObject.SetActive(false);
            GUITextureHolderPositionLabel.gameObject.SetActive(false);
            GUITextureHolderLapNumberLabel.gameObject.SetActive(true);
            GUITextureHolderRaceTimeDigitsGameObject.gameObject.SetActive(true);
            GUITextureHolderRaceTimeLabel.gameObject.SetActive(true);
            SetRaceTimeDigitGUITexturesPosition();
            SetRaceTimeLabelPosition();
            ListOfRMinutes[0].gameObject.SetActive(true);
            ListOfRTensOfSeconds[0].gameObject.SetActive(true);
            ListOfROnesOfSeconds[0].gameObject.SetActive(true);
            ListOfROneTenthOfSeconds[0].gameObject.SetActive(true);
            RPreviousActiveMinutesGameObject = ListOfRMinutes[0].gameObject;
            RPreviousActiveTensOfSecondsGameObject = ListOfRTensOfSeconds[0].gameObject;
            RPreviousActiveOnesOfSecondsGameObject = ListOfROnesOfSeconds[0].gameObject;
            RPreviousActiveOneTenthOfSecondsGameObject =
                ListOfROneTenthOfSeconds[0].gameObject;
            // The fastest-lap group is shown here as in a normal race, with its digits starting at
            // their index-0 objects.
            GUITextureHolderFastestLapTimeLabel.gameObject.SetActive(true);
            GUITextureHolderFastestLapTimeDigitsGameObject.gameObject.SetActive(true);
            SetFastestLapTimeDigitGUITexturesPosition();
            ListOfFMinutes[0].gameObject.SetActive(true);
            ListOfFTensOfSeconds[0].gameObject.SetActive(true);
            ListOfFOnesOfSeconds[0].gameObject.SetActive(true);
            ListOfFOneTenthOfSeconds[0].gameObject.SetActive(true);
            FPreviousActiveMinutesGameObject = ListOfFMinutes[0].gameObject;
            FPreviousActiveTensOfSecondsGameObject = ListOfFTensOfSeconds[0].gameObject;
            FPreviousActiveOnesOfSecondsGameObject = ListOfFOnesOfSeconds[0].gameObject;
            FPreviousActiveOneTenthOfSecondsGameObject =
                ListOfFOneTenthOfSeconds[0].gameObject;
            // PositionForCar 1 maps to slot 0; for example, on track 1 that is (312, 0.7, 106)
            // with yaw 90.
            int playerGridIndex = PositionForCar - 1;
            float posX = ArrayOfPosAndRotAtStart[playerGridIndex][0];
            float posY = ArrayOfPosAndRotAtStart[playerGridIndex][1];
            float posZ = ArrayOfPosAndRotAtStart[playerGridIndex][2];
            float rotY = ArrayOfPosAndRotAtStart[playerGridIndex][3];
            ChosenCarObject.transform.position = new Vector3(posX, posY, posZ);
            ChosenCarObject.transform.rotation = Quaternion.Euler(0, rotY, 0);
            ChosenCarObject.SetActive(true);
            ScriptForCamera.target = ChosenCarObject.transform;
            // As in the other modes, a missing CarScript leaves ScriptForCar null, and the
            // assignments below then throw.
            ScriptForCar = (CarScript)ChosenCarObject.GetComponent("CarScript");
            // Only the player's settings are applied in this mode, using the same upgraded
            // per-track tables as the other modes.
            if (ChosenTrackNumber == 0)
            {
                ScriptForCar.TurningAmount = ArrayOfCarSettingsForTrack0[0];
                ScriptForCar.WheelColliderFLSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack0[1];
                ScriptForCar.WheelColliderFRSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack0[1];
                ScriptForCar.WheelColliderRLSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack0[2];
                ScriptForCar.WheelColliderRRSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack0[2];
                ScriptForCar.RigidbodyVelocityLimiterDefault = ArrayOfCarSettingsForTrack0[3];
            }
            else if (ChosenTrackNumber == 1)
            {
                ScriptForCar.TurningAmount = ArrayOfCarSettingsForTrack1[0];
                ScriptForCar.WheelColliderFLSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack1[1];
                ScriptForCar.WheelColliderFRSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack1[1];
                ScriptForCar.WheelColliderRLSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack1[2];
                ScriptForCar.WheelColliderRRSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack1[2];
                ScriptForCar.RigidbodyVelocityLimiterDefault = ArrayOfCarSettingsForTrack1[3];
            }
            else if (ChosenTrackNumber == 2)
            {
                ScriptForCar.TurningAmount = ArrayOfCarSettingsForTrack2[0];
                ScriptForCar.WheelColliderFLSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack2[1];
                ScriptForCar.WheelColliderFRSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack2[1];
                ScriptForCar.WheelColliderRLSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack2[2];
                ScriptForCar.WheelColliderRRSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack2[2];
                ScriptForCar.RigidbodyVelocityLimiterDefault = ArrayOfCarSettingsForTrack2[3];
            }
            else if (ChosenTrackNumber == 3)
            {
                ScriptForCar.TurningAmount = ArrayOfCarSettingsForTrack3[0];
                ScriptForCar.WheelColliderFLSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack3[1];
                ScriptForCar.WheelColliderFRSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack3[1];
                ScriptForCar.WheelColliderRLSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack3[2];
                ScriptForCar.WheelColliderRRSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack3[2];
                ScriptForCar.RigidbodyVelocityLimiterDefault = ArrayOfCarSettingsForTrack3[3];
            }
            else if (ChosenTrackNumber == 4)
            {
            }
        }
        else if (RaceMode == RaceModeType.Elimination)
        {
            // Elimination: four laps, a countdown that starts full at EliminationMaxTime = 45, and
            // the player starting last as in a normal race.
            NumberOfLaps = 4;
            EliminationMaxTime = 45;
            EliminationCurrentTime = EliminationMaxTime;
            PositionForCar = 4;
            GUITextureHolderPositionLabel.gameObject.SetActive(true);
            // ListOfPositionTextures[3] is the texture for the starting position 4.
            GUITextureHolderPositionLabel.guiTexture.texture =
                ListOfPositionTextures[PositionForCar - 1];
            SetPositionLabelPosition();
            // The fastest-lap group is hidden in this mode and the elimination timer is shown in
            // its place.
            GUITextureHolderFastestLapTimeDigitsGameObject.gameObject.SetActive(false);
            GUITextureHolderFastestLapTimeLabel.gameObject.SetActive(false);
            GUITextureHolderEliminationTimerLabel.gameObject.SetActive(true);
            GUITextureHolderEliminationTimerDigitsGameObject.gameObject.SetActive(true);
            SetEliminationTimerDigitGUITexturesPosition();
            // The starting timer digits match EliminationMaxTime = 45: minutes index 0, tens index
            // 4, ones index 5 and tenths index 0. With lists indexed by digit value, as the
            // race-time and fastest-lap displays use index 0 for zero, the timer first reads
            // 0:45.0.
            ListOfEMinutes[0].gameObject.SetActive(true);
            ListOfETensOfSeconds[4].gameObject.SetActive(true);
            ListOfEOnesOfSeconds[5].gameObject.SetActive(true);
            ListOfEOneTenthOfSeconds[0].gameObject.SetActive(true);
            // The EPreviousActive… fields start on the same four objects just activated, so they
            // mirror what is on screen.
            EPreviousActiveMinutesGameObject = ListOfEMinutes[0].gameObject;
            EPreviousActiveTensOfSecondsGameObject = ListOfETensOfSeconds[4].gameObject;
            EPreviousActiveOnesOfSecondsGameObject = ListOfEOnesOfSeconds[5].gameObject;
            EPreviousActiveOneTenthOfSecondsGameObject =
                ListOfEOneTenthOfSeconds[0].gameObject;
            // The race-time display is still shown in elimination, starting from its index-0 digit
            // objects.
            GUITextureHolderRaceTimeDigitsGameObject.gameObject.SetActive(true);
            GUITextureHolderRaceTimeLabel.gameObject.SetActive(true);
            SetRaceTimeDigitGUITexturesPosition();
            SetRaceTimeLabelPosition();
            ListOfRMinutes[0].gameObject.SetActive(true);
            ListOfRTensOfSeconds[0].gameObject.SetActive(true);
            ListOfROnesOfSeconds[0].gameObject.SetActive(true);
            ListOfROneTenthOfSeconds[0].gameObject.SetActive(true);
            RPreviousActiveMinutesGameObject = ListOfFMinutes[0].gameObject;
            RPreviousActiveTensOfSecondsGameObject = ListOfFTensOfSeconds[0].gameObject;
            RPreviousActiveOnesOfSecondsGameObject = ListOfFOnesOfSeconds[0].gameObject;
            RPreviousActiveOneTenthOfSecondsGameObject =
                ListOfFOneTenthOfSeconds[0].gameObject;
            // Grid placement, AI activation and slot reordering repeat the normal-race steps
            // unchanged: the player takes slot 3 and the opponents share slots 0 to 2.
            int playerGridIndex = PositionForCar - 1;
            float posX = ArrayOfPosAndRotAtStart[playerGridIndex][0];
            float posY = ArrayOfPosAndRotAtStart[playerGridIndex][1];
            float posZ = ArrayOfPosAndRotAtStart[playerGridIndex][2];
            float rotY = ArrayOfPosAndRotAtStart[playerGridIndex][3];
            ChosenCarObject.transform.position = new Vector3(posX, posY, posZ);
            ChosenCarObject.transform.rotation = Quaternion.Euler(0, rotY, 0);
            ChosenCarObject.SetActive(true);
            ScriptForCamera.target = ChosenCarObject.transform;
            ScriptForCar = (CarScript)ChosenCarObject.GetComponent("CarScript");
            // Opponents are again every AI object except the one at ChosenCarNumber.
            int activatedCount = 0;
            for (int i = 0; i < ListOfCarAIGameObjects.Count; i++)
                if (i != ChosenCarNumber)
                {
                    ListOfChosenCarAIGameObjects.Add(
                        ListOfCarAIGameObjects[i]);
                    ListOfChosenCarAIGameObjects[activatedCount].SetActive(true);
                    activatedCount++;
                }
            ArrayOfScriptForChosenCarAIs = new CarAIScript[3];
            int scriptIndex = 0;
            foreach (GameObject chosenCarAIGameObject in ListOfChosenCarAIGameObjects)
            {
                ArrayOfScriptForChosenCarAIs[scriptIndex] = (CarAIScript)chosenCarAIGameObject.GetComponent("CarAIScript");
                ArrayOfScriptForChosenCarAIs[scriptIndex].IndexValueGivenAtStart = scriptIndex;
                scriptIndex++;
            }
            // With the player in slot 3, gridSlots holds 0, 1 and 2 before being reordered.
            int[] gridSlots = new int[3];
            int slotCount = 0;
            for (int i = 0; i < 4; i++)
                if (i != playerGridIndex)
                {
                    gridSlots[slotCount] = i;
                    slotCount++;
                }
            RandomizeBuiltinIntArray(gridSlots);
            for (int i = 0; i < ListOfChosenCarAIGameObjects.Count; i++)
            {
                posX = ArrayOfPosAndRotAtStart[gridSlots[i]][0];
                posY = ArrayOfPosAndRotAtStart[gridSlots[i]][1];
                posZ = ArrayOfPosAndRotAtStart[gridSlots[i]][2];
                rotY = ArrayOfPosAndRotAtStart[gridSlots[i]][3];
                ListOfChosenCarAIGameObjects[i].transform.position =
                    new Vector3(posX, posY, posZ);
                ListOfChosenCarAIGameObjects[i].transform.rotation =
                    Quaternion.Euler(0, rotY, 0);
                ArrayOfScriptForChosenCarAIs[i].PositionForCarAIInGrid = gridSlots[i];
            }
            // Elimination factors match the normal race except on tracks 0 and 1, whose top factor
            // is lower: 1.05 instead of 1.075 on track 0 and 1.075 instead of 1.1 on track 1.
            float[] speedFactors = new float[3];
            if (ChosenTrackNumber == 0)
            {
                speedFactors[0] = 0.8f;
                speedFactors[1] = 0.95f;
                speedFactors[2] = 1.05f;
            }
            else if (ChosenTrackNumber == 1)
            {
                speedFactors[0] = 0.825f;
                speedFactors[1] = 0.975f;
                speedFactors[2] = 1.075f;
            }
            else if (ChosenTrackNumber == 2)
            {
                speedFactors[0] = 0.85f;
                speedFactors[1] = 0.95f;
                speedFactors[2] = 1.05f;
            }
            else if (ChosenTrackNumber == 3)
            {
                speedFactors[0] = 0.85f;
                speedFactors[1] = 0.95f;
                speedFactors[2] = 1.05f;
            }
            else if (ChosenTrackNumber == 4)
            {
            }

            // The factors are reordered in place, independently of the grid slots.
            RandomizeBuiltinFloatArray(speedFactors);
            // The same per-track assignment as the normal race applies. For example, on track 1
            // the opponents' limits become 5000 times 0.825, 0.975 and 1.075, giving 4125, 4875
            // and 5375.
            if (ChosenTrackNumber == 0)
            {
                ScriptForCar.TurningAmount = ArrayOfCarSettingsForTrack0[0];
                ScriptForCar.WheelColliderFLSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack0[1];
                ScriptForCar.WheelColliderFRSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack0[1];
                ScriptForCar.WheelColliderRLSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack0[2];
                ScriptForCar.WheelColliderRRSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack0[2];
                ScriptForCar.RigidbodyVelocityLimiterDefault = ArrayOfCarSettingsForTrack0[3];
                for (int i = 0; i < ArrayOfScriptForChosenCarAIs.Length; i++)
                {
                    ArrayOfScriptForChosenCarAIs[i].TurningAmount = ArrayOfCarAISettingsForTrack0[0];
                    ArrayOfScriptForChosenCarAIs[i].WheelColliderFLSidewaysFrictionStiffness =
                        ArrayOfCarAISettingsForTrack0[1];
                    ArrayOfScriptForChosenCarAIs[i].WheelColliderFRSidewaysFrictionStiffness =
                        ArrayOfCarAISettingsForTrack0[1];
                    ArrayOfScriptForChosenCarAIs[i].WheelColliderRLSidewaysFrictionStiffness =
                        ArrayOfCarAISettingsForTrack0[2];
                    ArrayOfScriptForChosenCarAIs[i].WheelColliderRRSidewaysFrictionStiffness =
                        ArrayOfCarAISettingsForTrack0[2];
                    ArrayOfScriptForChosenCarAIs[i].RigidbodyVelocityLimiterDefault =
                        ArrayOfCarAISettingsForTrack0[3] * speedFactors[i];
                }
            }
            else if (ChosenTrackNumber == 1)
            {
                ScriptForCar.TurningAmount = ArrayOfCarSettingsForTrack1[0];
                ScriptForCar.WheelColliderFLSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack1[1];
                ScriptForCar.WheelColliderFRSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack1[1];
                ScriptForCar.WheelColliderRLSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack1[2];
                ScriptForCar.WheelColliderRRSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack1[2];
                ScriptForCar.RigidbodyVelocityLimiterDefault = ArrayOfCarSettingsForTrack1[3];
                for (int i = 0; i < ArrayOfScriptForChosenCarAIs.Length; i++)
                {
                    ArrayOfScriptForChosenCarAIs[i].TurningAmount = ArrayOfCarAISettingsForTrack1[0];
                    ArrayOfScriptForChosenCarAIs[i].WheelColliderFLSidewaysFrictionStiffness =
                        ArrayOfCarAISettingsForTrack1[1];
                    ArrayOfScriptForChosenCarAIs[i].WheelColliderFRSidewaysFrictionStiffness =
                        ArrayOfCarAISettingsForTrack1[1];
                    ArrayOfScriptForChosenCarAIs[i].WheelColliderRLSidewaysFrictionStiffness =
                        ArrayOfCarAISettingsForTrack1[2];
                    ArrayOfScriptForChosenCarAIs[i].WheelColliderRRSidewaysFrictionStiffness =
                        ArrayOfCarAISettingsForTrack1[2];
                    ArrayOfScriptForChosenCarAIs[i].RigidbodyVelocityLimiterDefault =
                        ArrayOfCarAISettingsForTrack1[3] * speedFactors[i];
                }
            }
            else if (ChosenTrackNumber == 2)
            {
                ScriptForCar.TurningAmount = ArrayOfCarSettingsForTrack2[0];
                ScriptForCar.WheelColliderFLSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack2[1];
                ScriptForCar.WheelColliderFRSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack2[1];
                ScriptForCar.WheelColliderRLSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack2[2];
                ScriptForCar.WheelColliderRRSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack2[2];
                ScriptForCar.RigidbodyVelocityLimiterDefault = ArrayOfCarSettingsForTrack2[3];
                for (int i = 0; i < ArrayOfScriptForChosenCarAIs.Length; i++)
                {
                    ArrayOfScriptForChosenCarAIs[i].TurningAmount = ArrayOfCarAISettingsForTrack2[0];
                    ArrayOfScriptForChosenCarAIs[i].WheelColliderFLSidewaysFrictionStiffness =
                        ArrayOfCarAISettingsForTrack2[1];
                    ArrayOfScriptForChosenCarAIs[i].WheelColliderFRSidewaysFrictionStiffness =
                        ArrayOfCarAISettingsForTrack2[1];
                    ArrayOfScriptForChosenCarAIs[i].WheelColliderRLSidewaysFrictionStiffness =
                        ArrayOfCarAISettingsForTrack2[2];
                    ArrayOfScriptForChosenCarAIs[i].WheelColliderRRSidewaysFrictionStiffness =
                        ArrayOfCarAISettingsForTrack2[2];
                    ArrayOfScriptForChosenCarAIs[i].RigidbodyVelocityLimiterDefault =
                        ArrayOfCarAISettingsForTrack2[3] * speedFactors[i];
                }
            }
            else if (ChosenTrackNumber == 3)
            {
                ScriptForCar.TurningAmount = ArrayOfCarSettingsForTrack3[0];
                ScriptForCar.WheelColliderFLSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack3[1];
                ScriptForCar.WheelColliderFRSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack3[1];
                ScriptForCar.WheelColliderRLSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack3[2];
                ScriptForCar.WheelColliderRRSidewaysFrictionStiffness = ArrayOfCarSettingsForTrack3[2];
                ScriptForCar.RigidbodyVelocityLimiterDefault = ArrayOfCarSettingsForTrack3[3];
                for (int i = 0; i < ArrayOfScriptForChosenCarAIs.Length; i++)
                {
                    ArrayOfScriptForChosenCarAIs[i].TurningAmount = ArrayOfCarAISettingsForTrack3[0];
                    ArrayOfScriptForChosenCarAIs[i].WheelColliderFLSidewaysFrictionStiffness =
                        ArrayOfCarAISettingsForTrack3[1];
                    ArrayOfScriptForChosenCarAIs[i].WheelColliderFRSidewaysFrictionStiffness =
                        ArrayOfCarAISettingsForTrack3[1];
                    ArrayOfScriptForChosenCarAIs[i].WheelColliderRLSidewaysFrictionStiffness =
                        ArrayOfCarAISettingsForTrack3[2];
                    ArrayOfScriptForChosenCarAIs[i].WheelColliderRRSidewaysFrictionStiffness =
                        ArrayOfCarAISettingsForTrack3[2];
                    ArrayOfScriptForChosenCarAIs[i].RigidbodyVelocityLimiterDefault =
                        ArrayOfCarAISettingsForTrack3[3] * speedFactors[i];
                }
            }
            else if (ChosenTrackNumber == 4)
            {
            }

            // Lap counters and ahead flags are reset exactly as in a normal race.
            LapNumberForCar = 1;
            ArrayOfLapNumbersForCarAIs = new int[3];
            ArrayOfLapNumbersForCarAIs[0] = 1;
            ArrayOfLapNumbersForCarAIs[1] = 1;
            ArrayOfLapNumbersForCarAIs[2] = 1;
            ArrayOfCarIsAheadCarAIs = new bool[3];
        }

        // LastLap equals NumberOfLaps in every mode: 2 for normal and time trial, 4 for
        // elimination.
        LastLap = NumberOfLaps;
        // The texture array is sized by lap count, and each count draws a different run from
        // ListOfLapNumberTextures: 2 laps take entries 0 and 1, 3 laps take entries 2 to 4, and 4
        // laps take entries 5 to 8. That list therefore needs at least nine entries when
        // elimination is played.
        ArrayOfLapNumberTextures = new Texture2D[NumberOfLaps];
        if (NumberOfLaps == 2)
        {
            ArrayOfLapNumberTextures[0] = ListOfLapNumberTextures[0];
            ArrayOfLapNumberTextures[1] = ListOfLapNumberTextures[1];
        }
        else if (NumberOfLaps == 3)
        {
            ArrayOfLapNumberTextures[0] = ListOfLapNumberTextures[2];
            ArrayOfLapNumberTextures[1] = ListOfLapNumberTextures[3];
            ArrayOfLapNumberTextures[2] = ListOfLapNumberTextures[4];
        }
        else if (NumberOfLaps == 4)
        {
            ArrayOfLapNumberTextures[0] = ListOfLapNumberTextures[5];
            ArrayOfLapNumberTextures[1] = ListOfLapNumberTextures[6];
            ArrayOfLapNumberTextures[2] = ListOfLapNumberTextures[7];
            ArrayOfLapNumberTextures[3] = ListOfLapNumberTextures[8];
        }

        // The lap label starts on the first texture of the selected set, matching the lap counters
        // that start at 1.
        GUITextureHolderLapNumberLabel.guiTexture.texture = ArrayOfLapNumberTextures[0];
        // Whatever each mode branch stored, these four fields end up pointing at the index-0
        // race-time digit objects, the same ones every branch activated.
        RPreviousActiveMinutesGameObject = ListOfRMinutes[0].gameObject;
        RPreviousActiveTensOfSecondsGameObject = ListOfRTensOfSeconds[0].gameObject;
        RPreviousActiveOnesOfSecondsGameObject = ListOfROnesOfSeconds[0].gameObject;
        RPreviousActiveOneTenthOfSecondsGameObject =
            ListOfROneTenthOfSeconds[0].gameObject;
        // Tracks 0 to 3 receive identical boost settings. Track 4 and any other number set none
        // and leave the scripts' existing values.
        if (ChosenTrackNumber == 0)
        {
            // BoostBarAmount and AddValueWhenCoinPicked are both 0.16666667, one sixth.
            TouchInput.BoostBarAmount = 0.16666667f;
            // Each boost-duration level lowers the drain rate by 0.0001. Level 0 keeps 0.00225,
            // and level 5 gives 0.00225 - 0.0005 = 0.00175.
            TouchInput.HowFastBoostBarDecreaseWhenBoosted = 0.00225f + BoostDurationCurrentUpgradeInt * -0.0001f;
            TouchInput.TimeLimitToGiveExtraBoost = 45;
            CoinBoost.VisibleDurationTime = 45;
            CoinBoost.AddValueWhenCoinPicked = 0.16666667f;
            ScriptForCar.BoostMultiplier = 1.1f;
        }
        else if (ChosenTrackNumber == 1)
        {
            TouchInput.BoostBarAmount = 0.16666667f;
            TouchInput.HowFastBoostBarDecreaseWhenBoosted = 0.00225f + BoostDurationCurrentUpgradeInt * -0.0001f;
            TouchInput.TimeLimitToGiveExtraBoost = 45;
            CoinBoost.VisibleDurationTime = 45;
            CoinBoost.AddValueWhenCoinPicked = 0.16666667f;
            ScriptForCar.BoostMultiplier = 1.1f;
        }
        else if (ChosenTrackNumber == 2)
        {
            TouchInput.BoostBarAmount = 0.16666667f;
            TouchInput.HowFastBoostBarDecreaseWhenBoosted = 0.00225f + BoostDurationCurrentUpgradeInt * -0.0001f;
            TouchInput.TimeLimitToGiveExtraBoost = 45;
            CoinBoost.VisibleDurationTime = 45;
            CoinBoost.AddValueWhenCoinPicked = 0.16666667f;
            ScriptForCar.BoostMultiplier = 1.1f;
        }
        else if (ChosenTrackNumber == 3)
        {
            TouchInput.BoostBarAmount = 0.16666667f;
            TouchInput.HowFastBoostBarDecreaseWhenBoosted = 0.00225f + BoostDurationCurrentUpgradeInt * -0.0001f;
            TouchInput.TimeLimitToGiveExtraBoost = 45;
            CoinBoost.VisibleDurationTime = 45;
            CoinBoost.AddValueWhenCoinPicked = 0.16666667f;
            ScriptForCar.BoostMultiplier = 1.1f;
        }
        else if (ChosenTrackNumber == 4)
        {
        }

        // Each acceleration level adds 0.25 to the torque; level 4 gives 65 + 1 = 66. This reads
        // ScriptForCar, which only the mode branches assign, so it must stay after them.
        ScriptForCar.MotorTorqueDefault = 65 + AccelerationCurrentUpgradeInt * 0.25f;
        // Forward and reverse torque both start equal to the upgraded default.
        ScriptForCar.MotorTorque = ScriptForCar.MotorTorqueDefault;
        ScriptForCar.MotorTorqueReverse = ScriptForCar.MotorTorqueDefault;
        // Each opponent script in the array receives the player's upgraded MotorTorqueDefault, so
        // the player's acceleration level also sets the opponents' torque.
        for (int i = 0; i < ArrayOfScriptForChosenCarAIs.Length; i++)
            ArrayOfScriptForChosenCarAIs[i].MotorTorque = ScriptForCar.MotorTorqueDefault;
    }
}
