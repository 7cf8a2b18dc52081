/*
 * Queues dialogue entries as hashtables and shows them one at a time in a popup made of NGUI
 * labels and a face sprite. Open activates the box, shows the first queued entry, slides the box
 * in with iTween and makes window 2 active, remembering the previous window. Each later Close call
 * shows the next queued entry. Once the queue is empty, Close hides the box, restores the saved
 * window and may send a message named by the last entry shown. Entries use the keys dialogue,
 * name, result and face, and may add targetObject and targetFunction.
 */
#pragma warning disable 168
#pragma warning disable 219
#pragma warning disable 618
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class DialogueBox : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// First-in, first-out queue: SetDialogue takes entries from the front with Shift, so they
	/// appear in the order AddDialogue added them.
	/// </summary>
	private UnityScript.Lang.Array pDialogues;

	/// <summary>
	/// The last entry SetDialogue displayed; Close reads its target keys once the queue has
	/// emptied.
	/// </summary>
	private System.Collections.Hashtable pCurrentDialogue;

	private System.Int32 pPreviousWindow;

	public UnityEngine.GameObject pDialogueLabel;

	public UnityEngine.GameObject pNameLabel;

	public UnityEngine.GameObject pFace;

	public UnityEngine.GameObject pResultLabel;

	public bool pActive;

	private GameState pCompGameState;

	public DialogueBox()
	{
		this.pDialogues = new UnityScript.Lang.Array();
	}

	public virtual void Start()
	{
		this.pCompGameState = ((GameState)UnityEngine.GameObject.Find("GameState").GetComponent(typeof(GameState)));
	}

	public virtual void AddDialogue(System.Collections.Hashtable dialogue)
	{
		this.pDialogues.Add(dialogue);
	}

	public virtual void AddConversation(System.String id, System.Collections.Hashtable vars)
	{
		System.Int32 i = 0;
		// Probes keys of the form id-0, id-1 and so on until GetData returns null. For id "intro"
		// it checks "intro-0", then "intro-1", and stops at the first missing index, printing each
		// index found.
		while (RenlaTia.GetData("conversation", RuntimeServices.op_Addition(RuntimeServices.op_Addition(id, "-"), i.ToString()), "dialogue") != null)
		{
			UnityEngine.MonoBehaviour.print(RuntimeServices.op_Addition("dialogue ", i.ToString()));
			i++;
		}
	}

	public virtual void Open()
	{
		this.gameObject.SetActive(true);
		this.SetDialogue();
		// MoveFrom animates from a local y 100 units above the current position back to the
		// current position over 0.7 seconds.
		iTween.MoveFrom(this.gameObject, new Boo.Lang.Hash { { "y", this.gameObject.transform.localPosition.y + 100 }, { "time", 0.7F }, { "isLocal", true } });
		// Saved before switching to window 2, so Close can restore it.
		this.pPreviousWindow = JVars.pActiveWindow;
		RenlaTia.ChangeActiveWindow(2, "Main GUI Camera");
		YTBVars.pTutorial.Click("dialogue");
		this.pActive = true;
	}

	public virtual void Close()
	{
		// While entries remain, Close moves on to the next one instead of closing.
		if (this.pDialogues.length != 0)
		{
			this.SetDialogue();
			return;
		}
		// If the tutorial's Click check returns false, the box stays open and nothing after this
		// runs.
		if (!YTBVars.pTutorial.Click("dialogueClose"))
		{
			return;
		}
		Sounds.Close();
		this.gameObject.SetActive(false);
		RenlaTia.ChangeActiveWindow(this.pPreviousWindow, "Main GUI Camera");
		// The message goes to targetObject with DontRequireReceiver, so a target without a
		// matching method raises no error.
		if (this.pCurrentDialogue.Contains("targetFunction"))
		{
			UnityScript.Lang.UnityRuntimeServices.Invoke(this.pCurrentDialogue["targetObject"], "SendMessage", new object[]{this.pCurrentDialogue["targetFunction"], UnityEngine.SendMessageOptions.DontRequireReceiver}, typeof(UnityEngine.MonoBehaviour));
		}
		this.pActive = false;
	}

	public virtual void CloseClick()
	{
		this.Close();
	}

	public virtual void SetDialogue()
	{
		// With an empty queue, the labels and face keep what they showed before.
		if (this.pDialogues.length == 0)
		{
			return;
		}
		Sounds.Dialogue();
		this.pCurrentDialogue = ((System.Collections.Hashtable)RuntimeServices.Coerce(this.pDialogues.Shift(), typeof(System.Collections.Hashtable)));
		((UILabel)this.pDialogueLabel.GetComponent(typeof(UILabel))).text = ((System.String)RuntimeServices.Coerce(this.pCurrentDialogue["dialogue"], typeof(System.String)));
		((UILabel)this.pNameLabel.GetComponent(typeof(UILabel))).text = ((System.String)RuntimeServices.Coerce(this.pCurrentDialogue["name"], typeof(System.String)));
		// A result of "none" blanks the result label instead of showing the word.
		if (!RuntimeServices.EqualityOperator(this.pCurrentDialogue["result"], "none"))
		{
			((UILabel)this.pResultLabel.GetComponent(typeof(UILabel))).text = ((System.String)RuntimeServices.Coerce(this.pCurrentDialogue["result"], typeof(System.String)));
		}
		else
		{
			((UILabel)this.pResultLabel.GetComponent(typeof(UILabel))).text = string.Empty;
		}
		// The face value is an integer index into YTBVars.pFaceStrings, and the sprite name is
		// that string with " L" appended.
		UnityEngine.MonoBehaviour.print(this.pCurrentDialogue["face"]);
		((UISprite)this.pFace.GetComponent(typeof(UISprite))).spriteName = RuntimeServices.op_Addition(YTBVars.pFaceStrings[RuntimeServices.UnboxInt32(this.pCurrentDialogue["face"])], " L");
		((UISprite)this.pFace.GetComponent(typeof(UISprite))).MakePixelPerfect();
		// Sets the face's local z to -1 each time an entry is shown.
		UnityEngine.Vector3 facePosition = this.pFace.transform.localPosition;
		facePosition.z = -1;
		this.pFace.transform.localPosition = facePosition;
	}
}
