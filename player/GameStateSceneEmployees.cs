using System;
using UnityEngine;
using UnityScript.Lang;
using static SceneKit;

/// <summary>
/// Scene "GameState", the staff: the nineteen employee types (GameState.pEmployeeTypes, index =
/// type), each hidden until hired, with its status box (GameState.pStatusBox, same index) whose
/// progress timer calls StatusBox.ActionComplete when a task is done.
/// </summary>
public static partial class GameStateScene
{
	static void BuildEmployees()
	{
		// The employee table, as GameState.Start loads it, for the types' starting values.
		RenlaTia.XMLToData("employees", "employees");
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
		compBox.pProgressBar = Meter(box, "Progress Bar", "Fill", "Progress Fill");
		compBox.pLabel = Label(box, "Label", "");
		// The task timer: counts while window 1 is active; StatusBox.SetAction sets its length and
		// starts it, and at the end it calls StatusBox.ActionComplete.
		compBox.pCompProgressTimer = Timer(box, 100000, 1, "ActionComplete", false);
		return Off(box);
	}

	static GameObject EmployeeObject(GameObject parent, int type, GameObject statusBox)
	{
		GameObject employee = Make("Employee " + type, parent);
		Clickable(employee);
		Employee compEmployee = employee.AddComponent<Employee>();
		employee.AddComponent<JObject>().pWindow = 1;
		compEmployee.pType = type;
		// The values the editor held for this type: its table row (the player boss keeps them;
		// a hire gets them again from GameState.HireEmployee).
		string id = type.ToString();
		compEmployee.pGender = RenlaTia.GetData("employees", id, "gender");
		compEmployee.pResearch = UnityBuiltins.parseInt(RenlaTia.GetData("employees", id, "research"));
		compEmployee.pSell = UnityBuiltins.parseInt(RenlaTia.GetData("employees", id, "sell"));
		compEmployee.pAdvertise = UnityBuiltins.parseInt(RenlaTia.GetData("employees", id, "advertise"));
		compEmployee.pMotivate = UnityBuiltins.parseInt(RenlaTia.GetData("employees", id, "motivate"));
		compEmployee.SetSalary();
		// A click on the employee reaches Employee.JOnClick through its JMouse.
		JMouse mouse = employee.AddComponent<JMouse>();
		mouse.pCallbackObject = employee;
		mouse.pWindow = 1;
		GameObject sprite = Make("Sprite", employee);
		sprite.AddComponent<tk2dAnimatedSprite>();
		compEmployee.pEmployee = sprite;
		// A name tag over the head, so a player sees whose body this is; it leaves with the body.
		At(Label(sprite, "Name Tag", ""), 0, 100, -1).AddComponent<NameTag>();
		GameObject marker = At(Make("Exclamation", employee), 0, 80, -1);
		marker.AddComponent<UISprite>().spriteName = "Exclamation";
		marker.AddComponent<Exclamation>();
		compEmployee.pExclamationPoint = Off(marker);
		return Off(employee);
	}
}

/// <summary>
/// The label over an employee's head: shows the name of the Employee above its body (scene
/// furniture for the text screen, where there is no art to tell people apart).
/// </summary>
public class NameTag : MonoBehaviour
{
	public virtual void Update()
	{
		Transform body = transform.parent;
		Employee employee = body != null && body.parent != null ? body.parent.GetComponent<Employee>() : null;
		UILabel label = GetComponent<UILabel>();
		if (employee != null && label != null && label.text != (employee.pName ?? ""))
			label.text = employee.pName ?? "";
	}
}
