/*
 * Runs a paused tutorial: Start freezes time, and each NextTeach hides the current page and shows
 * the next. After the last page it restores time, records IntTeach as 1, saves, clears IsTeach and
 * removes itself.
 */
using UnityEngine;

public class KV_Teach : MonoBehaviour {

    public GameObject[] TeachObjs;

    private int TeachI;

	// Use this for initialization
	void Start () {
        Time.timeScale = 0;
	}

    public void NextTeach()
    {
        TeachObjs[TeachI].SetActive(false);
        TeachI++;
        if (TeachI < TeachObjs.Length)
        {
            TeachObjs[TeachI].SetActive(true);
        }
        else
        {
            Time.timeScale = 1;
            UIManager.IntTeach = 1;
            UIManager.UIManagerScript.SaveData();
            UIManager.IsTeach = false;
            Destroy(gameObject);
        }
    }
	
	// Update is called once per frame
	void Update () {
	}
}
