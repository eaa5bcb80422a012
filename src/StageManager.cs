/*
 * Loads the stage table, copies each row's battle time into _bTime at stage number minus one, and
 * applies the current stage's night flag, depth and angle.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageManager : MonoBehaviour {

	void Awake()
	{
		List<Dictionary<string, object>> data = CSVReader.Read ("DataTable/stageData");

		for (int i = 0; i < data.Count; i++) {
			ProjectDataControl._bTime [i] = data [i] ["battleTime"].ToString ();
		}
			ChallengeStageSetData (ProjectDataControl.currentStageNum);
	}

	public void ChallengeStageSetData(int stageNum)
	{
		List<Dictionary<string, object>> data = CSVReader.Read ("DataTable/stageData");

		ProjectDataControl.practiceMode = false;
		// Row stageNum minus 1 holds that stage; the casts require the reader to return int and
		// float values.
		ProjectDataControl.nightMode = (int)(data [stageNum-1] ["night"]) == 1;
		ProjectDataControl.createDepth = (int)(data [stageNum-1] ["depth"]);
		ProjectDataControl.createAngleRangeRad = (float)(data [stageNum-1] ["angle"]);
	}
}
