/*
 * Serializable data asset of named sheets whose rows each map an int id to a text string.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class OtherTexts:ScriptableObject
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
		public int id;
		public string text;
	}
}
