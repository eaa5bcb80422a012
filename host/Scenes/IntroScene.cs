/*
 * Builds the drop-ship intro scene: an IntroCountdown with its audio source, start button, prompt,
 * animated gate, booster slider and two labels, then an EnvIntroManager. Each script gets
 * Build.Fill after its own fields.
 */
using UnityEngine;

/// <summary>4_intro: the drop ship's countdown before the battle.</summary>
public static class IntroScene
{
	[Scene("4_intro")]
	static void BuildIntro()
	{
		Build.Script<SceneManagement>("SceneManager");

		var countdown = Build.Script<IntroCountdown>("IntroCountdown");
		countdown.gameObject.AddComponent<AudioSource>();
		countdown.startButton = Build.Button("StartEngine", countdown);
		countdown.guideButton = Build.Obj("guideButton");
		Build.Label("guideText", countdown.guideButton, "PRESS START ENGINE");
		// The gate has a null parent, so it sits at the scene's top level.
		countdown.dropShipGate = Build.Animated("dropShipGate", null, "Take 001");
		countdown.boosterGage = Build.Script<UISlider>("boosterGage");
		countdown.boosterLabel = Build.Label("boosterLabel");
		countdown.tempTimeLabel = Build.Label("tempTimeLabel");
		Build.Fill(countdown);

		var env = Build.Script<EnvIntroManager>("EnvIntroManager");
		Build.Fill(env);
	}
}
