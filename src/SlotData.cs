/*
 * Holds a save slot's version and maxScore and turns them into a small XML string and back;
 * LoadFromXMLString reads the same element names that GameSlotXMLString writes.
 */
using UnityEngine;

using System.Xml;
using System.Security.Cryptography;

public class SlotData{
	public int errorId = 0;
	public int currentSlotVersion = 1;
	public int maxScore = 30;
	
	public SlotData(){
	
	}
	
	public void LoadFromXMLString(string xmlstr){
		XmlDocument xmldoc = new XmlDocument();
		xmldoc.XmlResolver = null;
		
		// Any failure sets errorId to 1. version is parsed first, so it can change even when
		// maxScore then fails and keeps its old value.
		try{
			xmldoc.LoadXml(xmlstr);
			
			currentSlotVersion = int.Parse(xmldoc.GetElementsByTagName("version")[0].InnerText);
			maxScore = int.Parse(xmldoc.GetElementsByTagName("maxScore")[0].InnerText);
			
		}catch{
			errorId = 1;
		}
	}
	
	public string GameSlotXMLString{
		get{
			string str = "<slotData>";
			
			str = str + "<version>" + currentSlotVersion + "</version>";
			str = str + "<maxScore>" + maxScore + "</maxScore>";
			
			str = str + "</slotData>";
			
			return str;
		}
	}
}
