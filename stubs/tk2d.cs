// Working replacement for 2D Toolkit's sprites and buttons, which no registry serves: written from
// the game's calls, with only those members. Nothing is drawn; a sprite keeps which one it shows.
using System;
using UnityEngine;

public class tk2dSpriteCollectionData
{
	public string[] spriteNames;

	public int GetSpriteIdByName(string name)
	{
		return Array.IndexOf(spriteNames, name);
	}
}

public class tk2dSprite : Component
{
	public tk2dSpriteCollectionData Collection;
	public int spriteId;

	public void SetSprite(int newSpriteId)
	{
		spriteId = newSpriteId;
	}
}

public class tk2dButton : Component
{
	public GameObject targetObject;
	public string messageName;

	/// <summary>A touch on the button, which the host makes: sends messageName to targetObject.</summary>
	public void Press()
	{
		targetObject.SendMessage(messageName);
	}
}
