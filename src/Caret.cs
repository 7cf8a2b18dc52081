/*
 * Keeps this object beside a label by recomputing its local x from the label's scaled width every
 * frame.
 */
using UnityEngine;

[System.Serializable]
public class Caret : MonoBehaviour
{
    public GameObject pLabel;
    public int pXOffset;

    public virtual void MoveCaret()
    {
        // Half the label's scaled width, plus one, plus pXOffset: a width of 200 with an offset of
        // 5 gives 106.
        var newXPos = 1 + (((UILabel)pLabel.GetComponent(typeof(UILabel))).relativeSize.x * pLabel.transform.localScale.x) / 2 + pXOffset;
        var position = gameObject.transform.localPosition;
        position.x = newXPos;

        gameObject.transform.localPosition = position;
    }

    public virtual void Update()
    {
        MoveCaret();
    }

    public virtual void Main()
    {
    }
}
