/*
 * Forwards a click as a SendMessage of the named method to the target, passing pValue. A missing
 * receiver is ignored.
 */
using UnityEngine;

[System.Serializable]
public class PassClickInt : MonoBehaviour
{
    public GameObject pOnCompleteTarget;
    public string pOnComplete;
    public int pValue;

    public virtual void Click()
    {
        pOnCompleteTarget.SendMessage(pOnComplete, pValue, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void Main()
    {
    }
}
