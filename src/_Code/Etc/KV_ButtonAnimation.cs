using UnityEngine;

public class KV_ButtonAnimation : MonoBehaviour {
    public TweenPosition[] ButtonTweenPosition;

	// Use this for initialization
	void Start () {
        // Every 2 s, starting at once, each button tween is rewound and re-enabled so it plays
        // again.
        InvokeRepeating("SetButtonAnimation",0f,2f);
	}
	
	// Update is called once per frame
	void Update () {
        
	}

    void SetButtonAnimation()
    {
        for(int i=0;i<ButtonTweenPosition.Length;i++)
        {
            ButtonTweenPosition[i].Reset();
            ButtonTweenPosition[i].enabled = true;
        }
    }
}
