/*
 * Base class for missions. Awake caches the GUI and game controllers from the MAIN-tagged object,
 * and CarStuffs from the player-tagged object. Subclasses use the helpers to load candidate points
 * and to place one shared car-point marker. The point lists are rebuilt from their containers'
 * children, so each mission start begins from the full set.
 */
using UnityEngine;
using System.Collections.Generic;

public class Mission : MonoBehaviour
{    
    public GameObject carPointPrefab;
    public float carPointPosY;
    public Transform points1Container;
    public Transform points2Container;

    protected Transform curPoint1;
    protected Transform curPoint2;
    
    protected GameObject carPointGO;
    
    protected GuiController2 guiCtrl;
    protected GameController2 gameCtrl;
    protected CarStuffs carStuffs;
    
    protected List<Transform> points1 = new List<Transform>();
    protected List<Transform> points2 = new List<Transform>();
    
    void Awake ()
    {  
        guiCtrl = GameObject.FindGameObjectWithTag(Constants.MAIN_TAG).GetComponent<GuiController2>();
        gameCtrl = GameObject.FindGameObjectWithTag(Constants.MAIN_TAG).GetComponent<GameController2>();
        carStuffs = GameObject.FindGameObjectWithTag(Constants.PLAYER_TAG).GetComponent<CarStuffs>();
    }
    
    /// <summary>
    /// A missing container leaves its list as it was; clearing first stops repeated starts from
    /// adding duplicates.
    /// </summary>
    protected void InitPoints()
    {
        if(points1Container)
        {
            points1.Clear();
            foreach(Transform pnt in points1Container)
            {
                points1.Add(pnt);
            }
        }
        
        if(points2Container)
        {
            points2.Clear();
            foreach(Transform pnt in points2Container)
            {
                points2.Add(pnt);
            }
        }
    }
    
    protected void InstantiateCarPointGO()
    {
        carPointGO = Instantiate(carPointPrefab, Vector3.zero, Quaternion.identity);
    }
    
    protected void SetCarPointTransform(Transform point)
    {
        // Switching the marker off and on around the move gives its components OnDisable and
        // OnEnable at the new spot. Height comes from carPointPosY, and only x, z and rotation
        // come from the point.
        carPointGO.SetActive(false);
        carPointGO.transform.position = new Vector3(point.position.x, carPointPosY, point.position.z);
        carPointGO.transform.rotation = point.rotation;  
        carPointGO.SetActive(true);
    }
    
}
