using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a mission's reward in the Text on this object for a few seconds and pays it into the
/// player's coins.
/// </summary>
public class Reward : MonoBehaviour
{
	public void SetRewardValue(int value)
	{
		GetComponent<Text>().text = "+" + value;
		GameObject.FindGameObjectWithTag(Constants.MAIN_TAG).GetComponent<PlayerMoney>().AddMoney(value, false);
		// Shown as long as the "Completed" message (4 s and a 1 s fade).
		Invoke("Hide", 5f);
	}

	void Hide()
	{
		gameObject.SetActive(false);
	}
}
