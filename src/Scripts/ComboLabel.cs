/*
 * Shows UIManager.comboPoint on a label and pops it larger whenever the value rises; at zero the
 * label is emptied and the Font object hidden.
 */
using UnityEngine;
using System.Collections;

public class ComboLabel : MonoBehaviour
{
    public UILabel label;
	public GameObject Font;

    private int lastCombo = 0;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // On a rise the scale jumps to 15. ScaleBack returns it to 10 after 0.1 s, provided
        // comboPoint still equals the value recorded at the end of Update.
        if (lastCombo < UIManager.comboPoint)
        {
            transform.localScale = new Vector3(15f, 15f, 1f);

            StartCoroutine(ScaleBack());
        }
        if (UIManager.comboPoint == 0)
        {
            label.text = string.Empty;
			Font.SetActive(false);
        }
        else
        {
            label.text = string.Empty + UIManager.comboPoint.ToString() + '\n';
			Font.SetActive(true);
        }

        lastCombo = UIManager.comboPoint;
    }

    IEnumerator ScaleBack()
    {
        yield return new WaitForSeconds(0.1f);

        if (lastCombo == UIManager.comboPoint)
        {
            transform.localScale = new Vector3(10f, 10f, 1f);
        }
    }
}
