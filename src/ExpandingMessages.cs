/*
 * Centres a UI text on its parent, then makes it grow and fade every frame until it destroys
 * itself after lifeTime seconds, using the public colour instead of the text's own.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ExpandingMessages : MonoBehaviour {
	
	public Color color;
	public float speed = 100;
	public float lifeTime = 2;
	
	float alpha = 1;
	RectTransform myRectTransform;
	Text myText;
	
	IEnumerator Start () {
		
		myRectTransform = GetComponent<RectTransform>();

		myText = GetComponent<Text>();
		
		myRectTransform.localPosition = Vector3.zero;
		
		yield return new WaitForSeconds(lifeTime);
		
		Destroy(gameObject);
	}
	
	void Update () {
		
		// Each axis grows by speed per second, so with speed 100 a scale of 1 reaches about 201
		// after two seconds.
		myRectTransform.localScale = new Vector3(myRectTransform.localScale.x + Time.deltaTime * speed, myRectTransform.localScale.y + Time.deltaTime * speed, myRectTransform.localScale.z + Time.deltaTime * speed);
		
		// Alpha drops half a unit per second, so with lifeTime 2 it nears zero just as the object
		// is destroyed.
		alpha -= Time.deltaTime*0.5f;
		
		myText.color = new Color(color.r, color.g, color.b, alpha);
	}
}
