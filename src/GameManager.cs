using UnityEngine;

/// <summary>
/// Holds what the scenes share across levels: the scene number, the fries shape the player picked
/// before these scenes, and the final scene's buttons group.
/// </summary>
public class GameManager
{
	private static GameManager instance = null;
	public int i_SceneNo;
	public bool shape1;
	public bool shape2;
	public bool shape3;
	public bool shape4;
	public bool shape5;
	public GameObject BtnHome;

	public static GameManager Instance
	{
		get
		{
			if(instance == null)
			{
				instance = new GameManager();
			}
			return instance;
		}
	}
}
