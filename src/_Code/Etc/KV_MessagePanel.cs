/*
 * Each time the panel is enabled, it shows UIManager.MessageString, replays its alpha tween and
 * hides itself after Time seconds.
 */
using UnityEngine;

public class KV_MessagePanel : MonoBehaviour {

    private TweenAlpha thisTweenAlpha;
    public UILabel MessageLable;

    public float Time;
	
	// Use this for initialization
	void Awake () {
        thisTweenAlpha = gameObject.GetComponent<TweenAlpha>();
	}

    public void OnEnable()
    {
        MessageLable.text = UIManager.MessageString;
        gameObject.SetActive(true);

        StartCoroutine(SetActive());
    }

    System.Collections.IEnumerator SetActive()
    {
        thisTweenAlpha.Reset();
        thisTweenAlpha.enabled = true;

        // Time here is the float field, which hides UnityEngine.Time inside this class.
        yield return new WaitForSeconds(Time);
        gameObject.SetActive(false);
    }

}
