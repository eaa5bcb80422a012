using UnityEngine;

public class AndroidBackButton : MonoBehaviour {

	public GameObject recieveObject;
	public string sendMessage = "-";

	void Update () {
	
		// GetKey is true on every frame the key is held, so the message is sent each of those
		// frames.
		if(Input.GetKey(KeyCode.Escape))
		{
			// DontRequireReceiver keeps a missing method from raising an error.
			recieveObject.SendMessage(sendMessage, SendMessageOptions.DontRequireReceiver);
		}
	}
}
