/*
 * Shows the credits window with a grey panel and, on Close, restores whichever window was active
 * before Open. Open must run first, because it records that window id.
 */
using UnityEngine;

[System.Serializable]
public class Credits : MonoBehaviour
{
    public GameObject pGreyPanel;
    private int pPreviousWindow;

    public virtual void Open()
    {
        RenlaTia.ActivateAll(gameObject);
        pPreviousWindow = JVars.pActiveWindow;
        RenlaTia.ChangeActiveWindow(4, "Main GUI Camera");
        RenlaTia.ActivateAll(pGreyPanel);
        // The grey panel is placed one unit beyond this window in z.
        var z = gameObject.transform.position.z + 1;
        var position = pGreyPanel.transform.position;
        position.z = z;

        pGreyPanel.transform.position = position;
    }

    public virtual void Close()
    {
        Sounds.Click();
        RenlaTia.ChangeActiveWindow(pPreviousWindow, "Main GUI Camera");
        pGreyPanel.SetActive(false);
        gameObject.SetActive(false);
    }

    public virtual void Main()
    {
    }
}
