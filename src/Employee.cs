using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

/// <summary>
/// One person of the office: the player boss (GameState.pEmployees[0]), a hired employee, or the
/// level boss who visits. It walks between the office map nodes, runs the task the player gives it
/// (research, sell, advertise, study, motivate) on its StatusBox, shows the report marker when the
/// task is done and applies the result when clicked. Energy runs from 0 to 100: every report costs
/// some, motivation by a co-worker gives some back, and a hired employee at 0 leaves the office for
/// a while. Effects bought as opportunities last a number of clock ticks.
///
/// What the scene must provide for each employee object (GameState.pEmployeeTypes[type], inactive
/// at start, on layer "Window 1"):
///  - this component, with pType = its index in pEmployeeTypes and pGender "m" or "f";
///  - pEmployee: a child with a tk2dAnimatedSprite, the body. Clips played: "walk", "idle"
///    (standing), "sit", "sitIdle", "workLoop" (seated at a task), "talkLoop" (motivating, a
///    visiting boss) and "fired" (a boss being fired);
///  - pExclamationPoint: an inactive child with an Exclamation component; its local position in
///    the scene is where the report marker bounces from;
///  - a JMouse (pCallbackObject = this object, pWindow 1) and its collider on this object: the
///    click reaches JOnClick, which selects the employee;
///  - a JObject (pWindow 1) on this object, so walking pauses while a window is open; a Walker
///    (added at Init when missing).
/// Its StatusBox is GameState.pStatusBox[type], whose progress JTimer (pActiveWindow 1) calls
/// StatusBox.ActionComplete.
/// Every office JMap has the nodes "door", and for each desk N (desk 0 is the player boss's)
/// "desk<N>" (the seat, where a seated employee is placed), "desk<N>Up" (beside the seat, where
/// walks to the desk end) and "desk<N>Talk" (where a visitor stands), all joined into one
/// network ("desk<N>" joined to "desk<N>Up"); node locations are world positions.
/// Office.pDeskDirection[N] ("left" or "right", optional) is the way a seated employee faces.
/// The "dialogue" table has a row "introduce" whose "dialogue" cell is a new hire's line, (NAME)
/// standing for the hire's name.
/// </summary>
[System.Serializable]
public class Employee : MonoBehaviour
{
	//Identity
	public int pID;
	public int pType;
	public string pName;
	public string pGender = "m";
	public bool pIsNew;
	public bool pIsBoss;

	//Stats
	public int pResearch;
	public int pSell;
	public int pAdvertise;
	public int pMotivate;
	public int pSalary;
	public float pEnergy = 100;

	//Place: pStatus is "none", "walking", "standing", "sitting", "working", "talking" or "left"
	public int pDesk;
	public string pStatus = "none";
	/// <summary>
	/// The map node the employee stands on; empty while walking.
	/// </summary>
	public string pCurrentNode = "";
	public JMap pCompMap;
	public bool pIsClickable;

	//Task: pTask is "none", "research", "sell", "advertise", "study", "motivate" or "bossFired"
	public string pTask = "none";
	public bool pTaskComplete;
	public string pOpportunityEarned = "none";
	public string pProductIncrease;
	/// <summary>
	/// Set while a co-worker is on the way to motivate this one: it stays at its desk and may not
	/// go off to motivate anyone itself.
	/// </summary>
	public bool pMotivateFreeze;

	//Effect from an opportunity, counted down in clock ticks; "none" when there is none (SetEffect
	//turns an empty one into "none")
	public string pEffect = "none";
	public string pEffectVar = "0";
	public int pEffectCounter;
	/// <summary>
	/// Clock ticks until an employee who left the office comes back.
	/// </summary>
	public int pLeaveCounter;

	//Scene
	public GameObject pEmployee;
	public GameObject pExclamationPoint;

	private GameObject pStatusBox;
	private string pTaskVar = "";
	private int pAdvertiseType;
	private GameObject pMotivateTarget;
	// The node under the employee, or the one it left while walking.
	private string pLastNode = "";
	private string pWalkTarget = "";
	private float pLastClockTime;
	private bool pExclamationPlaced;
	private Vector3 pExclamationStart;
	private GameState pCompGameState;
	private HUD pCompHUD;
	private StatusBox pCompStatusBox;
	private Walker pCompWalker;
	private tk2dAnimatedSprite pCompSprite;

	//Tuning
	private int pStudyGain = 5;
	private float pTaskEnergy = 10;
	private int pSalaryPerPoint = 25;

	public virtual void Init()
	{
		pCompGameState = (GameState) GameObject.Find("GameState").GetComponent(typeof(GameState));
		pCompHUD = (HUD) pCompGameState.pHUD.GetComponent(typeof(HUD));
		pCompMap = (JMap) pCompGameState.pOffice.GetComponent(typeof(JMap));
		pCompWalker = (Walker) GetComponent(typeof(Walker));
		if (pCompWalker == null)
			pCompWalker = (Walker) gameObject.AddComponent(typeof(Walker));
		pStatusBox = pCompGameState.pStatusBox[pType];
		pCompStatusBox = (StatusBox) pStatusBox.GetComponent(typeof(StatusBox));
		pCompStatusBox.SetEmployee(gameObject);
		pCompSprite = (tk2dAnimatedSprite) pEmployee.GetComponent(typeof(tk2dAnimatedSprite));
		pEmployee.SetActive(true);

		if (!pExclamationPlaced) {
			pExclamationStart = pExclamationPoint.transform.localPosition;
			pExclamationPlaced = true;
		}
		HideExclamation();

		pTask = "none";
		pTaskVar = "";
		pTaskComplete = false;
		pOpportunityEarned = "none";
		pMotivateTarget = null;
		pMotivateFreeze = false;
		pLastClockTime = pCompHUD.pTime;

		if (pIsNew) {
			// A newcomer starts at the door: a hire walks in at once, a boss waits for its entrance.
			// Bosses have their energy set before Init.
			if (!pIsBoss) {
				pEnergy = 100;
				pEffect = "none";
				pEffectVar = "0";
				pEffectCounter = 0;
				pLeaveCounter = 0;
			}
			pStatus = "standing";
			pIsClickable = false;
			SetPosition("door");
			Idle(true);
			if (!pIsBoss)
				StartCoroutine(EnterOffice());
		}
		else {
			// A loaded employee is already at its desk.
			pStatus = "sitting";
			StartCoroutine(Sit());
		}
	}

	public virtual void Update()
	{
		if (pCompGameState == null)
			return;
		// HUD.UpdateClock moves the clock on by one tick at a time, and only while the game runs.
		float clock = pCompHUD.pTime;
		if (clock != pLastClockTime) {
			pLastClockTime = clock;
			ClockTick();
		}
	}

	private void ClockTick()
	{
		if (pEffect != "none" && pEffectCounter > 0) {
			pEffectCounter--;
			if (pEffectCounter == 0)
				StartCoroutine(RemoveEffect(true));
		}
		if (pStatus == "left") {
			pLeaveCounter--;
			if (pLeaveCounter <= 0) {
				pLeaveCounter = 0;
				StartCoroutine(ComeBack());
			}
		}
	}

	//PLACES

	public virtual void SetPosition(string node)
	{
		Hashtable mapNode = (Hashtable) pCompMap.GetNode(node);
		if (mapNode == null) {
			print("no map node " + node);
			return;
		}
		if (pCompWalker != null)
			pCompWalker.Stop();
		transform.position = (Vector3) mapNode["loc"];
		pCurrentNode = node;
		pLastNode = node;
		if (pStatus == "walking")
			pStatus = "standing";
	}

	private void Walk(string toNode)
	{
		// Mid-way there is no node under the employee, so the walk starts from the one it left.
		pCurrentNode = "";
		pWalkTarget = toNode;
		pStatus = "walking";
		Play("walk");
		pCompWalker.pCompMap = pCompMap;
		pCompWalker.WalkTo(pLastNode, toNode);
	}

	/// <summary>
	/// Sent by the Walker on arrival.
	/// </summary>
	public virtual void WalkComplete()
	{
		pCurrentNode = pWalkTarget;
		pLastNode = pWalkTarget;
		pStatus = "standing";
		Idle(true);
	}

	public virtual IEnumerator Sit()
	{
		if (pStatus == "left")
			yield break;
		SetPosition("desk" + pDesk);
		pStatus = IsWorking() ? "working" : "sitting";
		pIsClickable = true;
		FaceDesk();
		Play("sit");
		yield return new WaitForSeconds(0.5f);
		if (pStatus == "working")
			Play("workLoop");
		else if (pStatus == "sitting")
			Idle(false);
	}

	public virtual void Idle(bool standing)
	{
		if (standing)
			Play("idle");
		else
			Play("sitIdle");
	}

	/// <summary>
	/// 1 when seated at its own desk, 0 otherwise.
	/// </summary>
	public virtual int AtDesk()
	{
		if ((pStatus == "sitting" || pStatus == "working") && pCurrentNode == "desk" + pDesk)
			return 1;
		return 0;
	}

	/// <summary>
	/// The ID of the co-worker this one is motivating (or has a report about), -1 if none.
	/// </summary>
	public virtual int IsMotivating()
	{
		if (pTask == "motivate" && pMotivateTarget != null)
			return ((Employee) pMotivateTarget.GetComponent(typeof(Employee))).pID;
		return -1;
	}

	private IEnumerator EnterOffice()
	{
		pIsClickable = false;
		SetPosition("door");
		Walk("desk" + pDesk + "Up");
		while (pStatus == "walking")
			yield return null;
		pIsNew = false;
		StartCoroutine(Sit());
	}

	/// <summary>
	/// Walks back to its desk and sits; with report, a motivator whose talk is over reports there.
	/// </summary>
	private IEnumerator GoHome(bool report)
	{
		Walk("desk" + pDesk + "Up");
		while (pStatus == "walking")
			yield return null;
		StartCoroutine(Sit());
		if (report && pTask == "motivate")
			ShowReport();
	}

	private void FaceDesk()
	{
		Office office = (Office) pCompGameState.pOffice.GetComponent(typeof(Office));
		if (office.pDeskDirection == null || pDesk >= office.pDeskDirection.Length)
			return;
		Vector3 scale = pEmployee.transform.localScale;
		// Facing left is the sprite mirrored.
		if ((office.pDeskDirection[pDesk] == "left") != (scale.x < 0))
			scale.x = -scale.x;
		pEmployee.transform.localScale = scale;
	}

	private void Play(string clip)
	{
		if (pCompSprite != null)
			pCompSprite.Play(clip);
	}

	//TASKS

	public virtual void Research(string type)
	{
		// GameState reserves the opportunity this research will find right after this call.
		pOpportunityEarned = "none";
		StartTask("research", type);
	}

	public virtual void Study(string stat)
	{
		StartTask("study", stat);
	}

	public virtual void Sell(string productID)
	{
		StartTask("sell", productID);
	}

	/// <summary>
	/// Advertises pProductIncrease, which GameState sets first, with the advert of the given type.
	/// </summary>
	public virtual void Advertise(int type)
	{
		pAdvertiseType = type;
		StartTask("advertise", pProductIncrease);
	}

	/// <summary>
	/// Walks to the co-worker's desk and talks there for the length of a task, then walks back and
	/// reports; the report gives the co-worker energy.
	/// </summary>
	public virtual void StartMotivate(GameObject employee)
	{
		Employee target = (Employee) employee.GetComponent(typeof(Employee));
		pTask = "motivate";
		pTaskVar = target.pName;
		pTaskComplete = false;
		pMotivateTarget = employee;
		target.pMotivateFreeze = true;
		pCompGameState.pMotivatedEmployees.Add(target.pID);
		HideExclamation();
		StartCoroutine(GoMotivate(target));
	}

	private IEnumerator GoMotivate(Employee target)
	{
		Walk("desk" + target.pDesk + "Talk");
		while (pStatus == "walking")
			yield return null;
		// Cancelled on the way.
		if (pTask != "motivate") {
			StartCoroutine(GoHome(false));
			yield break;
		}
		pStatus = "talking";
		Play("talkLoop");
		Sounds.Motivate();
		pCompStatusBox.SetAction("motivate", pTaskVar);
	}

	private void StartTask(string task, string taskVar)
	{
		pTask = task;
		pTaskVar = taskVar;
		pTaskComplete = false;
		HideExclamation();
		pStatus = "working";
		Play("workLoop");
		pCompStatusBox.SetAction(task, taskVar);
	}

	/// <summary>
	/// True from the player's giving a task (research, sell, advertise, study, motivate) until its
	/// report is given or it is cancelled.
	/// </summary>
	private bool HasTask()
	{
		return pTask == "research" || pTask == "sell" || pTask == "advertise" || pTask == "study" || pTask == "motivate";
	}

	/// <summary>
	/// A task is under way until its report is ready.
	/// </summary>
	public virtual bool IsBusy()
	{
		return HasTask() && !pTaskComplete;
	}

	/// <summary>
	/// Busy at its desk: a task other than motivate under way.
	/// </summary>
	private bool IsWorking()
	{
		return IsBusy() && pTask != "motivate";
	}

	/// <summary>
	/// Called by the StatusBox when the task's time is up.
	/// </summary>
	public virtual void ActionComplete()
	{
		if (pTask == "motivate") {
			if (pStatus == "talking")
				StartCoroutine(GoHome(true));
			return;
		}
		if (!IsWorking())
			return;
		pStatus = "sitting";
		Idle(false);
		ShowReport();
	}

	private void ShowReport()
	{
		pTaskComplete = true;
		pExclamationPoint.SetActive(true);
		iTween.Stop(pExclamationPoint);
		Exclamation compExclamation = (Exclamation) pExclamationPoint.GetComponent(typeof(Exclamation));
		compExclamation.Point(pExclamationStart);
		compExclamation.Show();
	}

	private void HideExclamation()
	{
		if (!pExclamationPoint.activeSelf)
			return;
		iTween.Stop(pExclamationPoint);
		((Exclamation) pExclamationPoint.GetComponent(typeof(Exclamation))).Hide();
	}

	/// <summary>
	/// Applies the result of the finished task; GameState calls it when the employee is clicked
	/// with its marker showing.
	/// </summary>
	public virtual void GiveReport()
	{
		if (!pTaskComplete)
			return;
		pTaskComplete = false;
		HideExclamation();
		string task = pTask;
		string taskVar = pTaskVar;
		pTask = "none";
		pTaskVar = "";

		switch (task) {
		case "research":
			// The reservation is given up so that GetOpportunity hands it over and takes it out of
			// the pool.
			string opportunity = "none";
			if (pOpportunityEarned != "none") {
				pOpportunityEarned = "none";
				opportunity = pCompGameState.GetOpportunity(taskVar, pResearch, true);
			}
			// Opened to announce it, the opportunity window adds it to the player's opportunities.
			if (opportunity != "none")
				((Opportunity) pCompGameState.pOpportunity.GetComponent(typeof(Opportunity))).Open(opportunity, false);
			break;
		case "sell":
			pCompGameState.StopSelling(taskVar);
			if (pCompGameState.pProducts[taskVar] != null) {
				int low = pCompGameState.GetSellLow(taskVar, gameObject);
				int high = pCompGameState.GetSellHigh(taskVar, gameObject);
				pCompGameState.CompleteSell(Random.Range(low, high + 1));
			}
			break;
		case "advertise":
			pCompGameState.StopAdvertising(taskVar);
			if (pCompGameState.pProducts[taskVar] != null) {
				// Type 0 with advertise 50 raises popularity by 0.1, type 5 with advertise 99 by 0.89.
				float increase = (0.1f + 0.1f * pAdvertiseType) * (0.5f + pAdvertise * 0.01f) * Boost("advertiseBoost");
				pCompGameState.CompleteAdvertise(pAdvertiseType.ToString(), taskVar, increase);
			}
			break;
		case "study":
			RaiseStats(taskVar, (int) (pStudyGain * Boost("studyBoost")));
			break;
		case "motivate":
			if (pMotivateTarget != null) {
				Employee target = (Employee) pMotivateTarget.GetComponent(typeof(Employee));
				float before = target.pEnergy;
				target.AdjustEnergy(10 + pMotivate);
				int increase = (int) (target.pEnergy - before);
				Sounds.MoraleBoost();
				StatusBox targetBox = (StatusBox) target.pStatusBox.GetComponent(typeof(StatusBox));
				if (targetBox.gameObject.activeInHierarchy)
					targetBox.StartCoroutine(targetBox.AnimateStat("energy", (int) target.pEnergy, increase));
			}
			ReleaseMotivateTarget();
			break;
		}
		if (pStatus == "sitting")
			Idle(false);
		AdjustEnergy(-pTaskEnergy / Boost("motivationBoost"));
	}

	/// <summary>
	/// Stops the task under way, or drops the report of a finished one. The message box of
	/// GameState.CancelTask sends it to the active employee.
	/// </summary>
	public virtual void CancelTask()
	{
		if (!HasTask())
			return;
		string task = pTask;
		pCompStatusBox.CancelTask();
		HideExclamation();
		switch (task) {
		case "research":
			pOpportunityEarned = "none";
			break;
		case "sell":
			pCompGameState.StopSelling(pTaskVar);
			break;
		case "advertise":
			pCompGameState.StopAdvertising(pTaskVar);
			break;
		case "motivate":
			ReleaseMotivateTarget();
			break;
		}
		pTask = "none";
		pTaskVar = "";
		pTaskComplete = false;
		if (pStatus == "working")
			pStatus = "sitting";
		if (pStatus == "sitting")
			Idle(false);
		// A motivator talking at the co-worker's desk goes back; one still walking turns back when
		// it gets there.
		else if (pStatus == "talking")
			StartCoroutine(GoHome(false));
	}

	/// <summary>
	/// Cancels a sell or advertise task of a product that is dropped.
	/// </summary>
	public virtual void CancelProductTask(string productID)
	{
		if ((pTask == "sell" || pTask == "advertise") && pTaskVar == productID)
			CancelTask();
	}

	private void ReleaseMotivateTarget()
	{
		if (pMotivateTarget == null)
			return;
		Employee target = (Employee) pMotivateTarget.GetComponent(typeof(Employee));
		target.pMotivateFreeze = false;
		Array motivated = pCompGameState.pMotivatedEmployees;
		for (int i = 0; i < motivated.length; i++) {
			if (System.Object.Equals(motivated[i], target.pID)) {
				motivated.RemoveAt(i);
				break;
			}
		}
		pMotivateTarget = null;
	}

	//STATS

	/// <summary>
	/// Raises "research", "sell", "advertise", "motivate" or "all" of them, capped at 99, and
	/// shows each rise over the status box.
	/// </summary>
	private void RaiseStats(string stat, int amount)
	{
		Array types = new Array();
		Array rises = new Array();
		if (stat == "research" || stat == "all")
			RaiseStat(ref pResearch, "research", amount, types, rises);
		if (stat == "sell" || stat == "all")
			RaiseStat(ref pSell, "sell", amount, types, rises);
		if (stat == "advertise" || stat == "all")
			RaiseStat(ref pAdvertise, "advertise", amount, types, rises);
		if (stat == "motivate" || stat == "all")
			RaiseStat(ref pMotivate, "motivate", amount, types, rises);
		SetSalary();
		pCompGameState.UpdateSalaries();
		if (gameObject.activeInHierarchy && pCompStatusBox.gameObject.activeInHierarchy)
			StartCoroutine(AnimateStats(types, rises));
	}

	private void RaiseStat(ref int value, string type, int amount, Array types, Array rises)
	{
		int before = value;
		value = Mathf.Min(99, value + amount);
		types.Add(type);
		rises.Add(value - before);
	}

	private IEnumerator AnimateStats(Array types, Array rises)
	{
		for (int i = 0; i < types.length; i++) {
			string type = (string) types[i];
			int stat = type == "research" ? pResearch : type == "sell" ? pSell : type == "advertise" ? pAdvertise : pMotivate;
			yield return pCompStatusBox.StartCoroutine(pCompStatusBox.AnimateStat(type, stat, (int) rises[i]));
		}
	}

	/// <summary>
	/// The salary follows the stats: 25 a month for each point.
	/// </summary>
	public virtual void SetSalary()
	{
		pSalary = (pResearch + pSell + pAdvertise + pMotivate) * pSalaryPerPoint;
	}

	public virtual void AdjustEnergy(float amount)
	{
		pEnergy = Mathf.Clamp(pEnergy + amount, 0, 100);
		// The player boss (index 0) and the bosses never leave.
		if (pEnergy <= 0 && pID != 0 && !pIsBoss && pStatus != "left" && gameObject.activeInHierarchy)
			Left();
	}

	/// <summary>
	/// The employee leaves the office until pLeaveCounter clock ticks have passed. Called with the
	/// counter already set (a loaded game), the employee is simply gone; otherwise the counter is
	/// set to a third of a month and the employee walks out.
	/// </summary>
	public virtual void Left()
	{
		bool walkOut = pLeaveCounter <= 0;
		if (walkOut)
			pLeaveCounter = (int) (pCompHUD.pClockTicks / 3);
		CancelTask();
		// Whoever is on the way to motivate this one turns back.
		pCompGameState.RemoveMotivate(pID);
		pMotivateFreeze = false;
		pIsClickable = false;
		if (GameState.pActiveEmployee == gameObject)
			((EmployeeCard) pCompGameState.pEmployeeCard.GetComponent(typeof(EmployeeCard))).Close();
		StopAllCoroutines();
		if (walkOut)
			StartCoroutine(WalkOut(false));
		else
			Gone();
	}

	/// <summary>
	/// Walks to the door, then is gone for a while (Gone) or for good (Finish).
	/// </summary>
	private IEnumerator WalkOut(bool forGood)
	{
		Walk("door");
		while (pStatus == "walking")
			yield return null;
		if (forGood)
			Finish();
		else
			Gone();
	}

	private void Gone()
	{
		SetPosition("door");
		pCompStatusBox.HideMe();
		HideExclamation();
		pEmployee.SetActive(false);
		pStatus = "left";
	}

	private IEnumerator ComeBack()
	{
		pEnergy = 100;
		pEmployee.SetActive(true);
		pStatus = "standing";
		yield return StartCoroutine(EnterOffice());
	}

	//EFFECTS

	public virtual void SetEffect(string effect, string effectVar, int effectCounter)
	{
		if (effect == null || effect == string.Empty)
			effect = "none";
		pEffect = effect;
		pEffectVar = effectVar;
		pEffectCounter = effectCounter;
	}

	/// <summary>
	/// The "...Increase" effects: adds effectVar to the stat the effect names (all four for any
	/// other), capped at 99, and holds the effect for effectCounter clock ticks. Every caller passes
	/// stat -1, so it is not read.
	/// </summary>
	public virtual IEnumerator SetEffect(string effect, string effectVar, int stat, int effectCounter)
	{
		string statName = "all";
		if (effect == "researchIncrease")
			statName = "research";
		else if (effect == "sellIncrease")
			statName = "sell";
		else if (effect == "advertiseIncrease")
			statName = "advertise";
		else if (effect == "motivationIncrease")
			statName = "motivate";
		// Done at once: the opportunity window that starts this closes soon after.
		SetEffect(effect, effectVar, effectCounter);
		RaiseStats(statName, UnityBuiltins.parseInt(effectVar));
		yield break;
	}

	/// <summary>
	/// Clears the effect at once; one that ran out (expired) refreshes the card showing it.
	/// </summary>
	public virtual IEnumerator RemoveEffect(bool expired)
	{
		pEffect = "none";
		pEffectVar = "0";
		pEffectCounter = 0;
		if (expired && GameState.pActiveEmployeeID == pID && pCompGameState.pEmployeeCard.activeSelf)
			((EmployeeCard) pCompGameState.pEmployeeCard.GetComponent(typeof(EmployeeCard))).UpdateCard();
		yield break;
	}

	/// <summary>
	/// The multiplier of a boost effect (or of "allBoost"), 1 without it.
	/// </summary>
	private float Boost(string effect)
	{
		if (pEffect == effect || pEffect == "allBoost") {
			float value = UnityBuiltins.parseFloat(pEffectVar);
			if (value > 0)
				return value;
		}
		return 1;
	}

	//ENTRANCES AND EXITS

	/// <summary>
	/// The player's character walks in to desk 0.
	/// </summary>
	public virtual void PlayerBossEnter()
	{
		pDesk = 0;
		StartCoroutine(EnterOffice());
	}

	/// <summary>
	/// The level boss walks in to the player's desk, looks things over and leaves.
	/// </summary>
	public virtual void StartBossEnter()
	{
		pTask = "none";
		pIsClickable = false;
		StartCoroutine(BossVisit(false));
	}

	/// <summary>
	/// A boss is fired: pTask is "bossFired" until it is over. One who comes in through the door
	/// walks to the player's desk, takes the news and walks out; one already in the office takes
	/// the news where it is.
	/// </summary>
	public virtual void StartBossFired()
	{
		pTask = "bossFired";
		pIsClickable = false;
		// The clip played for the news holds: a delayed Idle from Sit must not replace it.
		StopAllCoroutines();
		StartCoroutine(BossVisit(true));
	}

	private IEnumerator BossVisit(bool fired)
	{
		bool cameIn = pCurrentNode == "door";
		if (cameIn) {
			Walk("desk0Talk");
			while (pStatus == "walking")
				yield return null;
		}
		Play(fired ? "fired" : "talkLoop");
		yield return new WaitForSeconds(2);
		// The one fired in the office stays where it is for whoever called it.
		if (fired && !cameIn) {
			pTask = "none";
			yield break;
		}
		Walk("door");
		while (pStatus == "walking")
			yield return null;
		pTask = "none";
		Finish();
	}

	/// <summary>
	/// The new hire, named, says its line once at its desk.
	/// </summary>
	public virtual void StartIntroduce()
	{
		StartCoroutine(Introduce());
	}

	private IEnumerator Introduce()
	{
		while (pStatus == "walking" || pIsNew)
			yield return null;
		string line = RenlaTia.GetData("dialogue", "introduce", "dialogue");
		if (line == null)
			yield break;
		((EmployeeCard) pCompGameState.pEmployeeCard.GetComponent(typeof(EmployeeCard))).Close();
		DialogueBox compDialogue = (DialogueBox) pCompGameState.pDialogue.GetComponent(typeof(DialogueBox));
		compDialogue.AddDialogue(new Hashtable {
			{ "dialogue", line.Replace("(NAME)", pName) },
			{ "result", "none" },
			{ "face", pType },
			{ "name", pName }
		});
		compDialogue.Open();
	}

	/// <summary>
	/// A fired employee walks out and is gone.
	/// </summary>
	public virtual void StartFire()
	{
		CancelTask();
		StopAllCoroutines();
		pIsClickable = false;
		pMotivateFreeze = false;
		HideExclamation();
		pCompStatusBox.HideMe();
		if (pStatus == "left")
			Finish();
		else
			StartCoroutine(WalkOut(true));
	}

	private void Finish()
	{
		pStatus = "none";
		pCompWalker.Stop();
		pStatusBox.SetActive(false);
		gameObject.SetActive(false);
	}

	//INPUT

	/// <summary>
	/// Sent by the employee's JMouse when it is clicked.
	/// </summary>
	public virtual void JOnClick()
	{
		if (!pIsClickable || pCompGameState == null)
			return;
		pCompGameState.SelectEmployee(pID);
	}
}
