/*
 * Click resets Time.timeScale to 1. On first use it instantiates a battle prefab at x = 1000 and
 * caches CharObj 4001 from the proto data manager. It then passes that CharObj and the clicked
 * index to TouchTestMgr.InitTouchGage.
 */
using UnityEngine;

public class TouchGageTestMgr : MonoBehaviour {

    private GameObject obj = null;
    private CharObj charObj = null;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Click(int idx)
    {
        Time.timeScale = 1;

        if (obj == null)
        {
            string str = "EarthDragon_Test_skill_final";
            GameObject p = BundleResources.Load("Prefabs/Battle/" + str) as GameObject;
            obj = Instantiate(p, new Vector3(1000, 0, 0), Quaternion.identity) as GameObject;
        }

        if(charObj == null)
        {
            CharObj charObj = EpicTales.s_Instance.m_protoDataMgr.GetCharObj(4001);

            this.charObj = charObj;
        }

        TouchTestMgr.s_Instance.InitTouchGage(charObj, idx);
    }
}
