// Stand-in for 2D Toolkit's button (tk2dButton): a click sends messageName to targetObject while the button is enabled and active.
using UnityEngine;

public class tk2dButton : Behaviour
{
	public GameObject targetObject;
	public string messageName = "";

	// The host's click on the active object of that name; an unknown or hidden one is said and skipped.
	public static bool Click(string objectName)
	{
		var go = GameObject.Find(objectName);
		var button = go ? go.GetComponent<tk2dButton>() : null;
		if (button == null || !button.enabled)
		{
			Host.Report("no button " + objectName);
			return false;
		}
		if (button.targetObject) button.targetObject.SendMessage(button.messageName);
		return true;
	}
}
