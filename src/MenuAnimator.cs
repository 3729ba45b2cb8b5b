using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds an image reference; it has no behaviour.
/// </summary>
public class MenuAnimator : MonoBehaviour 
{ 
    public Image img; 
    
	// Use this for initialization
	void Start () 
    {            
	}
	
	// Update is called once per frame
	void Update () 
    {	
	}
}
