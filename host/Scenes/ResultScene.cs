/*
 * Builds the result screen: a scene manager with its navigation buttons, and ResultManager with a
 * clear label holding two sound objects, a lobby button and its target marks.
 */
using UnityEngine;

/// <summary>6_result, the result screen after a battle.</summary>
public static class ResultScene
{
	[Scene("6_result")]
	static void BuildResult()
	{
		var sceneManager = Build.Script<SceneManagement>("SceneManager");
		Build.Buttons(sceneManager, null, "goRanking", "gameStart");

		var result = Build.Script<ResultManager>("ResultManager");
		result.clearLabel = Build.Obj("clearLabel");
		Build.Obj("soundClear", result.clearLabel, false).AddComponent<AudioSource>();
		Build.Obj("soundFailed", result.clearLabel, false).AddComponent<AudioSource>();
		result.buttonGoLobby = Build.Button("goLobby", sceneManager);
		// The bound comes from ResultManager's own array, which must already be allocated; the
		// marks are named targetMark1 upward.
		for (int i = 0; i < result.targetMark.Length; i++)
			result.targetMark[i] = Build.Label("targetMark" + (i + 1), null, "(+)").gameObject;
		Build.Fill(result);
	}
}
