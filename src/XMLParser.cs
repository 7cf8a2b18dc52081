using System;
using System.Collections;
using System.IO;
using System.Xml;
using UnityScript.Lang;

/// <summary>
/// Turns an XML text into a tree of XMLNodes. The node returned stands for the document itself:
/// it holds the root element in a list under the root's tag name, so a spreadsheet reads as
/// "Workbook>0>Worksheet>0>Table>0>Row>...". Each element keeps its child elements in an
/// XMLNodeList under the child's tag name as written (prefix kept, e.g. "ss:Worksheet"), its
/// attributes under "@" + name (e.g. "@ss:Type") and its text under "_text" ("" when it has none).
/// </summary>
[Serializable]
public class XMLParser
{
	public XMLParser()
	{
	}

	public virtual XMLNode Parse(string content)
	{
		XMLNode rootNode = new XMLNode();
		rootNode["_text"] = string.Empty;
		Stack parents = new Stack();
		parents.Push(rootNode);

		XmlReaderSettings settings = new XmlReaderSettings();
		settings.IgnoreComments = true;
		settings.IgnoreProcessingInstructions = true;
		// Whitespace between elements is layout, not text.
		settings.IgnoreWhitespace = true;
		settings.DtdProcessing = DtdProcessing.Ignore;

		using (XmlReader reader = XmlReader.Create(new StringReader(content), settings))
		{
			while (reader.Read())
			{
				switch (reader.NodeType)
				{
				case XmlNodeType.Element:
					XMLNode node = new XMLNode();
					node["_text"] = string.Empty;
					// An empty element such as <Data/> has no end tag, so it is never pushed.
					bool isEmpty = reader.IsEmptyElement;
					string tagName = reader.Name;
					if (reader.HasAttributes)
					{
						while (reader.MoveToNextAttribute())
						{
							node["@" + reader.Name] = reader.Value;
						}
						reader.MoveToElement();
					}
					XMLNode parent = (XMLNode) parents.Peek();
					XMLNodeList siblings = parent[tagName] as XMLNodeList;
					if (siblings == null)
					{
						siblings = new XMLNodeList();
						parent[tagName] = siblings;
					}
					siblings.Add(node);
					if (!isEmpty)
					{
						parents.Push(node);
					}
					break;
				case XmlNodeType.EndElement:
					parents.Pop();
					break;
				case XmlNodeType.Text:
				case XmlNodeType.CDATA:
				case XmlNodeType.SignificantWhitespace:
					XMLNode current = (XMLNode) parents.Peek();
					current["_text"] = (string) current["_text"] + reader.Value;
					break;
				}
			}
		}
		return rootNode;
	}
}
