using System.Collections;
using Xunit;

public class DataTablesTests
{
	[Fact]
	public void TablesLoadAndXmlPathsReadThroughLists()
	{
		UnityEngine.Engine.Reset();
		foreach (string table in new string[] { "strings", "opportunities", "products", "employees", "dialogue", "conversation", "tutorial" })
			RenlaTia.XMLToData(table, table);

		// Strings come from the "english" column; row ids are the first cell.
		Assert.Equal("January", RenlaTia.GetString("janFull"));
		Assert.Equal("Dec", RenlaTia.GetString("dec"));
		Assert.Equal("Choose an employee.", RenlaTia.GetString("selectEmployee"));
		// Numbers and names read back as the text of their cells; an unknown row gives null.
		Assert.Equal("hire", RenlaTia.GetData("opportunities", "employees9", "effectType"));
		Assert.Equal("9", RenlaTia.GetData("opportunities", "employees9", "effectVar"));
		Assert.Equal("Kevin Reed", RenlaTia.GetData("employees", "9", "name"));
		Assert.Equal("2", RenlaTia.GetData("products", "stapler", "profitLevel"));
		Assert.Equal("player", RenlaTia.GetData("conversation", "officeIntro0-1", "employee"));
		Assert.Equal("any", RenlaTia.GetData("tutorial", "tut1-0", "clickID"));
		Assert.Null(RenlaTia.GetData("tutorial", "tut1-99", "message"));
		// orderID runs 0..n-1 over every opportunity, as SaveManager.SaveOppIDs walks it.
		Hashtable opportunities = (Hashtable) JVars.pData["opportunities"];
		for (int i = 0; i < opportunities.Count; i++)
		{
			int found = 0;
			foreach (string id in opportunities.Keys)
				if (RenlaTia.GetData("opportunities", id, "orderID") == i.ToString()) found++;
			Assert.Equal(1, found);
		}

		// A path steps into a list by index; attributes keep their prefix, text sits in "_text".
		XMLNode root = new XMLParser().Parse("<a><b ss:k=\"v\" xmlns:ss=\"urn:x\">one</b><b><c>two &amp; three</c></b></a>");
		Assert.Equal("one", root.GetValue("a>0>b>0>_text"));
		Assert.Equal("v", root.GetValue("a>0>b>0>@ss:k"));
		Assert.Equal("two & three", root.GetValue("a>0>b>1>c>0>_text"));
		Assert.Equal(2, root.GetNodeList("a>0>b").Count);
	}
}
