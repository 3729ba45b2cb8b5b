using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class FadeColor : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Endless yoyo between the image's starting colour and black, 2.5s each way.
        GetComponent<Image>().DOColor(Color.black, 2.5f).SetLoops(-1, LoopType.Yoyo);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
