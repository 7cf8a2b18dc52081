using System;
using UnityEngine;
using static SceneKit;

/// <summary>
/// Scene "GameState", the staff: the nineteen employee types (GameState.pEmployeeTypes, index =
/// type), each hidden until hired, with its status box (GameState.pStatusBox, same index) whose
/// progress timer calls StatusBox.ActionComplete when a task is done.
/// </summary>
public static partial class GameStateScene
{
	/// <summary>The employee types drawn as women (pGender "f"); the rest are "m".</summary>
	static readonly System.Collections.Generic.List<int> Female = new System.Collections.Generic.List<int> { 0, 2, 6, 7, 10, 11, 15 };

	static void BuildEmployees()
	{
		GameObject staff = Make("Employees", null, W1);
		GameObject boxes = Make("Status Boxes", null, W1);
		for (int type = 0; type < sGame.pEmployeeTypes.Length; type++)
		{
			GameObject box = StatusBoxObject(boxes, type);
			GameObject employee = EmployeeObject(staff, type, box);
			box.GetComponent<StatusBox>().pEmployee = employee;
			sGame.pEmployeeTypes[type] = employee;
			sGame.pStatusBox[type] = box;
		}
	}

	static GameObject StatusBoxObject(GameObject parent, int type)
	{
		GameObject box = Make("Status Box " + type, parent);
		StatusBox compBox = box.AddComponent<StatusBox>();
		box.AddComponent<JObject>().pWindow = 1;
		compBox.pProgressBar = Make("Progress Bar", box);
		compBox.pProgressBar.AddComponent<UISlider>();
		Sprite(compBox.pProgressBar, "Fill", "Progress Fill");
		compBox.pLabel = Label(box, "Label", "");
		// The task timer: counts while window 1 is active; StatusBox.SetAction sets its length and
		// starts it, and at the end it calls StatusBox.ActionComplete.
		JTimer timer = box.AddComponent<JTimer>();
		timer.pTotalTime = 100000;
		timer.pActiveWindow = 1;
		timer.pActiveWindowHolder = 1;
		timer.pCallbackObject = box;
		timer.pCallbackFunction = "ActionComplete";
		timer.pLoop = false;
		compBox.pCompProgressTimer = timer;
		return Off(box);
	}

	static GameObject EmployeeObject(GameObject parent, int type, GameObject statusBox)
	{
		GameObject employee = Make("Employee " + type, parent);
		Clickable(employee);
		Employee compEmployee = employee.AddComponent<Employee>();
		employee.AddComponent<JObject>().pWindow = 1;
		compEmployee.pType = type;
		compEmployee.pGender = Female.Contains(type) ? "f" : "m";
		// A click on the employee reaches Employee.JOnClick through its JMouse.
		JMouse mouse = employee.AddComponent<JMouse>();
		mouse.pCallbackObject = employee;
		mouse.pWindow = 1;
		GameObject sprite = Make("Sprite", employee);
		sprite.AddComponent<tk2dAnimatedSprite>();
		compEmployee.pEmployee = sprite;
		GameObject marker = At(Make("Exclamation", employee), 0, 80, -1);
		marker.AddComponent<UISprite>().spriteName = "Exclamation";
		marker.AddComponent<Exclamation>();
		compEmployee.pExclamationPoint = Off(marker);
		return Off(employee);
	}
}
