/*
 * Serializable data asset of named sheets whose rows pair a TalkID with a user line, a
 * MandragoraTalk reply and a SecondVerID.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ExcelTalk:ScriptableObject
{
	public List<Sheet> sheets=new List<Sheet>();
	
	[Serializable]
	public class Sheet
	{
		public string name=string.Empty;
		public List<Param> list=new List<Param>();
	}
	
	[Serializable]
	public class Param
	{
		public int TalkID;
		public string UserTalk;
		public string MandragoraTalk;
		public int SecondVerID;
	}
}
