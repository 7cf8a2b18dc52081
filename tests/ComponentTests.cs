using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Array = UnityScript.Lang.Array;

// C1-C5 and C8: the small components, joined to GameObjects as a scene joins them.
public class ComponentTests
{
	// Receives every message the components send.
	public class Probe : MonoBehaviour
	{
		/// <summary>
		/// Entries are appended in the order they arrive, so comparing the whole list checks both
		/// which callbacks came and in what order.
		/// </summary>
		public List<string> log = new List<string>();
		public void Ring() { log.Add("Ring"); }
		public void Done() { log.Add("Done"); }
		/// <summary>
		/// The parameterised receivers log the argument the sender passed, so "Pressed buy" shows
		/// that pParams reached the callback.
		/// </summary>
		public void Pressed(string p) { log.Add("Pressed " + p); }
		public void Chose(int v) { log.Add("Chose " + v); }
		public void JOnClick() { log.Add("click"); }
		public void JMouseEnter() { log.Add("enter"); }
		public void JMouseExit() { log.Add("exit"); }
	}

	// A scene object: built inactive so its fields are set before Awake, as a loaded scene does.
	static GameObject Inactive(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Adds the items one by one rather than using the params constructor, which unrolls a single
	/// enumerable argument: Arr(someArray) keeps someArray as one element.
	/// </summary>
	static Array Arr(params object[] items)
	{
		Array a = new Array();
		foreach (object o in items) a.Add(o);
		return a;
	}

	/// <summary>
	/// Adds a fresh Probe to the object and returns its log, which the test reads after messages
	/// have been sent to that object.
	/// </summary>
	static List<string> ProbeOn(GameObject go) { return go.AddComponent<Probe>().log; }

	static readonly string[] NodeNames = { "door", "a", "b", "c", "desk1Up", "far", "island" };
	static readonly Vector3[] NodeLocs = {
		new Vector3(0, 0, 0), new Vector3(50, 10, 0), new Vector3(100, 0, 0), new Vector3(150, 10, 0),
		new Vector3(200, 0, 0), new Vector3(100, 150, 0), new Vector3(500, 500, 0) };

	// Short way door-a-b-c-desk1Up (4 hops, ~204), long way door-far-desk1Up (2 hops, ~360),
	// island unconnected.
	static JMap OfficeMap()
	{
		GameObject go = Inactive("Office");
		JMap map = go.AddComponent<JMap>();
		// NodeNames[i] sits at NodeLocs[i]; pNeighbors1[k] and pNeighbors2[k] name the ends of the
		// k-th connection, giving door-a, a-b, b-c, c-desk1Up, door-far and far-desk1Up.
		map.pNodeCount = NodeNames.Length;
		map.pNodeNames = NodeNames.ToList();
		map.pNodes = NodeLocs.ToList();
		map.pConnectionCount = 6;
		map.pNeighbors1 = new List<string> { "door", "a", "b", "c", "door", "far" };
		map.pNeighbors2 = new List<string> { "a", "b", "c", "desk1Up", "far", "desk1Up" };
		// One frame after activation lets the component start on the fields set above before any
		// search is made.
		go.SetActive(true);
		Engine.Frame();
		return map;
	}

	/// <summary>
	/// Reads the "name" key of each node in a path; every node must be a Hashtable, or the cast
	/// throws.
	/// </summary>
	static string[] Names(object path) { return ((IEnumerable)path).Cast<Hashtable>().Select(n => (string)n["name"]).ToArray(); }

	/// <summary>
	/// t is p's projection onto ab, clamped to 0-1, so a point beyond either end is measured to
	/// that end: p=(15,3,0), a=origin, b=(10,0,0) gives t=1.5, clamped to 1, and a distance of
	/// about 5.83.
	/// </summary>
	static float DistToSegment(Vector3 p, Vector3 a, Vector3 b)
	{
		Vector3 ab = b - a;
		float t = Mathf.Clamp01(Vector3.Dot(p - a, ab) / Vector3.Dot(ab, ab));
		return Vector3.Distance(p, a + ab * t);
	}

	[Fact]
	public void C1_JMap_FindsShortestPathAndSmoothsIt()
	{
		Engine.Reset();
		JMap map = OfficeMap();
		// The path leaves out the start node and takes the four-hop route, so the search weighs
		// distance, not the number of hops.
		Array path = (Array)map.FindPath("door", "desk1Up");
		Assert.Equal(new[] { "a", "b", "c", "desk1Up" }, Names(path));

		// The assertions check only four things. The smoothed points must start at a and end at
		// desk1Up, not door. There must be more than ten of them, neighbours must lie more than 2
		// apart, and each inner point must stay within 15 of the a-b-c-desk1Up polyline.
		Vector3[] smooth = map.GetSmoothPath(path, 0);
		Vector3[] corners = { NodeLocs[1], NodeLocs[2], NodeLocs[3], NodeLocs[4] };
		Assert.Equal(NodeLocs[1], smooth[0]);
		Assert.Equal(NodeLocs[4], smooth[smooth.Length - 1]);
		Assert.True(smooth.Length > 10, "smoothing adds points between the nodes");
		for (int i = 1; i < smooth.Length - 1; i++)
		{
			Assert.True(Vector3.Distance(smooth[i - 1], smooth[i]) > 2, "points closer than 2 are dropped");
			// k runs over the three segments a-b, b-c and c-desk1Up; the smallest distance to any
			// of them is how far the point strays from the route.
			float off = Enumerable.Range(0, 3).Min(k => DistToSegment(smooth[i], corners[k], corners[k + 1]));
			Assert.True(off < 15, "point " + smooth[i] + " strays from the path");
		}
	}

	[Fact]
	public void C1_JMap_NoRouteSameNodeAndRepeatedSearches()
	{
		Engine.Reset();
		JMap map = OfficeMap();
		// An unreachable goal and a search from a node to itself both give an empty path, not
		// null.
		Assert.Empty((IEnumerable)map.FindPath("door", "island"));
		Assert.Empty((IEnumerable)map.FindPath("b", "b"));
		// A search and a rebuild come before the reverse search, so neither the state one search
		// leaves nor UpdateMap may change the next answer: the short route, reversed.
		map.FindPath("door", "desk1Up");
		map.UpdateMap(); // GameState rebuilds the map again after the scene's Start
		Assert.Equal(new[] { "c", "b", "a", "door" }, Names(map.FindPath("desk1Up", "door")));
		// A direct connection gives a one-node path that holds only the goal.
		Assert.Equal(new[] { "desk1Up" }, Names(map.FindPath("far", "desk1Up")));
	}

	/// <summary>
	/// Builds a timer the way a scene would; the callback is always Ring, so a Probe on the target
	/// logs each firing. total is how long the timer must run, and window is its window number.
	/// </summary>
	static JTimer SceneTimer(GameObject target, float total, int window, bool loop)
	{
		GameObject go = Inactive("Timer");
		JTimer t = go.AddComponent<JTimer>();
		t.pTotalTime = total;
		t.pActiveWindow = window;
		t.pCallbackFunction = "Ring";
		t.pCallbackObject = target;
		t.pLoop = loop;
		go.SetActive(true);
		return t;
	}

	[Fact]
	public void C2_JTimer_FiresOnceAndWaitsWhileAnotherWindowIsActive()
	{
		Engine.Reset();
		JVars.pActiveWindow = 2;
		GameObject target = new GameObject("Target");
		List<string> log = ProbeOn(target);
		SceneTimer(target, 1f, 2, false);
		Engine.Wait(0.5f);
		JVars.pActiveWindow = 1;
		Engine.Wait(2f);
		Assert.Empty(log);
		JVars.pActiveWindow = 2;
		// Time counts only while window 2 is active. The 0.5 s before the switch plus this 0.35 s
		// makes 0.85, short of 1, and the next 0.35 s brings it to 1.2, so Ring comes in that
		// wait.
		Engine.Wait(0.35f);
		Assert.Empty(log);
		Engine.Wait(0.35f);
		Assert.Equal(new[] { "Ring" }, log);
		// pLoop is false, so two more seconds bring no second ring.
		Engine.Wait(2f);
		Assert.Single(log);
	}

	[Fact]
	public void C2_JTimer_PauseResumeAndLoopInWindowZero()
	{
		Engine.Reset();
		JVars.pActiveWindow = 2;
		GameObject target = new GameObject("Target");
		List<string> log = ProbeOn(target);
		GameObject looper = new GameObject("Looper");
		List<string> loops = ProbeOn(looper);
		JTimer t = SceneTimer(target, 1f, 2, false);
		JTimer loop = SceneTimer(looper, 0.5f, 0, true);
		Engine.Wait(0.3f);
		t.Pause();
		JVars.pActiveWindow = 3; // window 0 keeps running whatever window is active
		Engine.Wait(2f);
		Assert.Empty(log);
		// The looping 0.5 s timer has run 2.3 s by now, which makes four rings; the range also
		// accepts three.
		Assert.InRange(loops.Count, 3, 4);
		JVars.pActiveWindow = 2;
		Engine.Wait(1f);
		Assert.Empty(log); // still paused by code
		t.Resume();
		// t ran 0.3 s before the pause, so this 0.5 s takes it to 0.8 with no ring, and the next
		// 0.4 s takes it to 1.2, past its 1 s total.
		Engine.Wait(0.5f);
		Assert.Empty(log);
		Engine.Wait(0.4f);
		Assert.Equal(new[] { "Ring" }, log);

		// Window 0 paused by code runs on again after Resume, whatever window is active.
		loop.Pause();
		int rings = loops.Count;
		Engine.Wait(2f);
		Assert.Equal(rings, loops.Count);
		loop.Resume();
		// 1.2 s spans more than two 0.5 s periods, so a resumed loop must ring at least once more.
		Engine.Wait(1.2f);
		Assert.True(loops.Count > rings, "window 0 resumes");
	}

	static JTween Tweener(int window)
	{
		GameObject host = new GameObject("Tweener");
		JTween tw = host.AddComponent<JTween>();
		// Setup is called straight after AddComponent, before any frame runs, with the window
		// number the tests set JVars.pActiveWindow against.
		tw.Setup(window);
		return tw;
	}

	/// <summary>
	/// alpha is the starting opacity; the fade-up test starts at 0.5 to tell a fade that begins
	/// from the sprite's own alpha apart from one that begins at 0 or 1.
	/// </summary>
	static GameObject TweenSprite(float alpha)
	{
		GameObject go = new GameObject("Sprite");
		tk2dSprite s = go.AddComponent<tk2dSprite>();
		s.color = new Color(1, 1, 1, alpha);
		go.AddComponent<JObject>();
		return go;
	}

	static float Alpha(GameObject go) { return go.GetComponent<tk2dSprite>().color.a; }

	[Fact]
	public void C3_JTween_QueuedMovesSwellAndFadeThenOnComplete()
	{
		Engine.Reset();
		JVars.pActiveWindow = 1;
		JTween tw = Tweener(1);
		List<string> log = ProbeOn(tw.gameObject);
		GameObject sprite = TweenSprite(1);
		GameObject part = new GameObject("Part");
		part.AddComponent<tk2dSprite>();
		part.transform.parent = sprite.transform;
		sprite.transform.localPosition = new Vector3(0, 0, 5);

		// The curve bends the straight move; the check at half time only asks that y lies above 10
		// while x is partway to 100.
		tw.AddTween(sprite, new Vector3(100, 0, 5), 1f, new Hashtable { { "curve", new Vector2(50, 100) } });
		Hashtable v2 = new Hashtable { { "swell", 2f }, { "alpha", 0f }, { "onComplete", "Done" }, { "onCompleteObject", tw.gameObject } };
		tw.AddTween(sprite, new Vector3(100.4f, 50.6f, 5), 1f, v2);

		Engine.Wait(0.5f);
		Vector3 p = sprite.transform.position;
		Assert.InRange(p.x, 20, 80);
		Assert.True(p.y > 10, "the first move follows its curve");
		// The second tween waits behind the first on the same sprite: at 0.5 s its swell and fade
		// have not begun, so scale and alpha are still 1.
		Assert.Equal(1f, sprite.transform.localScale.x);
		Assert.Equal(1f, Alpha(sprite));

		Engine.Wait(1.2f); // the second move is under way from where the first ended
		p = sprite.transform.position;
		// x stays near 100 because the first move ended there and the second targets 100.4, while
		// y, scale and alpha are each partway: y from 0 toward 50.6, scale from 1 toward 2, alpha
		// from 1 toward 0.
		Assert.InRange(p.x, 99.9f, 100.5f);
		Assert.InRange(p.y, 10, 40);
		Assert.InRange(sprite.transform.localScale.x, 1.2f, 1.8f);
		Assert.InRange(Alpha(sprite), 0.2f, 0.8f);
		// The child sprite fades with its parent, so the two alphas must match at each check.
		Assert.Equal(Alpha(sprite), Alpha(part));
		Assert.Empty(log);

		Engine.Wait(0.8f);
		// The requested (100.4, 50.6, 5) ends as (100, 51, 5): the assertion expects each
		// coordinate rounded to a whole number.
		Assert.Equal(new Vector3(100, 51, 5), sprite.transform.position);
		Assert.Equal(2f, sprite.transform.localScale.x);
		Assert.Equal(0f, Alpha(sprite));
		Assert.Equal(0f, Alpha(part));
		// Done comes once from the second tween's own onComplete, and a further second adds
		// nothing.
		Assert.Equal(new[] { "Done" }, log);
		Engine.Wait(1f);
		Assert.Single(log);
	}

	[Fact]
	public void C3_JTween_WaitsWhileAnotherWindowIsActiveAndStopsWithoutOnComplete()
	{
		Engine.Reset();
		JVars.pActiveWindow = 2;
		JTween tw = Tweener(2);
		List<string> log = ProbeOn(tw.gameObject);
		GameObject sprite = TweenSprite(1);
		// Here onCompleteObject is the JTween component, not a GameObject as in the test above.
		tw.AddTween(sprite, new Vector3(100, 0, 0), 1f, new Hashtable { { "onComplete", "Done" }, { "onCompleteObject", tw } });
		Engine.Wait(0.5f);
		float x = sprite.transform.position.x;
		Assert.InRange(x, 20, 80);
		JVars.pActiveWindow = 1;
		Engine.Wait(1f);
		Assert.InRange(sprite.transform.position.x, x, x + 12); // the switch is seen a frame or two late
		JVars.pActiveWindow = 2;
		Engine.Wait(0.3f);
		x = sprite.transform.position.x;
		// About half the 1 s move had run before the switch, so 0.3 s more should land past
		// halfway but short of the target.
		Assert.True(x > 50 && x < 100, "moves on once its window is back: " + x);
		// Stop halts the move where it stands and drops the onComplete: two more seconds move
		// nothing and log nothing.
		tw.Stop();
		Engine.Wait(2f);
		Assert.Equal(x, sprite.transform.position.x);
		Assert.Empty(log);
	}

	[Fact]
	public void C3_JTween_FadeUpFromHalfPassesThroughTheMiddle()
	{
		Engine.Reset();
		JVars.pActiveWindow = 1;
		JTween tw = Tweener(1);
		GameObject sprite = TweenSprite(0.5f);
		// The target is where the sprite already stands, so only the fade changes; a linear fade
		// would be at 0.8 after 0.6 s, and the assertion only asks for a value between the start
		// and the target.
		tw.AddTween(sprite, Vector3.zero, 1f, new Hashtable { { "alpha", 1f } });
		Engine.Wait(0.6f);
		Assert.InRange(Alpha(sprite), 0.55f, 0.95f); // between its start 0.5 and its target 1
	}

	[Fact]
	public void C3_JTween_SetUpMidGameOrForWindowZeroStillMovesOnTime()
	{
		Engine.Reset();
		JVars.pActiveWindow = 1;
		Engine.Wait(3f); // set up by an object made mid-game
		JTween late = Tweener(1);
		GameObject a = TweenSprite(1);
		// Three seconds of game time pass before this tweener is made; the test then checks that
		// its move still reaches x=100 within 1.5 s.
		late.AddTween(a, new Vector3(100, 0, 0), 1f, new Hashtable());
		JTween any = Tweener(0);
		GameObject b = TweenSprite(1);
		any.AddTween(b, new Vector3(100, 0, 0), 1f, new Hashtable());
		// A sprite under an offset parent starts from where it stands.
		GameObject parent = new GameObject("Parent");
		parent.transform.position = new Vector3(50, 0, 0);
		GameObject c = TweenSprite(1);
		c.transform.parent = parent.transform;
		c.transform.localPosition = Vector3.zero;
		Tweener(1).AddTween(c, new Vector3(100, 0, 0), 1f, new Hashtable());
		Engine.Wait(0.5f);
		// The range 60-90 at 0.5 s fits a move from world x 50 toward world x 100, about 75 at
		// half time, and not one toward local x 100, which would put it near 100.
		Assert.InRange(c.transform.position.x, 60, 90);
		Engine.Wait(1f);
		Assert.Equal(100f, a.transform.position.x);
		Assert.Equal(100f, b.transform.position.x);

		// A tween of no length is done at once; window 0 moves again after its queue ran empty.
		late.AddTween(a, new Vector3(0, 0, 0), 0f, new Hashtable());
		any.AddTween(b, new Vector3(200, 0, 0), 1f, new Hashtable());
		Engine.Wait(1.5f);
		Assert.Equal(0f, a.transform.position.x);
		Assert.Equal(200f, b.transform.position.x);
	}

	/// <summary>
	/// Gives null until some clip has played, since the stub's CurrentClip stays null until Play is
	/// called.
	/// </summary>
	static string Clip(GameObject go)
	{
		tk2dSpriteAnimationClip clip = go.GetComponent<tk2dAnimatedSprite>().CurrentClip;
		return clip == null ? null : clip.name;
	}

	[Fact]
	public void C4_JButton_HoverAndClickReachTheCallbackOnlyInItsWindow()
	{
		Engine.Reset();
		JVars.pActiveWindow = 2;
		GameObject target = new GameObject("Target");
		List<string> log = ProbeOn(target);
		GameObject button = Inactive("Buy Button");
		button.layer = LayerMask.NameToLayer("Window 2");
		button.AddComponent<tk2dAnimatedSprite>();
		JButton jb = button.AddComponent<JButton>();
		jb.pActiveWindow = 2;
		jb.pCallbackObject = target;
		jb.pCallbackFunction = "Pressed";
		jb.pParams = "buy";
		button.SetActive(true);
		Engine.Frame();
		Engine.Frame();

		button.SendMessage("OnMouseEnter");
		Assert.Equal("mouseover", Clip(button));
		button.SendMessage("OnMouseExit");
		Assert.Equal("idle", Clip(button));
		// Click must report a hit here; the callback gets pParams as its argument, which Probe
		// logs as "Pressed buy".
		Assert.True(UICamera.Click(button));
		Engine.Frame();
		Assert.Equal(new[] { "Pressed buy" }, log);

		JVars.pActiveWindow = 1;
		button.SendMessage("OnMouseEnter");
		// With window 1 active the button ignores hover: the clip stays idle, as the last exit
		// left it, and the click adds nothing.
		Assert.Equal("idle", Clip(button));
		UICamera.Click(button);
		Engine.Frame();
		Assert.Single(log);
	}

	[Fact]
	public void C4_JMouse_RoutesHoverAndClickByWindow()
	{
		Engine.Reset();
		JVars.pActiveWindow = 2;
		GameObject target = new GameObject("Target");
		List<string> log = ProbeOn(target);
		GameObject go = Inactive("Hot Spot");
		JMouse m = go.AddComponent<JMouse>();
		m.pCallbackObject = target;
		m.pWindow = 2;
		go.SetActive(true);
		Engine.Frame();

		go.SendMessage("OnMouseEnter");
		UICamera.Click(go);
		go.SendMessage("OnMouseExit");
		// Probe logs JMouseEnter, JOnClick and JMouseExit as "enter", "click" and "exit", so this
		// list mirrors the order of the three events.
		Assert.Equal(new[] { "enter", "click", "exit" }, log);
		JVars.pActiveWindow = 1;
		go.SendMessage("OnMouseEnter");
		UICamera.Click(go);
		go.SendMessage("OnMouseExit");
		// The count is still 3 in window 1: none of the three events reached the target.
		Assert.Equal(3, log.Count);
		m.pWindow = 0; // window 0 answers in every window
		UICamera.Click(go);
		Assert.Equal("click", log.Last());
		// Only the click is tried after the switch to window 0, so exactly one entry is added.
		Assert.Equal(4, log.Count);
	}

	[Fact]
	public void C5_Blink_HidesAndShowsEveryRateEvenInAnotherWindow()
	{
		Engine.Reset();
		// Window 3 is active and no window is set on the blinker, so it must blink whatever window
		// is active.
		JVars.pActiveWindow = 3;
		GameObject go = Inactive("Blinker");
		go.transform.localPosition = new Vector3(7, 8, 5);
		go.AddComponent<BlinkBehaviour>().pBlinkRate = 0.5f;
		go.SetActive(true);
		// At 0.3 s it still shows at z 5. By 0.9 s one 0.5 s period has passed and it is hidden by
		// moving z to 1000000, with x and y left alone. By 1.5 s it is shown again.
		Engine.Wait(0.3f);
		Assert.Equal(5f, go.transform.localPosition.z);
		Engine.Wait(0.6f);
		Assert.Equal(1000000f, go.transform.localPosition.z);
		Assert.Equal(7f, go.transform.localPosition.x);
		Engine.Wait(0.6f);
		Assert.Equal(5f, go.transform.localPosition.z);
	}

	[Fact]
	public void C5_Bounce_GoesAwayAndBackUntilStopped()
	{
		Engine.Reset();
		GameObject down = new GameObject("Arrow");
		down.transform.localPosition = new Vector3(0, 50, 0);
		BounceBehaviour bd = down.AddComponent<BounceBehaviour>();
		GameObject up = new GameObject("Arrow Up");
		up.transform.localPosition = new Vector3(0, 50, 0);
		BounceBehaviour bu = up.AddComponent<BounceBehaviour>();
		bu.pBounceDirection = "up";
		Engine.Frame();
		bd.Bounce();
		bu.Bounce();
		float max = 50, min = 50, upMin = 50, upMax = 50;
		for (int i = 0; i < 80; i++) // four legs of 1 s
		{
			Engine.Frame();
			max = Mathf.Max(max, down.transform.localPosition.y);
			min = Mathf.Min(min, down.transform.localPosition.y);
			upMin = Mathf.Min(upMin, up.transform.localPosition.y);
			upMax = Mathf.Max(upMax, up.transform.localPosition.y);
		}
		// With the default direction the arrow rises about 10 from y 50 and comes back, never
		// going below 50.
		Assert.InRange(max, 59.5f, 60.5f);
		Assert.InRange(min, 49.5f, 50f);
		Assert.InRange(upMin, 39.5f, 40.5f); // bouncing "up" drops first, then lands back
		Assert.InRange(upMax, 50f, 50.5f);
		// Stopped in mid-leg it keeps the y it reached: the 51-59 range shows it was caught
		// between the ends, and two more seconds leave it there.
		Engine.Wait(0.5f);
		bd.Stop();
		float y = down.transform.localPosition.y;
		Assert.InRange(y, 51f, 59f);
		Engine.Wait(2f);
		Assert.Equal(y, down.transform.localPosition.y);
	}

	[Fact]
	public void C5_RandomMove_JumpsToWholeSpotsInItsBoxEveryHalfSecond()
	{
		Engine.Reset();
		GameObject go = Inactive("Wanderer");
		go.transform.localPosition = new Vector3(0.5f, 0.5f, 3);
		RandomMove rm = go.AddComponent<RandomMove>();
		rm.pXMin = 10; rm.pXMax = 20; rm.pYMin = -5; rm.pYMax = 5;
		go.SetActive(true);
		// No jump has come by 0.4 s; the start (0.5, 0.5) lies outside the box, so an unchanged
		// position proves nothing moved yet.
		Engine.Wait(0.4f);
		Assert.Equal(new Vector3(0.5f, 0.5f, 3), go.transform.localPosition);
		HashSet<float> xs = new HashSet<float>();
		for (int i = 0; i < 12; i++)
		{
			Engine.Wait(0.5f);
			Vector3 p = go.transform.localPosition;
			Assert.InRange(p.x, 10, 20);
			Assert.InRange(p.y, -5, 5);
			Assert.Equal(3f, p.z);
			// Mathf.Round must leave each coordinate unchanged, so 12 passes and 12.5 would not.
			Assert.Equal(Mathf.Round(p.x), p.x);
			Assert.Equal(Mathf.Round(p.y), p.y);
			xs.Add(p.x);
		}
		// More than two distinct x values over twelve jumps shows it keeps moving; with eleven
		// whole values in 10-20, some repeats are allowed.
		Assert.True(xs.Count > 2, "keeps moving");
	}

	[Fact]
	public void C5_Exclamation_BouncesFromItsPointAndHidesAtNormalSize()
	{
		Engine.Reset();
		GameObject go = new GameObject("Exclamation");
		Exclamation ex = go.AddComponent<Exclamation>();
		ex.Point(new Vector3(5, 20, 0));
		float max = 20, min = 20, last = 20;
		int turns = 0;
		for (int i = 0; i < 90; i++)
		{
			Engine.Frame();
			float y = go.transform.localPosition.y;
			max = Mathf.Max(max, y);
			min = Mathf.Min(min, y);
			// turns counts frames after the sixtieth in which y changed at all, so any late change
			// proves the bounce has not stopped.
			if (i > 60 && y != last) turns++;
			last = y;
		}
		// It bounces up to 10 above the point's y of 20 and never below it, while x stays at the
		// point's 5.
		Assert.InRange(max, 29.5f, 30.5f);
		Assert.InRange(min, 19.5f, 20f);
		Assert.True(turns > 0, "still bouncing after several cycles");
		Assert.Equal(5f, go.transform.localPosition.x);

		ex.Show();
		Engine.Wait(0.3f);
		// Hide, called while Show is still under way, must both deactivate the object and put its
		// scale back to one.
		ex.Hide();
		Assert.Equal(Vector3.one, go.transform.localScale);
		Assert.False(go.activeSelf);
	}

	[Fact]
	public void C5_Caret_FollowsTheEndOfTheCenteredLabel()
	{
		Engine.Reset();
		GameObject labelGo = new GameObject("Name Label");
		UILabel label = labelGo.AddComponent<UILabel>();
		label.text = "ab";
		labelGo.transform.localScale = new Vector3(40, 40, 1);
		GameObject go = Inactive("Caret");
		go.transform.localPosition = new Vector3(0, 9, 2);
		Caret caret = go.AddComponent<Caret>();
		caret.pLabel = labelGo;
		caret.pXOffset = 3;
		go.SetActive(true);
		Engine.Frame();
		float x1 = go.transform.localPosition.x;
		// The caret's x is 1, plus half the label's width (relativeSize.x times the scale of 40),
		// plus pXOffset 3, to three decimals. A relativeSize.x of 1.5 would give 1 + 30 + 3 = 34.
		// y keeps its 9.
		Assert.Equal(1 + label.relativeSize.x * 40 / 2 + 3, x1, 3);
		Assert.Equal(9f, go.transform.localPosition.y);
		label.text = "abcdef";
		Engine.Frame();
		Assert.True(go.transform.localPosition.x > x1, "moves right as the text grows");
	}

	[Fact]
	public void C5_PassClickIntAndJMessageOnClick_RelayTheirNumberOnClick()
	{
		Engine.Reset();
		GameObject target = new GameObject("Menu");
		List<string> log = ProbeOn(target);
		GameObject slot = new GameObject("Slot 3");
		slot.AddComponent<BoxCollider>();
		PassClickInt pass = slot.AddComponent<PassClickInt>();
		pass.pOnCompleteTarget = target;
		pass.pOnComplete = "Chose";
		pass.pValue = 3;
		// The slot's click reaches PassClickInt through a UIButtonMessage that sends "Click" to
		// the slot itself; the card's JMessageOnClick works without one.
		UIButtonMessage wire = slot.AddComponent<UIButtonMessage>();
		wire.target = slot;
		wire.functionName = "Click";
		GameObject card = new GameObject("Card 5");
		card.AddComponent<BoxCollider>();
		JMessageOnClick msg = card.AddComponent<JMessageOnClick>();
		msg.targetObject = target;
		msg.functionName = "Chose";
		msg.param = 5;
		Engine.Frame();

		UICamera.Click(slot);
		UICamera.Click(card);
		Assert.Equal(new[] { "Chose 3", "Chose 5" }, log);
		pass.pOnComplete = "Missing";
		msg.functionName = "Missing";
		UICamera.Click(slot); // a missing receiver is ignored
		UICamera.Click(card);
		Assert.Equal(2, log.Count);
	}

	[Fact]
	public void C5_JLocalize_SetsItsLabelFromTheStringsTableOnStart()
	{
		Engine.Reset();
		JVars.pLanguage = "english";
		// The table is loaded before the label's object is activated and given its first frame.
		RenlaTia.XMLToData("strings", "strings");
		GameObject go = Inactive("Month Label");
		go.AddComponent<UILabel>().text = "?";
		go.AddComponent<JLocalize>().pStringID = "jan";
		go.SetActive(true);
		Engine.Frame();
		// The label must end up holding the looked-up string for "jan", not the "?" placeholder or
		// an empty string.
		string text = go.GetComponent<UILabel>().text;
		Assert.Equal(RenlaTia.GetString("jan"), text);
		Assert.False(string.IsNullOrEmpty(text) || text == "?");
	}

	[Fact]
	public void C5_AddToPanel_AddsOneChildToItsPanel()
	{
		Engine.Reset();
		GameObject panel = new GameObject("Panel");
		GameObject go = Inactive("Adder");
		go.AddComponent<AddToPanel>().pParent = panel;
		go.SetActive(true);
		Engine.Frame();
		// Exactly one child after two frames, so running a second frame does not leave two.
		Engine.Frame();
		Assert.Equal(1, panel.transform.childCount);
	}

	[Fact]
	public void C5_Splash_SurvivesALevelLoad()
	{
		Engine.Reset();
		// The level is registered with a function that builds its content, one object named Fresh,
		// so finding Fresh shows the load ran.
		Application.RegisterLevel("ComponentTestsEmpty", () => new GameObject("Fresh"));
		new GameObject("Splash").AddComponent<Splash>();
		new GameObject("Scenery");
		Engine.Frame();
		Application.LoadLevel("ComponentTestsEmpty");
		Engine.Frame();
		// The load removes the old scene's objects, such as Scenery, but not the object holding
		// Splash.
		Assert.NotNull(GameObject.Find("Splash"));
		Assert.Null(GameObject.Find("Scenery"));
		Assert.NotNull(GameObject.Find("Fresh"));
	}

	[Fact]
	public void C5_JSound_LoopsItsFirstClipOnStart()
	{
		Engine.Reset();
		AudioClip music = new AudioClip();
		GameObject go = Inactive("Music");
		go.AddComponent<JSound>().pSounds = new[] { music, new AudioClip() };
		go.SetActive(true);
		Engine.Frame();
		// The music plays from an object named "One shot audio", found by name, rather than from
		// Music; its clip must be the first of the two, looping at full volume.
		AudioSource src = GameObject.Find("One shot audio").GetComponent<AudioSource>();
		Assert.Same(music, src.clip);
		Assert.True(src.loop);
		Assert.Equal(1f, src.volume);
		Assert.True(src.isPlaying);
	}

	[Fact]
	public void C8_ActivateAllAndDeactivateAll_ReachTheWholeTree()
	{
		Engine.Reset();
		GameObject root = new GameObject("Panel");
		GameObject a = new GameObject("A"), a1 = new GameObject("A1"), b = new GameObject("B");
		a.transform.parent = root.transform;
		a1.transform.parent = a.transform;
		b.transform.parent = root.transform;
		// a1, a and root are each switched off on their own, while b is inactive only through
		// root. ActivateAll must therefore set each object's own flag down to the grandchild.
		a1.SetActive(false);
		a.SetActive(false);
		root.SetActive(false);
		GameObject[] all = { root, a, a1, b };
		RenlaTia.ActivateAll(root);
		Assert.All(all, g => Assert.True(g.activeInHierarchy, g.name));
		RenlaTia.DeactivateAll(root);
		// DeactivateAll must clear activeSelf on every object, not just the root.
		Assert.All(all, g => Assert.False(g.activeSelf, g.name));
		// A second ActivateAll after DeactivateAll must bring the whole tree back, so the pair can
		// be repeated.
		RenlaTia.ActivateAll(root);
		Assert.All(all, g => Assert.True(g.activeInHierarchy, g.name));
	}

	[Fact]
	public void C8_DeepCopyHash_CopiesNestedTablesAndArrays()
	{
		Engine.Reset();
		Hashtable inner = new Hashtable { { "loc", new Vector3(1, 2, 3) }, { "neighbors", Arr("a", "b") }, { "n", 4 }, { "none", null } };
		Hashtable orig = new Hashtable { { "node", inner }, { "name", "door" }, { "f", 1.5f } };
		Hashtable copy = RenlaTia.DeepCopyHash(orig);
		Hashtable cInner = (Hashtable)copy["node"];
		Assert.NotSame(inner, cInner);
		Assert.Equal(new Vector3(1, 2, 3), cInner["loc"]);
		Assert.Equal(new object[] { "a", "b" }, ((IEnumerable)cInner["neighbors"]).Cast<object>());
		Assert.True(cInner.ContainsKey("none"));
		// An Array holding a null between other values must copy with the null kept in its place.
		Hashtable path = RenlaTia.DeepCopyHash(new Hashtable { { "path", Arr(new Vector3(1, 0, 0), null, "b") } });
		Assert.Equal(new object[] { new Vector3(1, 0, 0), null, "b" }, ((IEnumerable)path["path"]).Cast<object>());
		Assert.Equal(4, cInner["n"]);
		Assert.Equal("door", copy["name"]);
		Assert.Equal(1.5f, copy["f"]);
		// Changing the copy's nested int, adding to its nested Array and replacing its top-level
		// string must leave the original at 4, two neighbours and "door".
		cInner["n"] = 9;
		((Array)cInner["neighbors"]).Add("c");
		copy["name"] = "x";
		Assert.Equal(4, inner["n"]);
		Assert.Equal(2, ((Array)inner["neighbors"]).length);
		Assert.Equal("door", orig["name"]);
	}

	[Fact]
	public void C8_ContainsMidPoint2AndAlignToPixel()
	{
		Engine.Reset();
		Array list = Arr(1, "two", 3);
		// Contains answers 1 or 0, not an index: 3 sits at index 2 yet also gives 1.
		Assert.Equal(1, RenlaTia.Contains(list, "two"));
		Assert.Equal(1, RenlaTia.Contains(list, 3));
		Assert.Equal(0, RenlaTia.Contains(list, 2));
		Assert.Equal(0, RenlaTia.Contains(list, "1")); // a boxed int never equals a string

		// MidPoint2 goes the fraction t of the way from the first point to the second: a quarter
		// of the way from the origin to (8,4) is (2,1), and t of 0 and 1 give the two ends.
		Assert.Equal(new Vector2(2, 1), RenlaTia.MidPoint2(Vector2.zero, new Vector2(8, 4), 0.25f));
		Assert.Equal(new Vector2(3, 3), RenlaTia.MidPoint2(new Vector2(3, 3), new Vector2(8, 4), 0));
		Assert.Equal(new Vector2(8, 4), RenlaTia.MidPoint2(new Vector2(3, 3), new Vector2(8, 4), 1));

		GameObject go = new GameObject("Sprite");
		go.transform.position = new Vector3(3.2f, -1.7f, 5);
		RenlaTia.AlignToPixel(go);
		// x and y end on half values, 3.2 becoming 3.5 and -1.7 becoming -1.5, while z keeps 5.
		Assert.Equal(new Vector3(3.5f, -1.5f, 5), go.transform.position);
	}
}
