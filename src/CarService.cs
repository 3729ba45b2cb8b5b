/*
 * Shows the action button with a paint sprite when the current car is damaged, and hides it again
 * when Untriggered runs.
 */
using UnityEngine;

public class CarService : MonoBehaviour {

    public Sprite paintBtnPic;
    private GuiController2 guiCtrl;
    private GameController2 gameCtrl;
    private CarStuffs carStuffs;

    void Awake()
    {
        // Both controllers come from the single object tagged MAIN_TAG.
        guiCtrl = GameObject.FindGameObjectWithTag(Constants.MAIN_TAG).GetComponent<GuiController2>();
        gameCtrl = GameObject.FindGameObjectWithTag(Constants.MAIN_TAG).GetComponent<GameController2>();
    }

    void StopCar()
    {
        // The button appears only for a damaged car; otherwise it is left as it was.
        if (gameCtrl.curCar.GetComponent<CarStuffs>().isDamagedCar)
        {
            guiCtrl.actionBtn.gameObject.SetActive(true);
            guiCtrl.actionBtn.image.sprite = paintBtnPic;
        }
    }

    void Untriggered()
    {
        guiCtrl.actionBtn.gameObject.SetActive(false);
    }
}
