/*
 * Centres a UI text on its parent, then raises it at speed units per second while fading its own
 * colour, and destroys it after lifeTime seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FloatingMessages : MonoBehaviour {
	
	public float speed = 100;
	public float lifeTime = 2;
	
	float alpha = 1;
	RectTransform myRectTransform;
	Text myText;
	Color myColor;
	
	IEnumerator Start () {
		
		myRectTransform = GetComponent<RectTransform>();
		
		myRectTransform.localPosition = Vector3.zero;
		
		myText = GetComponent<Text>();

		myColor = myText.color;
		
		yield return new WaitForSeconds(lifeTime);
		
		Destroy(gameObject);
	}
	
	void Update () {
		
		Vector3 pos = myRectTransform.localPosition;
		
		pos.y += Time.deltaTime*speed;
		
		myRectTransform.localPosition = pos;
		
		// Alpha falls one unit per second, so with lifeTime 2 the text is transparent after one
		// second, halfway through its life.
		alpha -= Time.deltaTime;
		
		myColor.a = alpha;
		
		myText.color = myColor;		
	}
}
