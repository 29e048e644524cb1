/*
 * Turns a drag into one level change per press. A drag step past -5 in x sends NextLevel upward
 * and one past 5 sends PreLevel; after either, further drag is ignored until OnPress rearms it.
 */
using UnityEngine;

public class DragChooseLevel : MonoBehaviour 
{
	public AudioClip clip;

    bool active = true;

    void OnDrag(Vector2 delta)
    {
        if (active)
        {
            if (delta.x < -5.0f)
            {
                gameObject.SendMessageUpwards("NextLevel");
                active = false;
				NGUITools.PlaySound(clip);
            }
            else if (delta.x > 5.0f)
            {
                gameObject.SendMessageUpwards("PreLevel");
                active = false;
				NGUITools.PlaySound(clip);
            }
        }
    }

    void OnPress()
    {
        active = true;
    }
}
