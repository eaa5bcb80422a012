using UnityEngine;

public class AndroidBackButton : MonoBehaviour {

	public GameObject recieveObject;
	public string sendMessage = "-";

	void Update () {
	
		// GetKeyDown is true only on the frame the key goes down, so the message is sent once a press.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// DontRequireReceiver keeps a missing method from raising an error.
			recieveObject.SendMessage(sendMessage, SendMessageOptions.DontRequireReceiver);
		}
	}
}
